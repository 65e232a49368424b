/*
 * MoveToPosition sets a moving flag and hands the destination to the NavMeshAgent. Each frame,
 * Update waits for the agent to finish computing its path and come within the arrival distance,
 * then clears the flag and raises ReturnedToIdle once. StopMoving and WarpTo clear the flag first,
 * so Update never reports them. Top speed is set on the agent directly or picked from the
 * serialized walk and run speeds.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

namespace CalvaLio
{
    /// <summary>
    /// Moves an animal or a wolf over the ground with its NavMeshAgent. ReturnedToIdle is raised
    /// when a move reaches its destination; a stop or a warp ends the move without it.
    /// </summary>
    [RequireComponent(typeof(NavMeshAgent))]
    public class AnimalMovement : MonoBehaviour
    {
        /// <summary>
        /// World units left at or below which a move counts as arrived.
        /// </summary>
        private const float ARRIVAL_DISTANCE = 0.1f;

        #region Serialized Fields
        [SerializeField] private float walkSpeed = 4f;
        [SerializeField] private float runSpeed = 6f;
        #endregion

        private NavMeshAgent navAgent;
        private bool moving;

        public event Action ReturnedToIdle;

        public bool IsLocal { get; set; }
        public bool IsHunting { get; set; }

        private void Awake()
        {
            navAgent = GetComponent<NavMeshAgent>();
        }

        private void Update()
        {
            // Without the pathPending check, a remainingDistance read before the new path is ready
            // could end the move at once.
            if (moving && !navAgent.pathPending && navAgent.remainingDistance <= ARRIVAL_DISTANCE)
            {
                moving = false;
                if (ReturnedToIdle != null)
                {
                    ReturnedToIdle();
                }
            }
        }

        public void MoveToPosition(Vector3 position)
        {
            moving = true;
            navAgent.SetDestination(position);
        }

        public void SetTopSpeed(float speed)
        {
            navAgent.speed = speed;
        }

        public void SetTopSpeed(MovementSpeed movementSpeed)
        {
            // Any value other than Run uses walkSpeed, 4 by default.
            SetTopSpeed(movementSpeed == MovementSpeed.Run ? runSpeed : walkSpeed);
        }

        public void StopMoving()
        {
            moving = false;
            navAgent.ResetPath();
        }

        public void WarpTo(Vector3 position)
        {
            moving = false;
            navAgent.Warp(position);
        }

        public void FaceDirection(Vector3 direction)
        {
            transform.rotation = Quaternion.LookRotation(direction);
        }
    }
}
