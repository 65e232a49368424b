/*
 * A scene singleton that finds a particle prefab by matching the prefab's name to the effect's
 * enum name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The particle effect prefabs, each named after its effect.
    /// </summary>
    public class ParticleManager : MonoBehaviour
    {
        public static ParticleManager Instance;

        #region Serialized Fields
        [SerializeField] private List<GameObject> particleEffectPrefabs = new List<GameObject>();
        #endregion

        private void Awake()
        {
            Instance = this;
        }

        public GameObject GetParticleEffectPrefab(ParticleEffects effect)
        {
            // This is a linear search. It returns null when no prefab is named effect.ToString(),
            // and the first match when several share that name.
            return particleEffectPrefabs.Find(prefab => prefab.name == effect.ToString());
        }
    }
}
