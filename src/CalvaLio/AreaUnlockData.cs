using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Whether each area is open to the player now; kept by the AreaUnlockController.
    /// </summary>
    public class AreaUnlockData : MonoBehaviour
    {
        public Dictionary<EnvironmentArea, bool> areaAccessibilitiesByArea = new Dictionary<EnvironmentArea, bool>();
    }
}
