/*
 * Turns the pointing arrow's 3D hover on or off from PointingArrowData, then raises Finished at
 * once.
 */
using System;
using UnityEngine;

namespace CalvaLio
{
    public class ToggleArrowHoverProcess : IProcess
    {
        private PointingArrow arrow;
        /// <summary>
        /// Held by reference, so edits to the data made before Play are used. Only target, pointDir
        /// and disFromTarget are read.
        /// </summary>
        private PointingArrowData arrowData;
        private bool toggle;
        private MonoBehaviour coroutineRunner;

        public Action Finished { get; set; }

        public ToggleArrowHoverProcess(PointingArrow arrow, PointingArrowData arrowData, bool toggle, MonoBehaviour coroutineRunner = null)
        {
            this.arrow = arrow;
            this.arrowData = arrowData;
            this.toggle = toggle;
            this.coroutineRunner = coroutineRunner;
        }

        public void Play()
        {
            if (toggle)
            {
                arrow.PerformHover3D(arrowData.target, arrowData.pointDir, arrowData.disFromTarget);
            }
            else
            {
                arrow.Deactivate();
            }

            if (Finished != null)
            {
                Finished();
            }
        }

        public void ForceFinish()
        {
            // Deactivates whatever the arrow is doing, not just a hover started here.
            arrow.Deactivate();
        }
    }
}
