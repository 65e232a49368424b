using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Puts a prey or an animal of a kind on a route, with its floating message overlay (and, for
    /// prey, the hunt overlay), and hands it to the PreyMonitor.
    /// </summary>
    public class PreySpawner : MonoBehaviour
    {
        #region Serialized Fields
        [SerializeField] private SerializableDictionary<AnimalType, AnimalPrey> animalPrefabsByType = new SerializableDictionary<AnimalType, AnimalPrey>();
        [SerializeField] private SerializableDictionary<PreyType, AnimalPrey> preyPrefabsByType = new SerializableDictionary<PreyType, AnimalPrey>();
        [SerializeField] private FloatingDamageOverlay floatingDamageOverlayPrefab;
        [SerializeField] private PreyOverlay preyOverlayPrefab;
        [SerializeField] private PreyMonitor preyMonitor;
        #endregion

        public AnimalPrey SpawnAnimalToRoute(AnimalType animalType, PreyActivityRoute route)
        {
            return Spawn(animalPrefabsByType[animalType], route);
        }

        public AnimalPrey SpawnPreyToRoute(PreyType preyType, PreyActivityRoute route)
        {
            AnimalPrey prey = Spawn(preyPrefabsByType[preyType], route);
            prey.Overlay = Instantiate(preyOverlayPrefab, prey.transform);
            return prey;
        }

        private AnimalPrey Spawn(AnimalPrey prefab, PreyActivityRoute route)
        {
            AnimalPrey animal = Instantiate(prefab);
            animal.InitializeDmgOverlay(Instantiate(floatingDamageOverlayPrefab, animal.transform));
            animal.AssignActivityRoute(route);
            preyMonitor.AddPrey(animal);
            return animal;
        }
    }
}
