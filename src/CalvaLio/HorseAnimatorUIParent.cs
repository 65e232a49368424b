using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The controls of the player's wolf: shown, with the wolf's name, once a wolf is set.
    /// </summary>
    public class HorseAnimatorUIParent : UIParent
    {
        #region Serialized Fields
        [SerializeField] private UILabel wolfNameLabel;
        #endregion

        public void SetHorse(GameObject horse, CharacterEntity character)
        {
            wolfNameLabel.text = character.Data.Name;
            Show();
        }
    }
}
