/*
 * Closes the tutorial dialogue as one step of a process sequence. Finished is then raised either
 * at once or, when a MonoBehaviour is supplied to run the wait, after a 0.25 second delay started
 * on that MonoBehaviour.
 */
using System;
using UnityEngine;

namespace CalvaLio
{
    public class HideDialogueProcess : IProcess
    {
        private TutorialDialogue tutorialDialogue;
        private MonoBehaviour waitToCloseCoroutineRunner;

        public Action Finished { get; set; }

        public HideDialogueProcess(TutorialDialogue tutorialDialogue, MonoBehaviour waitToCloseCoroutineRunner = null)
        {
            this.tutorialDialogue = tutorialDialogue;
            this.waitToCloseCoroutineRunner = waitToCloseCoroutineRunner;
        }

        public void Play()
        {
            tutorialDialogue.CloseMessage();

            if(waitToCloseCoroutineRunner != null)
            {
                // The delayed call is started on the supplied MonoBehaviour, so the wait is tied
                // to that object rather than to this process.
                waitToCloseCoroutineRunner.PerformActionAfterRealtimeDelay(RaiseFinished, 0.25f);
            }
            else
            {
                RaiseFinished();
            }
        }

        private void RaiseFinished()
        {
            if (Finished != null)
            {
                Finished();
            }
        }

        /// <summary>
        /// Closes the message but does not raise Finished, and does not cancel a delayed
        /// RaiseFinished already started by Play.
        /// </summary>
        public void ForceFinish()
        {
            tutorialDialogue.CloseMessage();
        }
    }
}
