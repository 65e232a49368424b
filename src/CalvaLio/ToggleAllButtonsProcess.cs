/*
 * A process step whose Play and ForceFinish do nothing; Play does not raise Finished.
 */
using System;
using UnityEngine;

namespace CalvaLio
{
    public class ToggleAllButtonsProcess : IProcess
    {
        public Action Finished { get; set; }

        public void ForceFinish()
        {
        }

        public void Play()
        {
        }
    }
}
