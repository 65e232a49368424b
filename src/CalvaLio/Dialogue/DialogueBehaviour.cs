/*
 * Per-clip dialogue settings that DialogueMixerBehaviour reads when the clip starts and ends; its
 * own create and frame callbacks do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

namespace CalvaLio.Dialogue
{
    [Serializable]
    public class DialogueBehaviour : PlayableBehaviour
    {
        private CutsceneController controller;
        public bool AutoSkipAtEnd = false;
        /// <summary>
        /// Passed unchanged to ShowDialogue when the clip starts, null included.
        /// </summary>
        public float[] AutoSkipTimes = null;
        public bool Unskippable = false;

        public override void OnPlayableCreate(Playable playable)
        {
        }

        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
        }
    }
}
