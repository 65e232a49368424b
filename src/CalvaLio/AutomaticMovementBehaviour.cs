/*
 * Moves the AnimalMovement bound to the track once, on the first frame this clip's playable is
 * processed. It does one of three things: turns to face dirToFace, warps to destination and sets
 * the yaw, or sets a top speed and walks to destination. When the clip does not face,
 * OnPlayableCreate first snaps destination onto the ground with a downward raycast, so the later
 * move or warp uses the ground height instead of the authored y.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

namespace CalvaLio
{
    [Serializable]
    public class AutomaticMovementBehaviour : PlayableBehaviour
    {
        public Animator TestReference;

        public bool warpTo = false;
        public float rotation = 0;
        public MovementSpeed moveSpeed;
        public Vector3 destination = default;

        public bool faceDir = false;
        public Vector3 dirToFace = default;

        private AnimalMovement horseMovement;

        /// <summary>
        /// Set on the first processed frame so that the movement command is issued once, not on
        /// every frame the clip is active.
        /// </summary>
        bool m_FirstFrameHappened;

        public override void OnPlayableCreate(Playable playable)
        {
            if (!faceDir)
            {
                Vector3 tempDest = destination;
                // The ray starts at y = 100 and runs 150 units down, so only ground between y =
                // 100 and y = -50 is found. For example, (10, 0, 5) becomes the hit point below
                // (10, 100, 5); on a miss, destination keeps its authored value.
                tempDest.y = 100;

                Ray ray = new Ray(tempDest, Vector3.down);
                // QueryTriggerInteraction.Collide lets trigger colliders on these layers count as
                // ground hits too.
                if (Physics.Raycast(ray, out RaycastHit hit, 150, LayerMask.GetMask("Default", "terrain"), QueryTriggerInteraction.Collide))
                    destination = hit.point;
            }
        }

        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            if (!m_FirstFrameHappened)
            {
                m_FirstFrameHappened = true;

                // The track binds an AnimalMovement; with no binding nothing moves.
                horseMovement = playerData as AnimalMovement;

                if (horseMovement != null)
                {
                    if (faceDir)
                        horseMovement.FaceDirection(dirToFace);
                    else
                    {
                        if (warpTo)
                        {
                            horseMovement.WarpTo(destination);
                            // Only the yaw is replaced, by rotation; the current pitch and roll
                            // are kept.
                            horseMovement.transform.eulerAngles = new Vector3(horseMovement.transform.eulerAngles.x, rotation, horseMovement.transform.eulerAngles.z);
                        }
                        else
                        {
                            horseMovement.SetTopSpeed(moveSpeed);
                            horseMovement.MoveToPosition(destination);
                        }
                    }
                }
            }
        }
    }
}
