/*
 * Points the shared PointingArrow at a target, using settings copied from PointingArrowData when
 * the process is constructed. Finished is raised as soon as the move starts, not when the arrow
 * arrives. Later edits to that data object do not reach this process.
 */
using System;
using UnityEngine;

namespace CalvaLio
{
    public class ShowPointToUIProcess : IProcess
    {
        /// <summary>
        /// The class is not a Unity object, so SerializeField has no effect here; the field is set
        /// only by the constructor.
        /// </summary>
        [SerializeField] private PointingArrow pointingArrow;

        private Transform target;
        private Vector3 pointDir;
        private float disFromTarget;
        private float perpendicularOffset;

        private bool hideWhenFinished = true;

        public Action Finished { get; set; }

        public ShowPointToUIProcess(PointingArrow pointingArrow, PointingArrowData pointingArrowData)
        {
            this.pointingArrow = pointingArrow;
            target = pointingArrowData.target;
            pointDir = pointingArrowData.pointDir;
            disFromTarget = pointingArrowData.disFromTarget;
            perpendicularOffset = pointingArrowData.perpendicularOffset;
        }

        public void Play()
        {
            pointingArrow.PointTo(target, pointDir, disFromTarget, perpendicularOffset);
            Finished?.Invoke();
        }

        private void RaiseFinishedEvent()
        {
            Finished?.Invoke();
        }

        /// <summary>
        /// Deactivating stops the arrow's move and any hover that followed it.
        /// </summary>
        public void ForceFinish()
        {
            pointingArrow.Deactivate();
        }
    }
}
