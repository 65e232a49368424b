// Stand-in for UnityEngine.Timeline: a timeline of tracks, each a list of clips (start, duration,
// the clip's playable asset) with a mixer made by the track. Its playable's inputs are the tracks'
// mixers, whose inputs are the clips' playables, in track and clip order.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public class TimelineAsset : PlayableAsset
    {
        private readonly List<TrackAsset> tracks = new List<TrackAsset>();

        public double duration => tracks.SelectMany(t => t.GetClips()).Select(c => c.end).DefaultIfEmpty(0).Max();

        public T CreateTrack<T>(string name) where T : TrackAsset
        {
            T track = ScriptableObject.CreateInstance<T>();
            track.name = name;
            tracks.Add(track);
            return track;
        }

        public IEnumerable<TrackAsset> GetOutputTracks() => tracks;

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var root = new PlayableNode(null, tracks.Count);
            for (int t = 0; t < tracks.Count; t++)
            {
                List<TimelineClip> clips = tracks[t].GetClips().ToList();
                Playable mixer = tracks[t].CreateTrackMixer(graph, owner, clips.Count);
                for (int i = 0; i < clips.Count; i++)
                {
                    mixer.node.inputs[i] = clips[i].asset.CreatePlayable(graph, owner).node;
                }
                root.inputs[t] = mixer.node;
            }
            return new Playable(root);
        }
    }

    public abstract class TrackAsset : ScriptableObject
    {
        private readonly List<TimelineClip> clips = new List<TimelineClip>();

        public abstract Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount);

        /// <summary>A clip of the track's clip type (its TrackClipType).</summary>
        public TimelineClip CreateDefaultClip()
        {
            Type clipType = ((TrackClipTypeAttribute)Attribute.GetCustomAttribute(GetType(), typeof(TrackClipTypeAttribute))).clipClass;
            var clip = new TimelineClip { asset = (PlayableAsset)ScriptableObject.CreateInstance(clipType) };
            clips.Add(clip);
            return clip;
        }

        public IEnumerable<TimelineClip> GetClips() => clips;
    }

    public class TimelineClip
    {
        public double start;
        public double duration;
        public PlayableAsset asset;

        public double end => start + duration;
    }

    [Flags]
    public enum ClipCaps
    {
        None = 0
    }

    public interface ITimelineClipAsset
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackClipTypeAttribute : Attribute
    {
        public readonly Type clipClass;

        public TrackClipTypeAttribute(Type clipClass)
        {
            this.clipClass = clipClass;
        }
    }

    /// <summary>The kind of object a track binds; its clips get that object as their player data.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TrackBindingTypeAttribute : Attribute
    {
        public readonly Type type;

        public TrackBindingTypeAttribute(Type type)
        {
            this.type = type;
        }
    }
}
