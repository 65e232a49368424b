/*
 * Works as a scene singleton that gives other code the three Supply components set in the
 * inspector.
 */
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The player's supplies: gold (horseshoes), gems and meat.
    /// </summary>
    public class SupplyContainer : MonoBehaviour
    {
        /// <summary>
        /// Instance is set in Awake, and a later-woken SupplyContainer replaces it.
        /// </summary>
        public static SupplyContainer Instance;

        #region Serialized Fields
        [SerializeField] private Supply gold;
        [SerializeField] private Supply gems;
        [SerializeField] private Supply meat;
        #endregion

        public Supply Gold
        {
            get { return gold; }
        }

        public Supply Gems
        {
            get { return gems; }
        }

        public Supply Meat
        {
            get { return meat; }
        }

        private void Awake()
        {
            Instance = this;
        }
    }
}
