// Stand-in for the engine's Animator (no clips are played): it keeps its parameters, and its
// state machine behaviours hear OnStateEnter when the animator enters a state. A trigger given a
// state (as the controller asset would) holds that state for its length, then enters the next one.
// AudioClip is the type only (no sound is played).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        [SerializeField] private List<StateMachineBehaviour> behavioursField = new List<StateMachineBehaviour>();
        [SerializeField] private List<TriggeredState> triggeredStates = new List<TriggeredState>();
        private bool ownBehaviours;
        private TriggeredState playing;
        private float playingEndsAt;

        /// <summary>A copy made by Instantiate gets its own behaviours, as each animator does in the engine.</summary>
        internal List<StateMachineBehaviour> behaviours
        {
            get
            {
                if (!ownBehaviours)
                {
                    behavioursField = behavioursField.Select(b => Instantiate(b)).ToList();
                    ownBehaviours = true;
                }
                return behavioursField;
            }
        }

        public void SetBool(string name, bool value) => parameters[name] = value;

        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;

        public void SetFloat(string name, float value) => parameters[name] = value;

        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0f;

        public void SetInteger(string name, int value) => parameters[name] = value;

        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            TriggeredState state = triggeredStates.Find(t => t.trigger == name);
            if (state != null)
            {
                parameters.Remove(name);
                playing = state;
                playingEndsAt = Time.time + state.length;
            }
        }

        public T GetBehaviour<T>() where T : StateMachineBehaviour => behaviours.OfType<T>().FirstOrDefault();

        /// <summary>Stand-in only (what the animator controller asset holds): adds a state machine behaviour.</summary>
        public T AddBehaviour<T>() where T : StateMachineBehaviour
        {
            T behaviour = ScriptableObject.CreateInstance<T>();
            behaviours.Add(behaviour);
            return behaviour;
        }

        /// <summary>Stand-in only: the animator enters a state, and its behaviours hear it.</summary>
        public void EnterState(string stateName)
        {
            foreach (StateMachineBehaviour b in behaviours.ToArray())
            {
                b.OnStateEnter(this, new AnimatorStateInfo(), 0);
            }
        }

        /// <summary>Stand-in only (what the controller asset holds): the trigger plays a state of the given length, then the animator enters nextState.</summary>
        public void AddTriggeredState(string trigger, float length, string nextState)
        {
            triggeredStates.Add(new TriggeredState { trigger = trigger, length = length, nextState = nextState });
        }

        /// <summary>Called by the engine each frame: a state played to its end moves on.</summary>
        internal void Advance()
        {
            if (playing != null && Time.time >= playingEndsAt - 1E-05f)
            {
                string next = playing.nextState;
                playing = null;
                EnterState(next);
            }
        }

        [Serializable]
        private class TriggeredState
        {
            public string trigger;
            public float length;
            public string nextState;
        }
    }

    public class AudioClip : Object
    {
    }
}
