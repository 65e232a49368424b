/*
 * Timeline clip asset that clones its inspector-edited IndependentAnimationBehaviour template into
 * each playable, so each clip applies its own animator settings once. ClipCaps.None turns off
 * blending and the other clip features.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace CalvaLio.Dialogue
{
    [Serializable]
    public class IndependentAnimationClip : PlayableAsset, ITimelineClipAsset
    {
        public IndependentAnimationBehaviour template = new IndependentAnimationBehaviour();

        public ClipCaps clipCaps
        {
            get { return ClipCaps.None; }
        }

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var playable = ScriptPlayable<IndependentAnimationBehaviour>.Create(graph, template);
            return playable;
        }
    }
}
