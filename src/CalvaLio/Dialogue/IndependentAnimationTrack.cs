/*
 * Timeline track that holds IndependentAnimationClip items and binds to an Animator, which each
 * clip behaviour receives as playerData. It mixes the clips with an empty
 * IndependentAnimationMixerBehaviour.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace CalvaLio.Dialogue
{
    [TrackColor(0.9862069f, 1f, 0f)]
    [TrackClipType(typeof(IndependentAnimationClip))]
    [TrackBindingType(typeof(Animator))]
    public class IndependentAnimationTrack : TrackAsset
    {
        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            return ScriptPlayable<IndependentAnimationMixerBehaviour>.Create(graph, inputCount);
        }
    }
}
