using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The waypoints an animal walks between while nothing scares it.
    /// </summary>
    public class PatrolArea : MonoBehaviour
    {
        public Transform[] waypoints;

        public int GetRandomWaypointIndex()
        {
            return Random.Range(0, waypoints.Length);
        }
    }
}
