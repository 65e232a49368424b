/*
 * A fixed list of CharacterData, searched linearly by data id.
 */
using System.Collections.Generic;

namespace CalvaLio
{
    /// <summary>
    /// The wolves of the game by data id: the ones the cutscenes and the daily rewards name.
    /// </summary>
    public static class CharacterDataContainer
    {
        /// <summary>
        /// Ids are not contiguous (0, 11, 14, ...), so an id is a value to search for, not an index
        /// into this list.
        /// </summary>
        public static readonly List<CharacterData> characterDataList = new List<CharacterData>
        {
            new CharacterData(0, "Midnight", Rarity.Common, "wolf_midnight", false),
            new CharacterData(11, "Narcisse", Rarity.Mighty, "wolf_narcisse", true),
            new CharacterData(14, "AntlerWolf", Rarity.Endangered, "wolf_antler", false),
            new CharacterData(15, "Cana", Rarity.Rare, "wolf_cana", true),
            new CharacterData(18, "Boomer", Rarity.Common, "wolf_boomer", true),
            new CharacterData(19, "Chronos", Rarity.Hero, "wolf_chronos", false),
            new CharacterData(25, "Freki", Rarity.Hero, "wolf_freki", false),
            new CharacterData(27, "Obsidian", Rarity.Hero, "wolf_obsidian", true),
            new CharacterData(33, "WingedWolf", Rarity.Rare, "wolf_winged", false),
        };

        public static CharacterData GetCharacterData(int id)
        {
            // List.Find returns the first entry with the id, or null when none has it, so an
            // unknown id such as 12 yields null.
            return characterDataList.Find(data => data.ID == id);
        }
    }
}
