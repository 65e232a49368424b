/*
 * Timeline track that holds AutomaticMovementClip items and binds to an AnimalMovement, which each
 * clip behaviour receives as playerData. It mixes its inputCount clips with an empty
 * AutomaticMovementMixerBehaviour.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace CalvaLio
{
    [TrackColor(0.9862069f, 1f, 0f)]
    [TrackClipType(typeof(AutomaticMovementClip))]
    [TrackBindingType(typeof(AnimalMovement))]
    public class AutomaticMovementTrack : TrackAsset
    {
        // Factory method that generates a playable based on this asset.
        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            return ScriptPlayable<AutomaticMovementMixerBehaviour>.Create(graph, inputCount);
        }
    }
}
