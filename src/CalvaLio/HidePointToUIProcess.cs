/*
 * Deactivates the pointing arrow as one process step. Finished is then raised at once, or after a
 * 0.5 second delay when a MonoBehaviour is supplied to run the wait.
 */
using System;
using UnityEngine;

namespace CalvaLio
{
    public class HidePointToUIProcess : IProcess
    {
        private MonoBehaviour waitToCloseCoroutineRunner;
        private PointingArrow pointingArrow;

        public Action Finished { get; set; }

        public HidePointToUIProcess(PointingArrow pointingArrow, MonoBehaviour waitToCloseCoroutineRunner = null)
        {
            this.pointingArrow = pointingArrow;
            this.waitToCloseCoroutineRunner = waitToCloseCoroutineRunner;
        }

        public void Play()
        {
            pointingArrow.Deactivate();

            if (waitToCloseCoroutineRunner != null)
            {
                waitToCloseCoroutineRunner.PerformActionAfterRealtimeDelay(RaiseFinished, 0.5f);
            }
            else
            {
                RaiseFinished();
            }
        }

        private void RaiseFinished()
        {
            Finished?.Invoke();
        }

        /// <summary>
        /// Deactivates the arrow without raising Finished. Nothing here cancels a delay that Play
        /// has already started.
        /// </summary>
        public void ForceFinish()
        {
            pointingArrow.Deactivate();
        }
    }
}
