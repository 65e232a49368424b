// Stand-in for UnityEngine.SceneManagement: scenes are built by the builders registered with
// Engine; an AsyncOperation loads over a few frames and holds at 0.9 while allowSceneActivation
// is false.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Single exists in this stub; Unity also has Additive.
    /// </summary>
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene active;
        private static readonly List<AsyncOperation> operations = new List<AsyncOperation>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Engine.HasScene(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded");
                return null;
            }
            var op = new AsyncOperation(sceneName);
            operations.Add(op);
            return op;
        }

        internal static void SetActive(string sceneName) => active = new Scene { name = sceneName };

        internal static void RaiseSceneLoaded() => sceneLoaded?.Invoke(active, LoadSceneMode.Single);

        internal static void Reset()
        {
            active = default;
            operations.Clear();
            sceneLoaded = null;
        }

        /// <summary>Each frame an operation loads a further 0.3 up to 0.9, then activates its scene when allowed.</summary>
        internal static void UpdateOperations()
        {
            // Each operation here moves forward on its own, so a later load can finish while an
            // earlier one is held at 0.9; in Unity, later loads wait behind a held one.
            foreach (AsyncOperation op in operations.ToArray())
            {
                if (op.progress < 0.9f)
                {
                    op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
                }
                else if (op.allowSceneActivation)
                {
                    operations.Remove(op);
                    Engine.LoadScene(op.sceneName);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal readonly string sceneName;

        internal AsyncOperation(string sceneName)
        {
            this.sceneName = sceneName;
        }

        public bool allowSceneActivation { get; set; } = true;

        public float progress { get; internal set; }

        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
