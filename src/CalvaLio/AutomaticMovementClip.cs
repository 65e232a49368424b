/*
 * Timeline clip asset whose CreatePlayable clones the inspector-edited template into a new
 * AutomaticMovementBehaviour. It then gives the clone the Animator that TestReference resolves to
 * through the graph's resolver. ClipCaps.None turns off blending and the other clip features.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace CalvaLio
{
    [Serializable]
    public class AutomaticMovementClip : PlayableAsset, ITimelineClipAsset
    {
        public ExposedReference<Animator> TestReference;

        public AutomaticMovementBehaviour template = new AutomaticMovementBehaviour();

        public ClipCaps clipCaps
        {
            get { return ClipCaps.None; }
        }

        // Factory method that generates a playable based on this asset
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var playable = ScriptPlayable<AutomaticMovementBehaviour>.Create(graph, template);
            AutomaticMovementBehaviour clone = playable.GetBehaviour();
            clone.TestReference = TestReference.Resolve(graph.GetResolver());
            return playable;
        }
    }
}
