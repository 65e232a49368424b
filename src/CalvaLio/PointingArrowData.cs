/*
 * Serializable settings for one arrow placement, read by the show-arrow and hover processes.
 */
using UnityEngine;

namespace CalvaLio
{
    [System.Serializable]
    public class PointingArrowData
    {
        public Transform target;
        public Vector3 pointDir;
        public float disFromTarget;
        public float perpendicularOffset;
    }
}
