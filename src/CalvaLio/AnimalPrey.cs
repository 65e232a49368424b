/*
 * Drives one hunted animal through a small state machine: idle, patrolling waypoints, fleeing or
 * being hunted toward an escape point, then escaping or dying. Update polls the timer and the
 * NavMeshAgent's remaining distance, and GoToState runs each state's entry action. Movement itself
 * is handed to AnimalMovement, and its ReturnedToIdle event sends the prey back to IDLE. Outside
 * code must call AssignActivityRoute and InitializeDmgOverlay, and set Overlay before
 * StartRunning. It then hears the outcome through the Died, ApproachingEscape and Escaped
 * delegates, each of which carries the prey and its route.
 */
using CalvaLio.QTE;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace CalvaLio
{
    /// <summary>
    /// SinkAndDestroy is enforced here because Awake caches it and the DEAD entry uses it, while
    /// AnimalMovement, NavMeshAgent and HorseStationaryAnimator are fetched by GetComponent and
    /// must already be on the object.
    /// </summary>
    [RequireComponent(typeof(SinkAndDestroy))]
    public class AnimalPrey : MonoBehaviour
    {
        /// <summary>
        /// CurrentPreyState starts at IDLE, the enum's default value; Update does nothing while the
        /// state is ESCAPED or DEAD.
        /// </summary>
        public enum PreyState
        {
            IDLE,
            PATROLLING,
            FLEEING,
            HUNTED,
            APPROACHING_ESCAPE,
            ESCAPED,
            DEAD
        }
        public PreyState CurrentPreyState { get; private set; }
        public PreyOverlay Overlay { get; set; }
        /// <summary>
        /// Both stay 0 when DifficultyCurves.HuntMeatRewards has no entry for preyType.
        /// </summary>
        public int MinMeat { get; private set; }
        public int MaxMeat { get; private set; }

        #region Variables
        [HideInInspector] public List<Vector3> preyTrail = new List<Vector3>();
        private PreyActivityRoute activityRoute;
        private int targetWaypointIndice;
        private float idleTime;
        /// <summary>
        /// IDLE is the starting state but PrepareIdleTimer has not run yet, so both values are 0;
        /// the first RunIdleTimer sees 0 &gt;= 0 and switches to PATROLLING at once.
        /// </summary>
        private float currentIdlingTime;

        [SerializeField] private float minIdleTime = 1;
        [SerializeField] private float maxIdleTime = 3;
        [SerializeField] private float trailWaypointDropDis = 10;

        private AnimalMovement preyMovement;
        private NavMeshAgent navAgent;

        public QTEList QuickTimeEvent;
        public bool isPrey;
        public AnimalType animalType;
        public PreyType preyType;

        private Vector3 previousWPPosition;
        /// <summary>
        /// This limit is compared against a squared distance, so 100 means the wolf must be within
        /// 10 units; the two escape distances below are compared with navAgent.remainingDistance
        /// directly.
        /// </summary>
        private const float fleeWolfDistance = 100;
        private const float escapeTriggerDistance = 8;
        private const float escapeFinishedDistance = 1;
        private Transform currentEscapePoint;

        [Range(0.1f, 1)] public float huntingDifficulty = 0.1f;
        public float killDisplacement = 1f;

        private const float HUNT_SPEED = 6;
        private const float PATROL_SPEED = 4;

        /// <summary>
        /// These are plain delegate fields, not events, so any holder can replace them with '=' or
        /// invoke them; the controller subscribes with '+='.
        /// </summary>
        public EventHandler<AnimalPreyEventArgs> Died;
        public EventHandler<AnimalPreyEventArgs> ApproachingEscape;
        public EventHandler<AnimalPreyEventArgs> Escaped;

        private SinkAndDestroy sinkAndDestroy;

        public bool canBeScared;

        private FloatingDamageOverlay floatingDamageOverlay;

        #endregion

        private void Awake()
        {
            if (DifficultyCurves.HuntMeatRewards.TryGetValue(preyType, out Vector2Int meatPair))
            {
                MinMeat = meatPair.x;
                MaxMeat = meatPair.y;
            }

            preyMovement = GetComponent<AnimalMovement>();
            // While subscribed, each ReturnedToIdle from the movement puts the prey back into IDLE
            // with a fresh random wait; HUNTED and ESCAPED remove this handler so a running prey
            // is not stopped on arrival.
            preyMovement.ReturnedToIdle += GoToIdle;
            preyMovement.IsLocal = true;

            navAgent = GetComponent<NavMeshAgent>();

            sinkAndDestroy = GetComponent<SinkAndDestroy>();
        }

        private void Update()
        {
            switch (CurrentPreyState)
            {
                case PreyState.IDLE:
                    RunIdleTimer();

                    if (canBeScared) FleeIfWolfIsNear();

                    break;
                case PreyState.PATROLLING:
                    if (canBeScared) FleeIfWolfIsNear();

                    break;
                case PreyState.FLEEING:
                    // A fleeing prey skips APPROACHING_ESCAPE and goes straight to ESCAPED within
                    // 1 unit of its escape point, so ApproachingEscape is raised only for hunted
                    // prey.
                    if (!navAgent.pathPending && navAgent.remainingDistance < escapeFinishedDistance)
                    {
                        GoToState(PreyState.ESCAPED);
                    }

                    break;
                case PreyState.HUNTED:
                    // Checking pathPending first keeps a path that is still being computed from
                    // passing the distance test too early.
                    if (!navAgent.pathPending && navAgent.remainingDistance < escapeTriggerDistance) //keep running till prey is close enough to escape node
                    {
                        GoToState(PreyState.APPROACHING_ESCAPE);
                    }

                    break;
                case PreyState.APPROACHING_ESCAPE:
                    if (!navAgent.pathPending && navAgent.remainingDistance < escapeFinishedDistance)
                    {
                        GoToState(PreyState.ESCAPED);
                    }

                    break;
                default:
                    break;
            }
        }

        #region Prey control functions
        /// <summary>
        /// True sets top speed to 10; false sets 4.5, just above the patrol speed of 4.
        /// </summary>
        public void ToggleSpeedUp(bool toggle)
        {
            if (toggle)
            {
                preyMovement.SetTopSpeed(10f);
            }
            else
            {
                preyMovement.SetTopSpeed(PATROL_SPEED + 0.5f);
            }
        }

        public void Kill()
        {
            GoToState(PreyState.DEAD);
        }

        /// <summary>
        /// The overlay is removed even when the prey already flees, but the escape point is picked
        /// again only on the first call.
        /// </summary>
        public void StartFleeing()
        {
            if (Overlay != null)
                Overlay.DestroyOverlay(this);

            if (CurrentPreyState != PreyState.FLEEING) //don't change patrolling direction if prey is already fleeing
            {
                preyMovement.IsHunting = true;
                GoToState(PreyState.FLEEING);
            }
        }

        /// <summary>
        /// Entering HUNTED calls Overlay.DestroyOverlay with no null check, so Overlay must be
        /// assigned before this is called.
        /// </summary>
        public void StartRunning()
        {
            preyMovement.IsHunting = true;
            GoToState(PreyState.HUNTED);
        }

        private void UpdatePreyTrail()
        {
            if (preyTrail.Count == 0)
            {
                preyTrail.Add(transform.position);
                previousWPPosition = transform.position;
                return;
            }

            float sqrDistance = Vector3.SqrMagnitude(transform.position - previousWPPosition);
            sqrDistance = Mathf.Abs(sqrDistance);

            if (sqrDistance > trailWaypointDropDis) //if the distance is bigger than chosen, then generate a new way point at transform position
            {
                preyTrail.Add(transform.position);
                previousWPPosition = transform.position;
            }

        }

        public void InitializeDmgOverlay(FloatingDamageOverlay floatingDamageOverlay)
        {
            this.floatingDamageOverlay = floatingDamageOverlay;
        }
        #endregion

        #region State machine functions
        /// <summary>
        /// The state is stored before its entry action runs, because an entry action may switch
        /// state again, as StartPatrolling does when the route has no PatrolArea.
        /// </summary>
        private void GoToState(PreyState preyState)
        {
            CurrentPreyState = preyState;

            switch (CurrentPreyState)
            {
                case PreyState.IDLE:
                    PrepareIdleTimer();
                    break;

                case PreyState.PATROLLING:
                    StartPatrolling();
                    break;

                case PreyState.FLEEING:
                    ChooseEscapePoint();
                    RunTowardsPoint(currentEscapePoint.position);
                    // floatingDamageOverlay comes only from InitializeDmgOverlay, which must have
                    // run before the prey first flees.
                    this.floatingDamageOverlay.SpawnMessage("!", Color.red);
                    break;

                case PreyState.HUNTED:
                    // An escape point already chosen while fleeing is kept, so a fleeing prey that
                    // becomes hunted keeps running the same way.
                    if (currentEscapePoint == null)
                        ChooseEscapePoint();
                    RunTowardsPoint(currentEscapePoint.position);
                    preyMovement.ReturnedToIdle -= GoToIdle;
                    Overlay.DestroyOverlay(this);
                    break;

                case PreyState.DEAD:
                    preyMovement.IsHunting = false;
                    preyMovement.StopMoving();
                    // Dying stops movement, plays the death through HorseStationaryAnimator,
                    // starts sinking and only then raises Died.
                    GetComponent<HorseStationaryAnimator>().Die();
                    sinkAndDestroy.SinkAndDestroyObj();
                    Died?.Invoke(this, new AnimalPreyEventArgs(this, activityRoute));
                    break;

                case PreyState.APPROACHING_ESCAPE:
                    preyMovement.IsHunting = true;
                    ApproachingEscape?.Invoke(this, new AnimalPreyEventArgs(this, activityRoute));
                    break;

                case PreyState.ESCAPED:
                    preyMovement.IsHunting = false;
                    preyMovement.ReturnedToIdle -= GoToIdle;

                    Escaped?.Invoke(this, new AnimalPreyEventArgs(this, activityRoute));
                    // The object is removed 4 seconds after Escaped has been raised, so handlers
                    // still get a live prey.
                    Destroy(gameObject, 4);
                    break;

                default:
                    break;
            }
        }
        #endregion

        #region Idling functions
        public void Destroy()
        {
            if (gameObject != null) Destroy(gameObject);
        }

        void GoToIdle()
        {
            GoToState(PreyState.IDLE);
        }

        public void AssignActivityRoute(PreyActivityRoute activityRoute)
        {
            this.activityRoute = activityRoute;

            // The prey is placed on a random patrol waypoint, and that index is remembered so the
            // first patrol leg picks a different waypoint.
            targetWaypointIndice = activityRoute.PatrolArea.GetRandomWaypointIndex();
            preyMovement.WarpTo(activityRoute.PatrolArea.waypoints[targetWaypointIndice].position);
        }

        public void RunTowardsEscapePoint()
        {
            RunTowardsPoint(currentEscapePoint.position);
        }
        #endregion

        #region Patrolling Functions

        /// <summary>
        /// With no route assigned nothing moves and the state stays PATROLLING; a route without a
        /// PatrolArea falls back to IDLE, which returns to PATROLLING once the idle timer runs out.
        /// </summary>
        private void StartPatrolling()
        {
            if (activityRoute)
            {
                if (activityRoute.PatrolArea)
                {
                    targetWaypointIndice = GetRandomUnusedValue(targetWaypointIndice, 0, activityRoute.PatrolArea.waypoints.Length);
                    MoveTowardsPoint(activityRoute.PatrolArea.waypoints[targetWaypointIndice].position);
                }
                else
                {
                    GoToState(PreyState.IDLE);
                }
            }
        }

        /// <summary>
        /// Random.Range with ints excludes max, so for min 0, max 3 and previous 1 the result is 0
        /// or 2; a range of one value or fewer returns min without looping.
        /// </summary>
        private int GetRandomUnusedValue(int previouslyUsedValue, int min, int max)
        {
            if (max - min <= 1) return min;

            int randVal = previouslyUsedValue;

            while (randVal == previouslyUsedValue)
            {
                randVal = UnityEngine.Random.Range(min, max);
            }
            return randVal;
        }

        private void MoveTowardsPoint(Vector3 point)
        {
            preyMovement.MoveToPosition(point);
            preyMovement.SetTopSpeed(PATROL_SPEED);
        }

        /// <summary>
        /// The escape point chosen is the one whose angle from the prey's forward differs most from
        /// the wolf's. With the wolf at 30°, points at 40° and 170° give differences of 10 and 140,
        /// so the 170° point wins. Ties keep the earlier point, and viableEscapePoints must hold at
        /// least one entry.
        /// </summary>
        private void ChooseEscapePoint()
        {
            float wolfAngle = CalculateAngleToPoint(OversightModel.instance.CurrentWolfTransform);

            float bestAngle = float.MinValue;
            currentEscapePoint = activityRoute.viableEscapePoints[0];
            for (int i = 0; i < activityRoute.viableEscapePoints.Length; i++)
            {
                float angle = CalculateAngleToPoint(activityRoute.viableEscapePoints[i]);
                float wolfAngleDiff = Mathf.Abs(angle - wolfAngle);

                if (wolfAngleDiff > bestAngle)
                {
                    bestAngle = wolfAngleDiff;
                    currentEscapePoint = activityRoute.viableEscapePoints[i];
                }
            }
        }

        private float CalculateAngleToPoint(Transform targetPoint)
        {
            Vector3 targetDir = targetPoint.position - transform.position;
            // Vector3.Angle is unsigned, from 0 to 180, so points mirrored left and right of
            // forward give the same angle.
            return Vector3.Angle(targetDir, transform.forward);
        }

        private void FleeIfWolfIsNear()
        {
            // The Unity bool check skips a wolf transform that is null or destroyed before its
            // position is read.
            if ((OversightModel.instance.CurrentWolfTransform) && IsWithinSqrDistanceOfPoint(OversightModel.instance.CurrentWolfTransform.position, fleeWolfDistance))
            {
                StartFleeing();
            }
        }

        private bool IsWithinSqrDistanceOfPoint(Vector3 point, float distance)
        {
            float sqrDistance = Vector3.SqrMagnitude(transform.position - point);
            sqrDistance = Mathf.Abs(sqrDistance);
            return sqrDistance < distance;
        }
        #endregion

        #region Fleeing Functions
        private void RunTowardsPoint(Vector3 point)
        {
            preyMovement.MoveToPosition(point);
            preyMovement.SetTopSpeed(HUNT_SPEED);
        }

        private void PrepareIdleTimer()
        {
            currentIdlingTime = 0;
            // The float overload of Random.Range includes both ends, so the wait lies between
            // minIdleTime and maxIdleTime, 1 to 3 seconds by default.
            idleTime = UnityEngine.Random.Range(minIdleTime, maxIdleTime);
        }

        private void RunIdleTimer()
        {
            currentIdlingTime += Time.deltaTime;

            if (currentIdlingTime >= idleTime)
            {
                GoToState(PreyState.PATROLLING);
            }
        }
        #endregion
    }

    /// <summary>
    /// The route travels with the prey so that a listener can respawn a replacement on the same
    /// route after the prey has gone.
    /// </summary>
    public class AnimalPreyEventArgs : EventArgs
    {
        public AnimalPrey animalPrey;
        public PreyActivityRoute preyActivityRoute;

        public AnimalPreyEventArgs(AnimalPrey animal, PreyActivityRoute route)
        {
            preyActivityRoute = route;
            animalPrey = animal;
        }
    }
}
