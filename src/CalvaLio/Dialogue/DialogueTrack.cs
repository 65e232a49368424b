/*
 * Timeline track that holds DialogueClip items and binds to a CutsceneController, which the mixer
 * receives as playerData. It creates a DialogueMixerBehaviour with one input per clip.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace CalvaLio.Dialogue
{
    [TrackColor(0.9862069f, 1f, 0f)]
    [TrackClipType(typeof(DialogueClip))]
    [TrackBindingType(typeof(CutsceneController))]
    public class DialogueTrack : TrackAsset
    {
        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            return ScriptPlayable<DialogueMixerBehaviour>.Create(graph, inputCount);
        }
    }
}
