// Stand-in for UnityEngine.Playables.PlayableDirector: plays a timeline in game time. Each frame
// every track's clips get weight 1 while the playhead is inside them and 0 outside, then the
// track's mixer and its clips inside the playhead get ProcessFrame with the track's binding. At
// the timeline's end (or on Stop) it stops and raises stopped. (A MonoBehaviour here, so the
// engine stand-in updates it.)
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Timeline;

namespace UnityEngine.Playables
{
    public class PlayableDirector : MonoBehaviour, IExposedPropertyTable
    {
        private readonly Dictionary<Object, Object> bindings = new Dictionary<Object, Object>();
        private PlayableAsset playableAsset;
        private Playable root;
        private double time;
        private bool playing;

        public event Action<PlayableDirector> stopped;

        public void SetGenericBinding(Object key, Object value) => bindings[key] = value;

        private Object GetGenericBinding(Object key) => bindings.TryGetValue(key, out Object value) ? value : null;

        public void Play(PlayableAsset asset)
        {
            playableAsset = asset;
            root = asset.CreatePlayable(new PlayableGraph(this), gameObject);
            time = 0;
            playing = true;
        }

        public void Pause() => playing = false;

        public void Resume() => playing = root.node != null;

        public void Stop()
        {
            playing = false;
            root = default;
            if (stopped != null)
            {
                stopped(this);
            }
        }

        private void Update()
        {
            if (!playing)
            {
                return;
            }
            time += Time.deltaTime;
            var timeline = (TimelineAsset)playableAsset;
            List<TrackAsset> tracks = timeline.GetOutputTracks().ToList();
            for (int t = 0; t < tracks.Count; t++)
            {
                Evaluate(tracks[t].GetClips().ToArray(), new Playable(root.node.inputs[t]), GetGenericBinding(tracks[t]));
            }
            if (playing && time >= timeline.duration)
            {
                Stop();
            }
        }

        private void Evaluate(TimelineClip[] clips, Playable mixer, object binding)
        {
            for (int i = 0; i < clips.Length; i++)
            {
                mixer.node.weights[i] = clips[i].start <= time && time < clips[i].end ? 1f : 0f;
            }
            mixer.node.behaviour.ProcessFrame(mixer, new FrameData(), binding);
            for (int i = 0; i < clips.Length; i++)
            {
                if (mixer.node.weights[i] > 0f)
                {
                    mixer.node.inputs[i].behaviour.ProcessFrame(mixer.GetInput(i), new FrameData(), binding);
                }
            }
        }
    }
}
