// Stand-in for UnityEngine.Playables: behaviours, playables and their graph. A ScriptPlayable holds
// a copy of its template (serialized fields only, as the engine copies it) and calls
// OnPlayableCreate; a playable keeps its inputs and their weights, which the director sets. No
// scene here sets an exposed reference, so each resolves to none.
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public class PlayableBehaviour
    {
        public virtual void OnPlayableCreate(Playable playable)
        {
        }

        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
        }
    }

    public struct FrameData
    {
    }

    internal sealed class PlayableNode
    {
        internal readonly PlayableBehaviour behaviour;
        internal readonly PlayableNode[] inputs;
        internal readonly float[] weights;

        internal PlayableNode(PlayableBehaviour behaviour, int inputCount)
        {
            this.behaviour = behaviour;
            inputs = new PlayableNode[inputCount];
            weights = new float[inputCount];
        }
    }

    public struct Playable
    {
        internal readonly PlayableNode node;

        internal Playable(PlayableNode node)
        {
            this.node = node;
        }

        public int GetInputCount() => node.inputs.Length;

        public float GetInputWeight(int inputIndex) => node.weights[inputIndex];

        public Playable GetInput(int inputIndex) => new Playable(node.inputs[inputIndex]);
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        private readonly PlayableNode node;

        private ScriptPlayable(PlayableNode node)
        {
            this.node = node;
        }

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0) => Create(graph, null, inputCount);

        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            var behaviour = new T();
            if (template != null)
            {
                Object.CopySerializedFields(template, behaviour, new Dictionary<Object, Object>());
            }
            var playable = new ScriptPlayable<T>(new PlayableNode(behaviour, inputCount));
            behaviour.OnPlayableCreate(playable);
            return playable;
        }

        public T GetBehaviour() => (T)node.behaviour;

        public static implicit operator Playable(ScriptPlayable<T> playable) => new Playable(playable.node);

        public static explicit operator ScriptPlayable<T>(Playable playable) => new ScriptPlayable<T>(playable.node);
    }

    public struct PlayableGraph
    {
        private readonly IExposedPropertyTable resolver;

        internal PlayableGraph(IExposedPropertyTable resolver)
        {
            this.resolver = resolver;
        }

        public IExposedPropertyTable GetResolver() => resolver;
    }

    /// <summary>An asset that makes the playable of a clip (or of a whole timeline).</summary>
    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }
}

namespace UnityEngine
{
    public interface IExposedPropertyTable
    {
    }

    /// <summary>A reference from an asset into a scene; no scene here sets one, so it resolves to none.</summary>
    public struct ExposedReference<T> where T : Object
    {
        public T Resolve(IExposedPropertyTable resolver) => null;
    }
}
