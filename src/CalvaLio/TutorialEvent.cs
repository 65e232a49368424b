using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// A tutorial played frame by frame, each frame a sequence of processes run one after the
    /// other. Whether it completed is kept in the prefs under its name; whether a tutorial was
    /// started (dirty) is the flag the event controller writes when it starts one.
    /// </summary>
    public class TutorialEvent : MonoBehaviour
    {
        public delegate void OnFrameStarted(string eventName, int frameIndex);
        public event OnFrameStarted FrameStarted;

        public event EventHandler EventCompleted;

        public string eventName;
        public string activeFrameName;
        public bool forceCompleted;

        private readonly List<string> frameNames = new List<string>();
        private readonly List<IProcess[]> frames = new List<IProcess[]>();
        private int frameIndex = -1;
        private int stepIndex;

        public bool IsComplete => ObscuredPrefs.GetBool(eventName + "Complete");

        public bool IsDirty => ObscuredPrefs.GetBool("TutorialIsDirty");

        public void AddFrame(string frameName, params IProcess[] steps)
        {
            frameNames.Add(frameName);
            frames.Add(steps);
        }

        public void Play()
        {
            PlayFrame(0);
        }

        /// <summary>
        /// Force-finishes every step, played or not, so each ends what it started; then completes.
        /// </summary>
        public void ForceComplete()
        {
            foreach (IProcess[] steps in frames)
            {
                foreach (IProcess step in steps)
                {
                    step.ForceFinish();
                }
            }
            forceCompleted = true;
            Complete();
        }

        private void PlayFrame(int index)
        {
            frameIndex = index;
            if (index >= frames.Count)
            {
                Complete();
                return;
            }
            activeFrameName = frameNames[index];
            if (FrameStarted != null)
            {
                FrameStarted(eventName, index);
            }
            PlayStep(0);
        }

        /// <summary>
        /// Only the running step's Finished moves on: a late or repeated one from another step is
        /// ignored.
        /// </summary>
        private void PlayStep(int index)
        {
            IProcess[] steps = frames[frameIndex];
            if (index >= steps.Length)
            {
                PlayFrame(frameIndex + 1);
                return;
            }
            stepIndex = index;
            int frame = frameIndex;
            steps[index].Finished = () =>
            {
                if (frame == frameIndex && index == stepIndex)
                {
                    PlayStep(index + 1);
                }
            };
            steps[index].Play();
        }

        private void Complete()
        {
            frameIndex = frames.Count;
            ObscuredPrefs.SetBool(eventName + "Complete", true);
            if (EventCompleted != null)
            {
                EventCompleted(this, EventArgs.Empty);
            }
        }
    }
}
