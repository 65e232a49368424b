/*
 * Describes one character a cutscene can place: either an animal or prey type, or a wolf chosen by
 * character data ID and level, plus a personality and an optional dialogue Character. The
 * type-based constructor derives charType from whichever type is set. The ID-based constructor
 * always yields a wolf with both types Null. CharID, Level, SetLevel and Personality expose the
 * fields for ICharModelDataKey. StoryCharacters builds the named Character objects used as
 * dialogue identities.
 */
using CalvaLio.Dialogue;

namespace CalvaLio
{
    public class CharacterInformation : ICharModelDataKey
    {
        public Character dialogueIdentity;

        public CharacterType charType;
        public AnimalType animalType;
        public PreyType preyType;

        public int charDataID;
        public Personality personality;

        public int characterLevel;
        public bool levelRelativeToPlayer;

        public CharacterInformation(AnimalType animalType = AnimalType.Null, PreyType preyType = PreyType.Null, Character character = null, Personality personality = CalvaLio.Personality.Beta)
        {
            this.animalType = animalType;
            this.preyType = preyType;
            // An animal type wins over a prey type. With both Null the result is a WOLF whose
            // charDataID and characterLevel stay 0, because this constructor never sets them.
            if (animalType != AnimalType.Null)
                charType = CharacterType.ANIMAL;
            else if (preyType != PreyType.Null)
                charType = CharacterType.PREY;
            else
                charType = CharacterType.WOLF;

            this.dialogueIdentity = character;
            this.personality = personality;
        }
        /// <summary>
        /// Wolf constructor: for example, (27, 30, Alpha) gives a level 30 WOLF with charDataID 27
        /// and with animalType and preyType both Null.
        /// </summary>
        public CharacterInformation(int charDataID, int characterLevel = 1, Personality personality = CalvaLio.Personality.Beta, Character character = null, bool levelRelativeToPlayer = false)
        {
            this.charDataID = charDataID;
            this.personality = personality;
            this.characterLevel = characterLevel;
            this.animalType = AnimalType.Null;
            this.preyType = PreyType.Null;

            this.levelRelativeToPlayer = levelRelativeToPlayer;

            charType = CharacterType.WOLF;

            this.dialogueIdentity = character;
        }



        public int CharID()
        {
            return charDataID;
        }
        public int Level()
        {
            return characterLevel;
        }
        /// <summary>
        /// Stores the value as given, with no range check.
        /// </summary>
        public void SetLevel(int level)
        {
            characterLevel = level;
        }

        public Personality Personality()
        {
            return personality;
        }
    }


    /// <summary>
    /// Each instance builds its own Character objects from pairs of strings, so two StoryCharacters
    /// instances do not share them.
    /// </summary>
    public class StoryCharacters {
        public Character Midnight = new Character("Midnight", "char_midnight");
        public Character Obsidian = new Character("Obsidian", "char_obsidian");
        public Character Narcisse = new Character("Narcisse", "char_narcisse");
        public Character Boomer = new Character("Boomer", "char_boomer");
        public Character Cana = new Character("Cana", "char_cana");
        public Character Chronos = new Character("Chronos", "char_chronos");
        public Character Shrike = new Character("Shrike", "char_shrike");
        public Character Kirin = new Character("Kirin", "char_kirin");
        public Character Freki = new Character("Freki", "char_freki");
        public Character Balam = new Character("Balam", "char_balam");
        public Character Nanook = new Character("Nanook", "char_nanook");
    }
}
