using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Puts wolves into the world from the wolf prefab.
    /// </summary>
    public class WolfSpawner : MonoBehaviour
    {
        #region Serialized Fields
        [SerializeField] private GameObject wolfPrefab;
        #endregion

        /// <summary>
        /// A copy of the wolf prefab at the position, named after the character's wolf.
        /// </summary>
        public Transform SpawnPlayerWolf(CharacterEntity character, Vector3 position, Quaternion rotation)
        {
            GameObject wolf = Instantiate(wolfPrefab, position, rotation);
            wolf.name = character.Data.Name;
            return wolf.transform;
        }

        public static WolfSpawner Instance;

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// A copy of the wolf prefab under the parent, at the position and rotation there, named
        /// after the key's wolf.
        /// </summary>
        public Transform SpawnDisplayWolf(ICharModelDataKey modelKey, Transform parent, Vector3 position, Quaternion rotation)
        {
            GameObject wolf = Instantiate(wolfPrefab, parent);
            wolf.transform.localPosition = position;
            wolf.transform.localRotation = rotation;
            wolf.name = CharacterDataContainer.GetCharacterData(modelKey.CharID()).Name;
            return wolf.transform;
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
