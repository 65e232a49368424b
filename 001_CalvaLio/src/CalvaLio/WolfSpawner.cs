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
    }
}
