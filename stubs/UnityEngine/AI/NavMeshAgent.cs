// Stand-in for UnityEngine.AI.NavMeshAgent: there is no navigation mesh, so the agent walks
// straight to its destination at its speed, facing the way it goes. A new path is pending until
// the agent's next update; the start and the end of each walk go to the log.
namespace UnityEngine.AI
{
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;

        private bool hasPath;

        public Vector3 destination { get; private set; }

        public bool pathPending { get; private set; }

        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            pathPending = true;
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
            pathPending = false;
        }

        public bool Warp(Vector3 position)
        {
            ResetPath();
            transform.position = position;
            return true;
        }

        private void Update()
        {
            if (!hasPath)
            {
                return;
            }
            if (pathPending)
            {
                pathPending = false;
                Debug.Log(name + " heads for " + destination + " at speed " + speed);
            }
            Vector3 toGo = destination - transform.position;
            if (toGo == Vector3.zero)
            {
                return;
            }
            if (toGo.x != 0f || toGo.z != 0f)
            {
                transform.rotation = Quaternion.LookRotation(new Vector3(toGo.x, 0f, toGo.z));
            }
            transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
            if (transform.position == destination)
            {
                Debug.Log(name + " stops at " + destination);
            }
        }
    }
}
