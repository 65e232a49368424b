using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Puts wolves into the world from the wolf and cub prefabs.
    /// </summary>
    public class WolfSpawner : MonoBehaviour
    {
        private const int ADULT_LEVEL = 6;

        public static WolfSpawner Instance;

        #region Serialized Fields
        [SerializeField] private GameObject wolfPrefab;
        [SerializeField] private GameObject wolfCubPrefab;
        #endregion

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// A copy of the wolf prefab at the position, named after the character's wolf.
        /// </summary>
        public Transform SpawnPlayerWolf(CharacterEntity character, Vector3 position, Quaternion rotation)
        {
            GameObject wolf = Instantiate(wolfPrefab, position, rotation);
            wolf.name = character.Data.Name;
            return wolf.transform;
        }

        /// <summary>
        /// A wolf to look at, of the key's character data (named after it): a cub below ADULT_LEVEL,
        /// else a grown wolf, with the key's personality; placed at the position and rotation under
        /// the parent.
        /// </summary>
        public WolfBody SpawnDisplayWolf(ICharModelDataKey modelKey, Transform parent, Vector3 position, Quaternion rotation)
        {
            GameObject prefab = modelKey.Level() < ADULT_LEVEL ? wolfCubPrefab : wolfPrefab;
            WolfBody wolf = Instantiate(prefab, parent).GetComponent<WolfBody>();
            wolf.transform.localPosition = position;
            wolf.transform.localRotation = rotation;
            wolf.name = CharacterDataContainer.GetCharacterData(modelKey.CharID()).Name;
            wolf.UpdatePersonality(modelKey.Personality());
            return wolf;
        }

        /// <summary>
        /// Takes away what walks the wolf (its movement and navigation agent), so it stays put.
        /// </summary>
        public void DestroyWolfMovementComponents(WolfBody wolfBody)
        {
            Destroy(wolfBody.GetComponent<AnimalMovement>());
            Destroy(wolfBody.GetComponent<UnityEngine.AI.NavMeshAgent>());
        }
    }
}
