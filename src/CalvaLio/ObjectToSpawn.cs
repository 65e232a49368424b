using System;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// A prefab a cutscene puts into the scene, with its position and rotation.
    /// </summary>
    [Serializable]
    public class ObjectToSpawn
    {
        public GameObject prefab;
        public Vector3 position;
        public Vector3 eulerAngles;
    }
}
