/*
 * Keeps prey and other animals spawned on every route of each accessible area while activity is
 * switched on. Routes are the children of each area's route parent objects, and each area has one
 * animal type and one prey type. Each spawned creature's Escaped and Died delegates start a
 * real-time delay, after which a replacement is spawned on the same route. The replacement comes
 * only if activity is still on and that route's area is still accessible. preyActive gates every
 * spawn, and preySpawnedInAreaByArea stops TogglePreyActivity from filling an area twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
    public class AreaPreyActivityController : MonoBehaviour
    {
        [SerializeField] private PreySpawner preySpawner;
        [SerializeField] private AreaUnlockData areaUnlockData;
        [SerializeField] private AreaUnlockController areaUnlockController;
        [SerializeField] private Area areaData;
        [SerializeField] PreyMonitor preyMonitor;

        [SerializeField] private float secondsBetweenSpawn = 10;
        private bool preyActive = false;

        /// <summary>
        /// An area missing from this map counts as not yet spawned; turning activity off sets every
        /// accessible-data area back to false.
        /// </summary>
        private Dictionary<EnvironmentArea, bool> preySpawnedInAreaByArea = new Dictionary<EnvironmentArea, bool>();

        private void Awake()
        {
            areaUnlockController.AreaAccessibilityChanged += TogglePreyActivityInArea;
        }

        /// <summary>
        /// The spawn methods check preyActive themselves, so unlocking an area while activity is
        /// off spawns nothing; this path also leaves preySpawnedInAreaByArea unchanged.
        /// </summary>
        private void TogglePreyActivityInArea(EnvironmentArea area, bool active)
        {
            if (active)
            {
                SpawnPreyInArea(area);
                SpawnAnimalsInArea(area);
            }
            else
            {
                // Removal is by the area's animal type and prey type, so it reaches every creature
                // of those types that preyMonitor tracks.
                preyMonitor.DestroyPrey(Area.animalTypesByArea[area]);
                preyMonitor.DestroyPrey(Area.preyTypesByArea[area]);
            }
        }

        public void TogglePreyActivity(bool toggle)
        {
            // Repeating the current setting does nothing, so a second 'on' cannot spawn duplicate
            // creatures on the same routes.
            if (toggle == preyActive) return;
            preyActive = toggle;

            if (toggle)
            {
                // Only areas marked accessible in areaUnlockData that have not been spawned are
                // filled.
                foreach (KeyValuePair<EnvironmentArea, bool> kvp in areaUnlockData.areaAccessibilitiesByArea)
                {
                    if (kvp.Value) //if the area has accessibility
                    {
                        if (preySpawnedInAreaByArea.ContainsKey(kvp.Key))
                        {
                            if (!preySpawnedInAreaByArea[kvp.Key])
                            {
                                SpawnActivityInArea(kvp.Key);
                            }
                        }
                        else
                        {
                            SpawnActivityInArea(kvp.Key);
                        }
                    }
                }
            }
            else
            {
                // Pending respawns are dropped; turning activity back on fills every route anew.
                StopAllCoroutines();
                // The creatures are removed after the coroutines stop, so no delayed respawn can
                // place a new one afterwards.
                preyMonitor.DestroyAllPrey();
                foreach (KeyValuePair<EnvironmentArea, bool> kvp in areaUnlockData.areaAccessibilitiesByArea)
                {
                    preySpawnedInAreaByArea[kvp.Key] = false;
                }
            }
        }

        private void SpawnActivityInArea(EnvironmentArea area)
        {
            SpawnAnimalsInArea(area);
            SpawnPreyInArea(area);
            // The area is flagged even when it has no route parents and nothing was spawned.
            preySpawnedInAreaByArea[area] = true;
        }

        private void SpawnAnimalsInArea(EnvironmentArea area)
        {
            // An area with no entry or a null route parent spawns nothing; each child of the
            // parent must carry a PreyActivityRoute.
            if (preyActive && areaData.animalRouteParentsByArea.ContainsKey(area) && areaData.animalRouteParentsByArea[area] != null)
            {
                Transform animalParent = areaData.animalRouteParentsByArea[area].transform;
                int numOfChildren = animalParent.childCount;

                for (int i = 0; i < numOfChildren; i++) //for each route (children of route parent) in area
                {
                    AnimalType animalType = Area.animalTypesByArea[area];
                    AnimalPrey animal = preySpawner.SpawnAnimalToRoute(animalType, animalParent.GetChild(i).GetComponent<PreyActivityRoute>());
                    // Both outcomes lead to the same handler, which schedules one replacement for
                    // this route.
                    animal.Escaped += StartWaitForNextSpawn;
                    animal.Died += StartWaitForNextSpawn;
                }
            }
        }

        private void SpawnPreyInArea(EnvironmentArea area)
        {
            if (preyActive && areaData.preyRouteParentsByArea.ContainsKey(area) && areaData.preyRouteParentsByArea[area] != null)
            {
                Transform preyParent = areaData.preyRouteParentsByArea[area].transform;
                int numOfChildren = preyParent.childCount;

                for (int i = 0; i < numOfChildren; i++) //for each route (children of route parent) in area
                {
                    PreyType preyType = Area.preyTypesByArea[area];
                    AnimalPrey prey = preySpawner.SpawnPreyToRoute(preyType, preyParent.GetChild(i).GetComponent<PreyActivityRoute>());
                    prey.Escaped += StartWaitForNextSpawn;
                    prey.Died += StartWaitForNextSpawn;
                }
            }
        }

        /// <summary>
        /// Unsubscribing from both delegates means a creature can queue at most one respawn, even
        /// if Died and Escaped are both raised for it.
        /// </summary>
        private void StartWaitForNextSpawn(object sender, AnimalPreyEventArgs args)
        {
            args.animalPrey.Escaped -= StartWaitForNextSpawn;
            args.animalPrey.Died -= StartWaitForNextSpawn;

            // A prey that dies in the frame activity is turned off queues no respawn.
            if (!preyActive) return;

            // isPrey decides which overload runs and therefore which spawner method and type field
            // are used.
            if (!args.animalPrey.isPrey)
                StartCoroutine(WaitForNextSpawn(args.animalPrey.animalType, args.preyActivityRoute));
            else
                StartCoroutine(WaitForNextSpawn(args.animalPrey.preyType, args.preyActivityRoute));
        }

        private IEnumerator WaitForNextSpawn(AnimalType animalType, PreyActivityRoute preyActivityRoute)
        {
            // WaitForSecondsRealtime ignores Time.timeScale, so the 10-second default elapses even
            // while game time is scaled or stopped.
            yield return new WaitForSecondsRealtime(secondsBetweenSpawn);

            // A route in an area that has since been locked does not respawn.
            if (preyActive && RouteAreaAccessible(preyActivityRoute))
            {
                Debug.Log("Spawned a " + animalType.ToString());
                AnimalPrey animal = preySpawner.SpawnAnimalToRoute(animalType, preyActivityRoute);
                animal.Escaped += StartWaitForNextSpawn;
                animal.Died += StartWaitForNextSpawn;
            }
            else Debug.Log("Will not spawn prey. Area not active for prey spawning...");
        }

        private IEnumerator WaitForNextSpawn(PreyType preyType, PreyActivityRoute preyActivityRoute)
        {
            yield return new WaitForSecondsRealtime(secondsBetweenSpawn);

            if (preyActive && RouteAreaAccessible(preyActivityRoute))
            {
                Debug.Log("Spawned a " + preyType.ToString());
                AnimalPrey prey = preySpawner.SpawnPreyToRoute(preyType, preyActivityRoute);
                prey.Escaped += StartWaitForNextSpawn;
                prey.Died += StartWaitForNextSpawn;
            }
            else Debug.Log("Will not spawn prey. Area not active for prey spawning...");
        }

        /// <summary>
        /// False when the route hangs under a route parent of an area that is locked now.
        /// </summary>
        private bool RouteAreaAccessible(PreyActivityRoute route)
        {
            // The route must have a parent transform; a route whose area is absent from
            // areaAccessibilitiesByArea counts as accessible.
            GameObject routeParent = route.transform.parent.gameObject;
            foreach (KeyValuePair<EnvironmentArea, bool> kvp in areaUnlockData.areaAccessibilitiesByArea)
            {
                if (!kvp.Value && (areaData.animalRouteParentsByArea.TryGetValue(kvp.Key, out GameObject animalParent) && animalParent == routeParent
                    || areaData.preyRouteParentsByArea.TryGetValue(kvp.Key, out GameObject preyParent) && preyParent == routeParent))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
