/*
 * Waits for an ability selection, using subscribe and unsubscribe delegates supplied by the
 * caller, and finishes on the first selection.
 */
using System;

namespace CalvaLio
{
    public class WaitForAbilitySelectionProcess : IProcess
    {
        public Action Finished { get; set; }

        public WaitForAbilitySelectionProcess(Action<Action<Abilities>> subscribe, Action<Action<Abilities>> unsubscribe)
        {
            Subscribe = subscribe;
            Unsubscribe = unsubscribe;
        }

        private Action<Action<Abilities>> Subscribe { get; set; }
        private Action<Action<Abilities>> Unsubscribe { get; set; }

        public void Play()
        {
            Subscribe(RaiseFinished);
        }

        /// <summary>
        /// Unsubscribes before raising Finished, so later selections do not raise it again. The
        /// Abilities value is ignored.
        /// </summary>
        public void RaiseFinished(Abilities abilities)
        {
            Unsubscribe(RaiseFinished);

            if (Finished != null)
            {
                Finished();
            }
        }

        public void ForceFinish()
        {
            // Unsubscribes without raising Finished.
            Unsubscribe(RaiseFinished);
        }
    }
}
