// Stand-in for the engine's Animator (no clips are played): it keeps its parameters, and its
// state machine behaviours hear OnStateEnter when the animator enters a state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int fullPathHash;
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
        internal readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

        public void SetBool(string name, bool value) => parameters[name] = value;

        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;

        public void SetFloat(string name, float value) => parameters[name] = value;

        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0f;

        public void SetInteger(string name, int value) => parameters[name] = value;

        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;

        public void SetTrigger(string name) => parameters[name] = true;

        public void ResetTrigger(string name) => parameters.Remove(name);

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
                b.OnStateEnter(this, new AnimatorStateInfo { fullPathHash = stateName.GetHashCode() }, 0);
            }
        }
    }

    public class AudioClip : Object
    {
    }
}
