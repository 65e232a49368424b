/*
 * Timeline clip asset that clones its inspector-edited DialogueBehaviour template into each
 * playable it creates, so every clip instance carries its own skip settings. ClipCaps.None turns
 * off blending and the other clip features.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace CalvaLio.Dialogue
{
    [Serializable]
    public class DialogueClip : PlayableAsset, ITimelineClipAsset
    {
        public DialogueBehaviour template = new DialogueBehaviour();

        public ClipCaps clipCaps
        {
            get { return ClipCaps.None; }
        }

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var playable = ScriptPlayable<DialogueBehaviour>.Create(graph, template);
            return playable;
        }
    }
}
