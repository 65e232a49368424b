/*
 * Moves and animates a UI arrow that points at a target transform or at a fixed point, driving all
 * of it with coroutines on this component. PointTo eases the arrow into place and fires
 * TargetReached; when a transform target is set, it then starts a hover loop that bobs the arrow
 * along its pointing direction. The lerping flag is the shared state: hover loops run only while
 * it is false, and a PointTo issued mid-move shortens the new move to 0.1 seconds. Other modes are
 * an endless drag animation, a 3D hover that maps a world target into UI space, and a scale throb.
 * Activate and Deactivate flip the active flag and move the children in or out through
 * UIFramework.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
    public class PointingArrow : MonoBehaviour
    {
        public delegate void OnDeactivated();
        /// <summary>
        /// Raised at the end of Deactivate.
        /// </summary>
        public event OnDeactivated Deactivated;

        public delegate void OnTargetReached();
        /// <summary>
        /// Raised only when LerpToPoint runs to completion, not when a move is stopped midway.
        /// </summary>
        public event OnTargetReached TargetReached;

        /// <summary>
        /// The transform the arrow follows. The fixed-point PointTo sets it to null, which makes
        /// LerpToPoint skip tracking and the hover.
        /// </summary>
        private Transform target;
        /// <summary>
        /// The offset is back along pointDir by distanceFromTarget, plus perpendicularOffset along
        /// (pointDir.y, -pointDir.x).
        /// </summary>
        private Vector3 targetOffset;
        private Vector3 targetPos;
        /// <summary>
        /// The direction the arrow points; both hover loops back away from the target along it.
        /// </summary>
        private Vector3 pointDir;
        /// <summary>
        /// Overwritten by the transform PointTo and by PerformHover3D.
        /// </summary>
        public float distanceFromTarget;
        public float perpendicularOffset;

        [SerializeField] private float arrowLerpTime = 1;
        Transform arrowTailPoint;

        private Vector3 currArrowPointDir;

        /// <summary>
        /// True while LerpToPoint runs, and hover loops exit once it is true. It stays true if
        /// StopAllCoroutines cuts a move short, so the next PointTo uses 0.1 s. Deactivate,
        /// PerformDragAnimation and PerformHover3D reset it.
        /// </summary>
        private bool lerping;

        /// <summary>
        /// Scales real time in the hover loops: one out-and-back bob takes 1/hoverSpeedScale
        /// seconds, which is 0.5 s at the default of 2.
        /// </summary>
        [SerializeField] private float hoverSpeedScale = 2;

        /// <summary>
        /// Kept so Throb and StopThrob can stop only the throb. It is not cleared when the throb
        /// ends.
        /// </summary>
        Coroutine throbCoroutine;

        /// <summary>
        /// Captured in Awake. Activate, StopThrob and the end of a single throb restore it.
        /// </summary>
        private Vector3 initialScale;
        /// <summary>
        /// The peak scale, reached halfway through each throb.
        /// </summary>
        [SerializeField] private Vector3 throbScale;

        private UISprite arrowSprite;
        /// <summary>
        /// The sprite name at Awake, restored by RevertSpriteToArrow after ChangeSprite.
        /// </summary>
        private string arrowSpriteName;

        private bool active;

        /// <summary>
        /// Used only by HoverOver3D, to project the world target to screen space.
        /// </summary>
        public Camera gameCamera;

        private void Awake()
        {
            // Needs children named "ArrowSprite" (carrying a UISprite) and "tailPoint".
            // Transform.Find returns null when they are absent, and the calls that follow then
            // fail.
            arrowSprite = transform.Find("ArrowSprite").GetComponent<UISprite>();
            arrowSpriteName = arrowSprite.spriteName;
            arrowTailPoint = transform.Find("tailPoint");
            currArrowPointDir = transform.position - arrowTailPoint.position;
            initialScale = transform.localScale;
        }

        public void StopThrob()
        {
            if (throbCoroutine != null)
            {
                StopCoroutine(throbCoroutine);
                transform.localScale = initialScale;
            }
        }

        /// <summary>
        /// Example: pointDir (0,1), distanceFromTarget 50 and perpendicularOffset 10 give the
        /// offset (0,-50) + 10*(1,0) = (10,-50). The arrow then sits 50 below and 10 to the right
        /// of the target, pointing up at it.
        /// </summary>
        public void PointTo(Transform target, Vector3 pointDir, float distanceFromTarget, float perpendicularOffset)
        {
            StopThrob();

            this.target = target;
            this.distanceFromTarget = distanceFromTarget;
            this.perpendicularOffset = perpendicularOffset;
            this.pointDir = pointDir;

            if (!active)
            {
                // Activate also restores the scale and enables the GameObject.
                Activate();
            }

            targetOffset = (-pointDir * distanceFromTarget) + perpendicularOffset * new Vector3(pointDir.y, -pointDir.x);
            targetPos = CalculateOffsetPosition(target.position, targetOffset);

            // A move in progress, or one that was cut short, is replaced by a 0.1 s move from the
            // current position. Otherwise the full arrowLerpTime is used.
            if (!lerping)
            {
                StopAllCoroutines();
                StartCoroutine(LerpToPoint(targetPos, pointDir, arrowLerpTime));
            }
            else
            {
                StopAllCoroutines();
                StartCoroutine(LerpToPoint(targetPos, pointDir, 0.1f));
            }
        }

        /// <summary>
        /// The point is the exact end position with no offset applied, and pointDir sets only the
        /// final rotation. The pointDir field is left unchanged.
        /// </summary>
        public void PointTo(Vector3 point, Vector3 pointDir)
        {
            StopThrob();

            // A fixed point: no target to follow on the way or to hover over after.
            target = null;

            if (!active)
            {
                Activate();
            }

            if (!lerping)
            {
                StopAllCoroutines();
                StartCoroutine(LerpToPoint(point, pointDir, arrowLerpTime));
            }
            else
            {
                StopAllCoroutines();
                StartCoroutine(LerpToPoint(point, pointDir, 0.1f));
            }
        }

        /// <summary>
        /// Stops every coroutine, including hover, drag and throb. It does not reset the scale or
        /// disable the GameObject; the next Activate restores the scale.
        /// </summary>
        public void Deactivate()
        {
            StopAllCoroutines();
            lerping = false;
            UIFramework.Instance.MoveOutChildren(transform);
            active = false;

            if (Deactivated != null)
            {
                Deactivated();
            }
        }

        /// <summary>
        /// Can run while already active. The PointTo overloads call it only when inactive, while
        /// PerformHover3D calls it every time.
        /// </summary>
        public void Activate()
        {
            transform.localScale = initialScale;
            active = true;
            gameObject.SetActive(true);
            UIFramework.Instance.MoveInChildren(transform);
        }

        /// <summary>
        /// from and to are local positions. The animation never ends by itself, so Deactivate or
        /// another move must stop it.
        /// </summary>
        public void PerformDragAnimation(Vector3 from, Vector3 to, Vector3 pointDir)
        {
            StopAllCoroutines();
            lerping = false;
            StartCoroutine(PlayDragLerpAnimation(from, to, pointDir));
        }

        private Vector3 CalculateOffsetVector(float offset, Vector3 pointDir)
        {
            return (pointDir * offset);
        }

        private Vector3 CalculateOffsetPosition(Vector3 position, Vector3 offsetVec)
        {
            return position + offsetVec;
        }

        /// <summary>
        /// LookRotation with forward +z and up pointDir turns the arrow's local up axis toward
        /// pointDir in the XY plane. The stored pointDir is also what the hover loops use.
        /// </summary>
        public void SetArrowPointDir(Vector3 pointDir)
        {
            this.pointDir = pointDir;
            Quaternion lookRot = Quaternion.LookRotation(Vector3.forward, pointDir);
            transform.rotation = lookRot;
        }

        /// <summary>
        /// Eases in with perc squared, so at half time the arrow has covered 25% of the distance.
        /// perc can pass 1 on the last frame, but Vector3.Lerp and Quaternion.Lerp clamp it, so the
        /// arrow lands exactly on targetPos.
        /// </summary>
        IEnumerator LerpToPoint(Vector3 targetPos, Vector3 pointDir, float lerpTime)
        {
            Quaternion lookRot = Quaternion.LookRotation(Vector3.forward, pointDir);
            Quaternion startRot = transform.rotation;

            Vector3 startPos = transform.position;
            currArrowPointDir = pointDir;

            float currentTime = 0;
            lerping = true;

            while (currentTime < lerpTime)
            {
                if (target)
                {
                    // Recomputed each frame so the end position follows a moving target. The
                    // Vector2 cast drops the target's z.
                    targetOffset = (-pointDir * distanceFromTarget) + perpendicularOffset * new Vector3(pointDir.y, -pointDir.x);
                    targetPos = CalculateOffsetPosition((Vector2)target.position, targetOffset);
                }

                currentTime += Time.unscaledDeltaTime;

                float perc = currentTime / lerpTime;
                perc = Mathf.Pow(perc, 2);
                transform.position = Vector3.Lerp(startPos, targetPos, perc);
                transform.rotation = Quaternion.Lerp(startRot, lookRot, perc);
                currArrowPointDir = pointDir;

                yield return null;
            }

            lerping = false;

            if(TargetReached != null)
            {
                TargetReached();
            }

            // Hovering over the target starts only after the move finishes; it loops while lerping
            // is false.
            if (target)
            {
                StartCoroutine(HoverTransform());
            }
        }

        /// <summary>
        /// Each frame it projects the world target through gameCamera to screen space, then back
        /// through the root's "UICamera" child into UI world space. It backs off by
        /// distanceFromTarget along pointDir, flattens z, and bobs up to 0.05 units further back.
        /// It runs until lerping becomes true or the coroutines are stopped.
        /// </summary>
        IEnumerator HoverOver3D(Transform target)
        {
            Vector3 startPos = transform.position;

            float currentTime = 0;
            float perc = 0;

            Camera uiCamera = transform.root.Find("UICamera").GetComponent<Camera>();
            Vector3 targetPointRelativeToCanvas;

            while (!lerping)
            {
                currentTime += Time.unscaledDeltaTime * hoverSpeedScale;
                perc = Mathf.Sin(Mathf.PI * currentTime);

                Vector3 targetScreenPoint = gameCamera.WorldToScreenPoint(target.position);
                targetPointRelativeToCanvas = uiCamera.ScreenToWorldPoint(targetScreenPoint) - (pointDir * distanceFromTarget);
                targetPointRelativeToCanvas.z = 0;
                transform.position = Vector3.Lerp(targetPointRelativeToCanvas, targetPointRelativeToCanvas - (pointDir * 0.05f), perc);
                if (currentTime >= 1)
                {
                    currentTime = 0;
                }
                yield return null;
            }
        }

        /// <summary>
        /// Oscillates between distanceFromTarget and 1.25 times that distance behind the target,
        /// with both ends shifted perpendicularOffset along transform.right. For example, a
        /// distance of 40 swings between 40 and 50 units back.
        /// </summary>
        IEnumerator HoverTransform()
        {
            Vector3 initialTargetPos = target.position;

            Vector3 startPos = target.position - (pointDir * distanceFromTarget) + perpendicularOffset * transform.right;
            Vector3 targetOffset = target.position - (pointDir * (distanceFromTarget * 1.25f)) + transform.right * perpendicularOffset;

            float currentTime = 0;
            float perc = 0;

            while (!lerping)
            {
                if(target)
                {
                    // The two ends are recomputed only when the target has moved. If the target is
                    // destroyed, the loop keeps yielding without moving the arrow.
                    if(initialTargetPos != target.position)
                    {
                        startPos = target.position - (pointDir * distanceFromTarget) + perpendicularOffset * transform.right;
                        targetOffset = target.position - (pointDir * (distanceFromTarget * 1.25f)) + transform.right * perpendicularOffset;
                        initialTargetPos = target.position;
                    }

                    targetPos = CalculateOffsetPosition((Vector2)target.position, targetOffset);

                    currentTime += Time.unscaledDeltaTime * hoverSpeedScale;
                    perc = Mathf.Sin(Mathf.PI * currentTime);
                    transform.position = Vector3.Lerp(startPos, targetOffset, perc);
                    if (currentTime >= 1)
                    {
                        currentTime = 0;
                    }
                }
                yield return null;
            }
        }

        /// <summary>
        /// Leaves the target field unchanged. It sets lerping to false so that HoverOver3D's loop
        /// can run.
        /// </summary>
        public void PerformHover3D(Transform target, Vector3 pointDir, float disFromTarget)
        {
            StopAllCoroutines();
            lerping = false;
            Activate();
            SetArrowPointDir(pointDir);
            distanceFromTarget = disFromTarget;
            StartCoroutine(HoverOver3D(target));
        }

        /// <summary>
        /// perc equals real seconds elapsed, because lerpTime is 1. Lerp clamps values past 1, so
        /// the arrow rests at "to" during the pause and then jumps back to "from".
        /// </summary>
        IEnumerator PlayDragLerpAnimation(Vector3 from, Vector3 to, Vector3 pointDir)
        {
            float currentTime = 0;
            float lerpTime = 1;
            float perc = 0;

            SetArrowPointDir(pointDir);

            if(!active)
            {
                Activate();
            }

            // Loops forever; only StopAllCoroutines ends it. Each 1s drag is followed by a 0.5s
            // pause, in real time like the drag, so it runs while time is paused.
            while (true)
            {
                currentTime += Time.unscaledDeltaTime;
                perc = currentTime / lerpTime;
                transform.localPosition = Vector3.Lerp(from, to, perc);

                if (currentTime > lerpTime)
                {
                    yield return new WaitForSecondsRealtime(0.5f);
                    currentTime = 0;
                }

                yield return null;
            }
        }

        /// <summary>
        /// Calling it while a throb is running restarts the throb from the beginning.
        /// </summary>
        public void Throb(bool loop = false)
        {
            if (throbCoroutine != null)
            {
                StopCoroutine(throbCoroutine);
            }

            throbCoroutine = StartCoroutine(ThrobCoroutine(loop));
        }

        /// <summary>
        /// Grows to throbScale and back over 0.5 s of scaled time, so it freezes while timeScale is
        /// 0. With loop true, currentTime resets once it passes 0.5 s and the throb repeats until
        /// stopped; the final scale reset runs only for a single throb.
        /// </summary>
        private IEnumerator ThrobCoroutine(bool loop)
        {
            float currentTime = 0;
            float throbTime = 0.5f;
            float perc = 0;

            while (currentTime < throbTime)
            {

                currentTime += Time.deltaTime;
                perc = Mathf.Sin(Mathf.PI * (currentTime / throbTime));
                transform.localScale = Vector3.Lerp(initialScale, throbScale, perc);

                if (loop)
                {
                    if (currentTime > throbTime)
                    {
                        currentTime = 0;
                    }
                }

                yield return null;
            }
            transform.localScale = initialScale;
        }

        public void ChangeSprite(string spriteName)
        {
            arrowSprite.spriteName = spriteName;
        }

        public void RevertSpriteToArrow()
        {
            arrowSprite.spriteName = arrowSpriteName;
        }
    }
}
