/*
 * The three static tables are shared by all instances and read without a scene object.
 * AreaUnlockController compares the player's level against areaLevelReqsByArea for each area
 * listed there. The two instance dictionaries hold per-area object references set on the scene
 * object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The world's areas: the player level that opens each one and the prey and animal living in
    /// each (tables shared with the daily quests), and in the scene the parents of each area's
    /// prey and animal routes.
    /// </summary>
    public class Area : MonoBehaviour
    {
        /// <summary>
        /// Requirements rise by 2 from Home at 0 to Tiger at 20. A player at level 7 gets Home,
        /// Bulls, GrisBear and Doomshroud, but not Rhino at 8. AreaUnlockController walks only this
        /// table, so an area left out of it is never given an accessibility entry and never opens.
        /// </summary>
        public static readonly Dictionary<EnvironmentArea, int> areaLevelReqsByArea = new Dictionary<EnvironmentArea, int>
        {
            { EnvironmentArea.Home, 0 },
            { EnvironmentArea.Bulls, 2 },
            { EnvironmentArea.GrisBear, 4 },
            { EnvironmentArea.Doomshroud, 6 },
            { EnvironmentArea.Rhino, 8 },
            { EnvironmentArea.Jaguar, 10 },
            { EnvironmentArea.PolarBear, 12 },
            { EnvironmentArea.Crocodile, 14 },
            { EnvironmentArea.Elephant, 16 },
            { EnvironmentArea.ArcticWolf, 18 },
            { EnvironmentArea.Tiger, 20 }
        };

        /// <summary>
        /// Every area, Home included, has exactly one prey type, and several areas share one:
        /// Rabbit serves Home, GrisBear and PolarBear.
        /// </summary>
        public static readonly Dictionary<EnvironmentArea, PreyType> preyTypesByArea = new Dictionary<EnvironmentArea, PreyType>
        {
            { EnvironmentArea.Home, PreyType.Rabbit },
            { EnvironmentArea.Bulls, PreyType.Sheep },
            { EnvironmentArea.GrisBear, PreyType.Rabbit },
            { EnvironmentArea.Doomshroud, PreyType.Sheep },
            { EnvironmentArea.Rhino, PreyType.Gazelle },
            { EnvironmentArea.Jaguar, PreyType.Gazelle },
            { EnvironmentArea.PolarBear, PreyType.Rabbit },
            { EnvironmentArea.Crocodile, PreyType.Gazelle },
            { EnvironmentArea.Elephant, PreyType.Giraffe },
            { EnvironmentArea.ArcticWolf, PreyType.Sheep },
            { EnvironmentArea.Tiger, PreyType.Giraffe }
        };

        /// <summary>Home has no animal to battle.</summary>
        public static readonly Dictionary<EnvironmentArea, AnimalType> animalTypesByArea = new Dictionary<EnvironmentArea, AnimalType>
        {
            { EnvironmentArea.Bulls, AnimalType.Bull },
            { EnvironmentArea.GrisBear, AnimalType.GrisslyBear },
            { EnvironmentArea.Doomshroud, AnimalType.DoomshroudWolf },
            { EnvironmentArea.Rhino, AnimalType.Rhino },
            { EnvironmentArea.Jaguar, AnimalType.Jaguar },
            { EnvironmentArea.PolarBear, AnimalType.PolarBear },
            { EnvironmentArea.Crocodile, AnimalType.Crocodile },
            { EnvironmentArea.Elephant, AnimalType.Elephant },
            { EnvironmentArea.ArcticWolf, AnimalType.ArcticWolf },
            { EnvironmentArea.Tiger, AnimalType.Tiger }
        };

        /// <summary>
        /// These are instance fields rather than static ones because Unity serializes only instance
        /// fields, and these scene GameObject references need that.
        /// </summary>
        public SerializableDictionary<EnvironmentArea, GameObject> animalRouteParentsByArea = new SerializableDictionary<EnvironmentArea, GameObject>();
        public SerializableDictionary<EnvironmentArea, GameObject> preyRouteParentsByArea = new SerializableDictionary<EnvironmentArea, GameObject>();
    }
}
