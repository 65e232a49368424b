/*
 * Holds the player's wolves in a dictionary keyed by CharEntityID, read from PlayerPrefs when
 * Characters is first used and again after ClearCachedCharacterData. A saved int array lists every
 * ID, and each wolf's fields sit under keys built from its ID. Only AddCharacter rewrites that
 * list, so new wolves must go through it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Keeps the player's characters, read from the prefs on first use and saved back one by one.
    /// A player with no character is given the starting wolf.
    /// </summary>
    public class CharacterManager
    {
        private const string CHARACTER_IDS_KEY = "CharacterIDs";
        private const string CHARACTER_PREFIX = "Character_";
        public const int STARTING_WOLF_DATA_ID = 0;

        private static CharacterManager instance;

        private Dictionary<CharEntityID, CharacterEntity> characters;

        public static CharacterManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CharacterManager();
                }
                return instance;
            }
        }

        private Dictionary<CharEntityID, CharacterEntity> Characters
        {
            get
            {
                // Null before the first read and after ClearCachedCharacterData, so either case
                // triggers a full reload.
                if (characters == null)
                {
                    LoadCharacters();
                }
                return characters;
            }
        }

        public CharacterEntity GetCharacter(CharEntityID id)
        {
            CharacterEntity character;
            // TryGetValue leaves character null for an unknown ID, so callers get null rather than
            // an exception.
            Characters.TryGetValue(id, out character);
            return character;
        }

        public bool HasCharacterWithID(CharEntityID id)
        {
            return Characters.ContainsKey(id);
        }

        public IList<CharacterEntity> GetAllCharacters()
        {
            // A new list each call; changing it does not add or remove wolves.
            return Characters.Values.ToList();
        }

        public CharacterEntity AddCharacter(int charDataID, Personality personality)
        {
            // IDs continue from the largest one held, so with IDs 1, 2 and 5 the next is 6; an
            // empty set starts at 1.
            int nextId = Characters.Count == 0 ? 1 : Characters.Keys.Max(id => id.Value) + 1;
            var character = new CharacterEntity(new CharEntityID(nextId), charDataID, personality);
            Characters[character.ID] = character;
            PlayerPrefsX.SetIntArray(CHARACTER_IDS_KEY, Characters.Keys.Select(id => id.Value).ToArray());
            SaveCharacter(character);
            return character;
        }

        public void SaveCharacter(CharacterEntity character)
        {
            string prefix = CHARACTER_PREFIX + character.ID.Value + "_";
            PlayerPrefs.SetInt(prefix + "data", character.CharDataID);
            PlayerPrefs.SetInt(prefix + "personality", (int)character.Personality);
            PlayerPrefs.SetInt(prefix + "likes", character.likes);
            PlayerPrefs.SetInt(prefix + "xp", character.xp);
        }

        /// <summary>
        /// Forgets the characters read so far, so the next use reads them from the prefs again.
        /// </summary>
        public void ClearCachedCharacterData()
        {
            characters = null;
        }

        private void LoadCharacters()
        {
            // Assigned before the loop so that AddCharacter, reached through Characters below,
            // sees a non-null dictionary and does not start another load.
            characters = new Dictionary<CharEntityID, CharacterEntity>();
            foreach (int idValue in PlayerPrefsX.GetIntArray(CHARACTER_IDS_KEY, 0, 0))
            {
                string prefix = CHARACTER_PREFIX + idValue + "_";
                // A missing key reads as 0, so a listed ID without saved fields loads as data 0
                // with personality value 0.
                var character = new CharacterEntity(new CharEntityID(idValue), PlayerPrefs.GetInt(prefix + "data"), (Personality)PlayerPrefs.GetInt(prefix + "personality"));
                character.likes = PlayerPrefs.GetInt(prefix + "likes");
                character.xp = PlayerPrefs.GetInt(prefix + "xp");
                characters[character.ID] = character;
            }
            if (characters.Count == 0)
            {
                // Gives a first-time player the starting wolf as an Alpha with ID 1, saved at
                // once.
                AddCharacter(STARTING_WOLF_DATA_ID, Personality.Alpha);
            }
        }
    }
}
