using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// One animal's route: the patrol area it walks in and the points it may escape to.
    /// </summary>
    public class PreyActivityRoute : MonoBehaviour
    {
        public PatrolArea PatrolArea;
        public Transform[] viableEscapePoints;
    }
}
