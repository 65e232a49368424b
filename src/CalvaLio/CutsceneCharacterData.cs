/*
 * Static lookup table from cutscene character number to CharacterInformation. The AllCharacters
 * enum names each number, and its values are exactly the keys of Characters, so
 * (int)AllCharacters.OBSIDIAN, which is 2, finds Obsidian's entry. The static constructor builds
 * the StoryCharacters instance first and then fills the dictionary, whose story entries reuse
 * those Character objects as dialogue identities. Wolf entries carry a character data ID and a
 * level. Animal and prey entries carry only a type and get level 0.
 */
using System.Collections.Generic;
using UnityEngine;
using CalvaLio.Dialogue;

namespace CalvaLio
{
    public static class CutsceneCharacterData
    {
        /// <summary>
        /// The numbers have gaps: 15 to 19, 23, 24, 28 and 29 have no member and no dictionary key.
        /// Looking up such a number with the indexer throws KeyNotFoundException, while TryGetValue
        /// returns false.
        /// </summary>
        public enum AllCharacters
        {
            // Story Characters (Wolf)
            MIDNIGHT = 1,
            OBSIDIAN = 2,
            NARCISSE = 3,
            CHRONOS = 4,
            BOOMER = 5,
            CANA = 6,

            // Story Characters (Cub)
            MIDNIGHTCUB = 7,
            BOOMERCUB = 8,
            CANACUB = 9,

            // DLC Characters (Animal)
            SHRIKE = 10,
            KIRIN = 11,

            // DLC Characters (Wolf)
            FREKI = 12,
            BALAM = 13,
            NANOOK = 14,


            // Leveled Wolves
            CUB = 20,
            ANTLERCUB = 21,
            WINGEDCUB = 22,

            /// <summary>
            /// These are level 6 where the cubs at 20 to 22 are level 5. None of the six leveled
            /// wolves has a dialogue Character, so their dialogueIdentity is null.
            /// </summary>
            WOLF = 25,
            ANTLERWOLF = 26,
            WINGEDWOLF = 27,


            // Leveled Prey
            RABBIT = 30,
            SHEEP = 31,
            GAZELLE = 32,
            GIRAFFE = 33,


            // Leveled Animals
            BULL = 34,
            GRISSLYBEAR = 35,
            DOOMSHROUDWOLF = 36,

            // End Game Characters
            RHINO = 37,
            JAGUAR = 38,
            POLARBEAR = 39,
            CROCODILE = 40,
            ELEPHANT = 41,

            // DLC Characters
            ARCTICWOLF = 42,
            TIGER = 43,
        }


        /// <summary>
        /// Source of the Character objects for the story entries; it is created before Characters
        /// so that the entries can read its fields.
        /// </summary>
        private static readonly StoryCharacters character;
        /// <summary>
        /// Keyed by AllCharacters numbers. readonly fixes only the reference, so entries can still
        /// be added or replaced at run time.
        /// </summary>
        public static readonly IDictionary<int, CharacterInformation> Characters;
        

        /// <summary>
        /// Runs once, on first access to either static field. An exception here, such as one from a
        /// duplicate key added to the initializer, surfaces as TypeInitializationException and
        /// leaves the type unusable.
        /// </summary>
        static CutsceneCharacterData()
        {
            character = new StoryCharacters();

            // Each entry calls Add, so keys must be unique. Cubs 7 to 9 reuse the charDataID and
            // Character of MIDNIGHT, BOOMER and CANA at level 5 instead of 6. SHRIKE and KIRIN
            // both use AnimalType.Tiger, and BALAM and NANOOK use Jaguar and PolarBear; each
            // differs from entry 43, 38 or 39 only by its dialogue Character. Prey entries 30 to
            // 33 get charType PREY. Only 1, 2, 7 and 12 are Alpha.
            Characters = new Dictionary<int, CharacterInformation>
            {
                // Story Characters
                { 1, new CharacterInformation(charDataID: 0, characterLevel: 6, personality: Personality.Alpha, character: character.Midnight) }, // Midnight
                { 2, new CharacterInformation(charDataID: 27, characterLevel: 30, personality: Personality.Alpha, character: character.Obsidian) }, // Obsidian
                { 3, new CharacterInformation(charDataID: 11, characterLevel: 30, personality: Personality.Beta, character: character.Narcisse) }, // Narcisse
                { 4, new CharacterInformation(charDataID: 19, characterLevel: 30, personality: Personality.Beta, character: character.Chronos) }, // Chronos
                { 5, new CharacterInformation(charDataID: 18, characterLevel: 6, personality: Personality.Beta, character: character.Boomer) }, // Boomer
                { 6, new CharacterInformation(charDataID: 15, characterLevel: 6, personality: Personality.Beta, character: character.Cana) }, // Cana

                // Story Characters (Cub)
                { 7, new CharacterInformation(charDataID: 0, characterLevel: 5, personality: Personality.Alpha, character: character.Midnight) }, // Midnight
                { 8, new CharacterInformation(charDataID: 18, characterLevel: 5, personality: Personality.Beta, character: character.Boomer) }, // Boomer
                { 9, new CharacterInformation(charDataID: 15, characterLevel: 5, personality: Personality.Beta, character: character.Cana) }, // Cana

                // DLC Characters (Animal)
                { 10, new CharacterInformation(animalType: AnimalType.Tiger, character: character.Shrike, personality: Personality.Beta) }, // Shrike
                { 11, new CharacterInformation(animalType: AnimalType.Tiger, character: character.Kirin, personality: Personality.Beta) }, // Kirin

                // DLC Characters (Wolf)
                { 12, new CharacterInformation(charDataID: 25, characterLevel: 30, personality: Personality.Alpha, character: character.Freki) }, // Freki
                { 13, new CharacterInformation(animalType: AnimalType.Jaguar, character: character.Balam, personality: Personality.Beta) }, // Balam
                { 14, new CharacterInformation(animalType: AnimalType.PolarBear, character: character.Nanook, personality: Personality.Beta) }, // Nanook

                // Leveled Wolves
                { 20, new CharacterInformation(charDataID: 0, characterLevel: 5, personality: Personality.Beta) }, // Generic Cub
                { 21, new CharacterInformation(charDataID: 14, characterLevel: 5, personality: Personality.Beta) }, // Antler Cub
                { 22, new CharacterInformation(charDataID: 33, characterLevel: 5, personality: Personality.Beta) }, // Winged Cub

                { 25, new CharacterInformation(charDataID: 0, characterLevel: 6, personality: Personality.Beta) }, // Generic Wolf
                { 26, new CharacterInformation(charDataID: 19, characterLevel: 6, personality: Personality.Beta) }, // Antler Wolf
                { 27, new CharacterInformation(charDataID: 33, characterLevel: 6, personality: Personality.Beta) }, // Winged Wolf


                // Leveled Prey
                { 30, new CharacterInformation(preyType: PreyType.Rabbit, personality: Personality.Beta) }, // Rabbit
                { 31, new CharacterInformation(preyType: PreyType.Sheep, personality: Personality.Beta) }, // Sheep
                { 32, new CharacterInformation(preyType: PreyType.Gazelle, personality: Personality.Beta) }, // Gazelle
                { 33, new CharacterInformation(preyType: PreyType.Giraffe, personality: Personality.Beta) }, // Giraffe


                // Leveled Animals
                { 34, new CharacterInformation(animalType: AnimalType.Bull, personality: Personality.Beta) }, // Bull
                { 35, new CharacterInformation(animalType: AnimalType.GrisslyBear, personality: Personality.Beta) }, // Brown Bear
                { 36, new CharacterInformation(animalType: AnimalType.DoomshroudWolf, personality: Personality.Beta) }, // Doomshroud Wolf

                // End Game Characters
                { 37, new CharacterInformation(animalType: AnimalType.Rhino, personality: Personality.Beta) }, // Rhino
                { 38, new CharacterInformation(animalType: AnimalType.Jaguar, personality: Personality.Beta) }, // Jaguar
                { 39, new CharacterInformation(animalType: AnimalType.PolarBear, personality: Personality.Beta) }, // Polar Bear
                { 40, new CharacterInformation(animalType: AnimalType.Crocodile, personality: Personality.Beta) }, // Crocodile
                { 41, new CharacterInformation(animalType: AnimalType.Elephant, personality: Personality.Beta) }, // Elephant

                // DLC Characters
                { 42, new CharacterInformation(animalType: AnimalType.ArcticWolf, personality: Personality.Beta) }, // Arctic Wolf
                { 43, new CharacterInformation(animalType: AnimalType.Tiger, personality: Personality.Beta) }, // Tiger
            };
        }
    }
}
