using System.Linq;

namespace CalvaLio
{
    /// <summary>
    /// The player's ability cards: each of the player's wolves holds a card of each of its
    /// abilities.
    /// </summary>
    public class AbilityCardBank
    {
        public int GetNumberOfAbilityCards(Abilities ability)
        {
            return CharacterManager.Instance.GetAllCharacters().Count(character => character.AbilitySet.AbilityKeys.Contains(ability));
        }
    }
}
