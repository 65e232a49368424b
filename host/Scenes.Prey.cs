using UnityEngine;

namespace CalvaLio.Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The areas' routes: Home (open from the start) with three rabbit routes, the first at
        /// x = 12 beyond the den with far escape points (a hunt the wolf wins), the one at x = -30
        /// far from the den (a hunt it loses) and the one at x = 0 passing near the wolf, and Bulls
        /// (open at level 2) with a bull route and a sheep route; and "Prey", holding the areas,
        /// their unlocking, the spawner with the kinds' prefabs and overlays, the monitor and the
        /// activity controller, which the model turns on.
        /// </summary>
        private static void BuildPrey()
        {
            OversightModel model = Object.FindObjectOfType<OversightModel>();

            GameObject prey = Create("Prey");
            Area area = prey.AddComponent<Area>();
            area.preyRouteParentsByArea[EnvironmentArea.Home] = Create("Home Prey Routes", prey.transform);
            area.animalRouteParentsByArea[EnvironmentArea.Bulls] = Create("Bulls Animal Routes", prey.transform);
            area.preyRouteParentsByArea[EnvironmentArea.Bulls] = Create("Bulls Prey Routes", prey.transform);
            CreateRoute(area.preyRouteParentsByArea[EnvironmentArea.Home].transform, 12f, 17f, 109f);
            CreateRoute(area.preyRouteParentsByArea[EnvironmentArea.Home].transform, -30f);
            CreateRoute(area.preyRouteParentsByArea[EnvironmentArea.Home].transform, 0f);
            CreateRoute(area.animalRouteParentsByArea[EnvironmentArea.Bulls].transform, 30f);
            CreateRoute(area.preyRouteParentsByArea[EnvironmentArea.Bulls].transform, 40f);

            AreaUnlockData unlockData = prey.AddComponent<AreaUnlockData>();
            AreaUnlockController unlockController = prey.AddComponent<AreaUnlockController>()
                .Set("areaUnlockData", unlockData).Set("oversightModel", model);
            PreyMonitor monitor = prey.AddComponent<PreyMonitor>();

            FloatingDamageOverlay damageOverlay = Engine.Prefab("Damage Overlay").AddComponent<FloatingDamageOverlay>();
            damageOverlay.messageLabel = Create<UILabel>("Message", damageOverlay.transform);
            damageOverlay.messageLabel.gameObject.SetActive(false);
            PreySpawner spawner = prey.AddComponent<PreySpawner>()
                .Set("animalPrefabsByType", new SerializableDictionary<AnimalType, AnimalPrey> { { AnimalType.Bull, CreatePreyPrefab("Bull", false) } })
                .Set("preyPrefabsByType", new SerializableDictionary<PreyType, AnimalPrey>
                {
                    { PreyType.Rabbit, CreatePreyPrefab("Rabbit", true) },
                    { PreyType.Sheep, CreatePreyPrefab("Sheep", true) }
                })
                .Set("floatingDamageOverlayPrefab", damageOverlay)
                .Set("preyOverlayPrefab", Engine.Prefab("Prey Overlay").AddComponent<PreyOverlay>())
                .Set("preyMonitor", monitor);

            model.Set("preyActivityController", prey.AddComponent<AreaPreyActivityController>().Set("preySpawner", spawner)
                .Set("areaUnlockData", unlockData).Set("areaUnlockController", unlockController).Set("areaData", area).Set("preyMonitor", monitor));
        }

        /// <summary>A route along z at x: waypoints at z = start and start + 12, escape points at z = start - 10 and farEscape.</summary>
        private static void CreateRoute(Transform parent, float x, float start = 0f, float farEscape = 30f)
        {
            PreyActivityRoute route = Create<PreyActivityRoute>("Route " + x, parent);
            route.PatrolArea = route.gameObject.AddComponent<PatrolArea>();
            route.PatrolArea.waypoints = new[] { CreatePoint(route, x, start), CreatePoint(route, x, start + 12f) };
            route.viableEscapePoints = new[] { CreatePoint(route, x, start - 10f), CreatePoint(route, x, farEscape) };
        }

        private static Transform CreatePoint(PreyActivityRoute route, float x, float z)
        {
            Transform point = Create("Point", route.transform).transform;
            point.position = new Vector3(x, 0f, z);
            return point;
        }

        /// <summary>A prey (or an animal) of a kind, tagged with its kind, that the wolf can scare.</summary>
        private static AnimalPrey CreatePreyPrefab(string kind, bool isPrey)
        {
            GameObject go = Engine.Prefab(kind);
            go.tag = kind;
            go.AddComponent<AnimalMovement>();
            go.AddComponent<Animator>();
            go.AddComponent<HorseStationaryAnimator>();
            AnimalPrey animal = go.AddComponent<AnimalPrey>();
            animal.isPrey = isPrey;
            animal.canBeScared = true;
            if (isPrey)
            {
                animal.preyType = (PreyType)System.Enum.Parse(typeof(PreyType), kind);
            }
            else
            {
                animal.animalType = (AnimalType)System.Enum.Parse(typeof(AnimalType), kind);
            }
            return animal;
        }
    }
}
