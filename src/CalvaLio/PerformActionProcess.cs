/*
 * Runs a supplied action once when played, then raises Finished at once. The handler is cleared
 * after use, and ForceFinish clears it without running it.
 */
using System;
using UnityEngine;

namespace CalvaLio
{
    public class PerformActionProcess : IProcess
    {
        private Action handler;

        public Action Finished { get; set; }
        public PerformActionProcess(Action action)
        {
            handler = action;
        }

        public void Play()
        {
            handler();
            handler = null;

            if (Finished != null)
            {
                Finished();
            }
        }

        public void ForceFinish()
        {
            handler = null;
        }
    }
}
