using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Opens each area once the player's level reaches the area's requirement (and closes it
    /// should the level fall below), keeping AreaUnlockData and announcing each change.
    /// </summary>
    public class AreaUnlockController : MonoBehaviour
    {
        #region Serialized Fields
        [SerializeField] private AreaUnlockData areaUnlockData;
        [SerializeField] private OversightModel oversightModel;
        #endregion

        private readonly HashSet<EnvironmentArea> unlockedAreas = new HashSet<EnvironmentArea>();

        public event Action<EnvironmentArea, bool> AreaAccessibilityChanged;

        private void Awake()
        {
            UpdateAccessibilities();
            oversightModel.PlayerXpBank.PlayerLevelChanged += (sender, args) => UpdateAccessibilities();
        }

        private void UpdateAccessibilities()
        {
            int playerLevel = oversightModel.PlayerXpBank.PlayerLevel;
            foreach (KeyValuePair<EnvironmentArea, int> levelReq in Area.areaLevelReqsByArea)
            {
                bool accessible = playerLevel >= levelReq.Value || unlockedAreas.Contains(levelReq.Key);
                bool known = areaUnlockData.areaAccessibilitiesByArea.TryGetValue(levelReq.Key, out bool wasAccessible);
                areaUnlockData.areaAccessibilitiesByArea[levelReq.Key] = accessible;
                if (known && wasAccessible != accessible && AreaAccessibilityChanged != null)
                {
                    AreaAccessibilityChanged(levelReq.Key, accessible);
                }
            }
        }

        /// <summary>
        /// Opens the area whatever the player's level (the story opens it), for this session.
        /// </summary>
        public void UnlockArea(EnvironmentArea area)
        {
            unlockedAreas.Add(area);
            UpdateAccessibilities();
        }
    }
}
