/*
 * Builds the pool of possible daily quest definitions. DailyQuestDef is a read-only description of
 * one quest: its type plus a battle animal, a prey or an evolution level. Its static factory
 * methods fill the fields a type doesn't use with fixed defaults such as Bull, Rabbit and 0.
 * CreateDailyQuestDefs walks every area unlocked by the player's level and adds at most one hunt
 * and one battle definition per distinct animal. It then adds one wolf-level definition for each
 * character that can still take one, up to five. It adds no breed definitions.
 */
namespace CalvaLio
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using System;

    public class DailyQuestDef
    {
        /// <summary>
        /// The constructor is private, so definitions can only be made through the four Create
        /// methods.
        /// </summary>
        private DailyQuestDef(QuestType type, AnimalType animalToBattle,
            PreyType animalToHunt, int level = 0)
        {
            Type = type;
            AnimalToBattle = animalToBattle;
            AnimalToHunt = animalToHunt;
            EvolutionLevel = level;
        }

        public QuestType Type { get; private set; }

        public AnimalType AnimalToBattle { get; private set; }

        public PreyType AnimalToHunt { get; private set; }

        public int EvolutionLevel { get; private set; }

        public static DailyQuestDef CreateBattleQuest(AnimalType animalToBattle)
        {
            return new DailyQuestDef(QuestType.BATTLE, animalToBattle, PreyType.Rabbit, 0);
        }

        public static DailyQuestDef CreateHuntQuest(PreyType animalToHunt)
        {
            return new DailyQuestDef(QuestType.HUNT, AnimalType.Bull, animalToHunt, 0);
        }

        public static DailyQuestDef CreateBreedQuest(int level)
        {
            return new DailyQuestDef(QuestType.BREED, AnimalType.Bull, PreyType.Rabbit, level);
        }

        public static DailyQuestDef CreateWolfLevelQuest()
        {
            return new DailyQuestDef(QuestType.WOLF_LEVEL, AnimalType.Bull, PreyType.Rabbit, 0);
        }
    }

    public static class DailyQuestDefCreator
    {
        // hunt quest
        private static HashSet<PreyType> huntQuestAnimals;
        //battle
        private static HashSet<AnimalType> battleQuestAnimals;

        // Never exceed this number of each type of quest
        private const int MAX_QUESTS_OF_EACH_TYPE = 5;

        /// <summary>
        /// create as many of each quest type as possible
        /// </summary>
        public static IList<DailyQuestDef> CreateDailyQuestDefs(OversightModel oversightModel)
        {
            List<DailyQuestDef> questList = new List<DailyQuestDef>();

            // They are reset here so that animals from an earlier call don't block this one.
            huntQuestAnimals = new HashSet<PreyType>();
            battleQuestAnimals = new HashSet<AnimalType>();
            
            // create hunt and battle quests
            // foreach area, add a hunt quest and a battle quest if unique
            foreach (KeyValuePair<EnvironmentArea, int> areaReq in Area.areaLevelReqsByArea)
            {
                EnvironmentArea area = areaReq.Key;

                // An area counts once the player's level is at or above its requirement. Example:
                // requirement 5 with the player at level 5 counts.
                if (oversightModel.PlayerXpBank.PlayerLevel >= areaReq.Value)
                {
                    // hunt quest
                    PreyType preyAnimal;
                    if (Area.preyTypesByArea.TryGetValue(area, out preyAnimal))
                    {
                        // If two unlocked areas share a prey, only one hunt definition is added
                        // for it. Battle animals are handled the same way below.
                        if (!huntQuestAnimals.Contains(preyAnimal))
                        {
                            questList.Add(DailyQuestDef.CreateHuntQuest(preyAnimal));
                            huntQuestAnimals.Add(preyAnimal);
                        }
                    }

                    // battle quest
                    AnimalType animal;
                    if (Area.animalTypesByArea.TryGetValue(area, out animal))
                    {
                        if (!battleQuestAnimals.Contains(animal))
                        {
                            questList.Add(DailyQuestDef.CreateBattleQuest(animal));
                            battleQuestAnimals.Add(animal);
                        }
                    }
                }
            }

            // create wolf quest
            // foreach wolf, add a level quest
            int numPossibleCharLevelQuests = CharLevelQuestAssessor.GetNumPossibleCharLevelQuests();
            // The number of wolf-level definitions is the smaller of the eligible characters and
            // five. Example: 7 eligible gives 5, and 2 eligible gives 2.
            for (int i = 0; i < numPossibleCharLevelQuests && i < MAX_QUESTS_OF_EACH_TYPE; i++)
            {
                questList.Add(DailyQuestDef.CreateWolfLevelQuest());
            }

            // The list follows the areas' enumeration order. DailyQuestModel shuffles it before
            // choosing.
            return questList;
        }
    }
}
