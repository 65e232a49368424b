// Stand-in for the engine's player loop (no part of Unity's API): the driver that the host and the
// tests use to reset the engine, register scene builders, load scenes and run frames. Messages
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy) are called by
// reflection in the engine's order, and coroutines resume once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly this long; in Unity deltaTime follows the real frame rate.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        private static List<MonoBehaviour> deferred;

        /// <summary>Set by Application.Quit; the host stops when it is set.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>When set (the tests), an exception in a message or coroutine is thrown on to the caller of Frame.</summary>
        public static bool RethrowExceptions { get; set; }

        /// <summary>A fresh engine: no objects, no coroutines, time at zero, no pressed keys; prefs emptied unless kept.</summary>
        public static void Reset(bool keepPrefs = false)
        {
            foreach (GameObject go in objects.ToArray())
            {
                MarkDestroyed(go);
            }
            objects.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            deferred = null;
            QuitRequested = false;
            Time.ResetClock();
            Input.pressedKeys.Clear();
            SceneManager.Reset();
            if (!keepPrefs)
            {
                PlayerPrefs.Clear();
            }
        }

        internal static GameObject FindPrefab(string prefabName) => objects.FirstOrDefault(go => go.isPrefab && go.name == prefabName);

        public static void RegisterScene(string sceneName, Action builder) => sceneBuilders[sceneName] = builder;

        internal static bool HasScene(string sceneName) => sceneBuilders.ContainsKey(sceneName);

        /// <summary>Makes an object that is kept out of the scene, as a prefab asset is: no message reaches it until Instantiate copies it in.</summary>
        public static GameObject Prefab(string prefabName)
        {
            var go = new GameObject(prefabName);
            go.isPrefab = true;
            return go;
        }

        /// <summary>Loads a scene at once: the old scene's objects (but those kept by DontDestroyOnLoad, and prefabs) go, the builder makes the new ones, then they wake.</summary>
        public static void LoadScene(string sceneName)
        {
            // Unity's SceneManager.LoadScene completes only in the next frame; here the old
            // objects go and the new ones wake before this call returns.
            if (!sceneBuilders.TryGetValue(sceneName, out Action builder))
            {
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has no builder");
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.dontDestroyOnLoad && !go.isPrefab && !go.destroyed)
                {
                    DestroyNow(go);
                }
            }
            SceneManager.SetActive(sceneName);
            deferred = new List<MonoBehaviour>();
            try
            {
                builder();
            }
            finally
            {
                List<MonoBehaviour> toWake = deferred;
                deferred = null;
                foreach (MonoBehaviour mb in toWake)
                {
                    Wake(mb);
                }
            }
            SceneManager.RaiseSceneLoaded();
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds / FrameTime - 0.001f);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Time.Advance();
            SceneManager.UpdateOperations();
            CallStarts();
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                // FixedUpdate runs once each frame here; Unity runs it on its own fixed step (0.02
                // s by default), which may be zero or several times in one frame.
                CallIfRunning(mb, "FixedUpdate");
            }
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                CallIfRunning(mb, "Update");
            }
            ResumeCoroutines();
            foreach (GameObject go in SceneObjects())
            {
                foreach (Animator animator in go.GetComponents<Animator>().Where(a => a.isActiveAndEnabled))
                {
                    animator.Advance();
                }
            }
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                CallIfRunning(mb, "LateUpdate");
            }
            ProcessDestroys();
        }

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(go => go.InScene).ToArray();

        private static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.InScene)
                {
                    list.AddRange(go.components.OfType<MonoBehaviour>());
                }
            }
            return list;
        }

        private static bool Running(MonoBehaviour mb) => !mb.destroyed && mb.started && mb.enabled && mb.gameObject.activeInHierarchy;

        private static void CallIfRunning(MonoBehaviour mb, string message)
        {
            if (Running(mb))
            {
                CallMagic(mb, message);
            }
        }

        private static void CallStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                List<MonoBehaviour> toStart = LiveBehaviours().Where(mb => !mb.started && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed).ToList();
                if (toStart.Count == 0)
                {
                    return;
                }
                foreach (MonoBehaviour mb in toStart)
                {
                    if (!mb.started && !mb.destroyed)
                    {
                        mb.started = true;
                        CallMagic(mb, "Start");
                    }
                }
            }
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (deferred != null)
                {
                    deferred.Add(mb);
                }
                else
                {
                    Wake(mb);
                }
            }
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.InScene || !mb.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                CallMagic(mb, "Awake");
            }
            if (mb.enabled && !mb.enabledCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enabledCalled = true;
                CallMagic(mb, "OnEnable");
            }
        }

        /// <summary>Wakes and enables the behaviours of a hierarchy that has just become active.</summary>
        internal static void Activate(GameObject go)
        {
            if (!go.InScene)
            {
                return;
            }
            List<MonoBehaviour> list = go.GetComponentsInChildren<MonoBehaviour>(true).ToList();
            if (deferred != null)
            {
                deferred.AddRange(list);
                return;
            }
            foreach (MonoBehaviour mb in list)
            {
                Wake(mb);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (mb.enabledCalled)
                {
                    mb.enabledCalled = false;
                    CallMagic(mb, "OnDisable");
                }
                StopCoroutines(mb, c => true);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.awoken || !mb.gameObject.activeInHierarchy)
            {
                return;
            }
            if (mb.enabled && !mb.enabledCalled)
            {
                mb.enabledCalled = true;
                CallMagic(mb, "OnEnable");
            }
            else if (!mb.enabled && mb.enabledCalled)
            {
                mb.enabledCalled = false;
                CallMagic(mb, "OnDisable");
            }
        }

        internal static void QueueDestroy(Object obj, float delay) => pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));

        private static void ProcessDestroys()
        {
            foreach (KeyValuePair<Object, float> pending in pendingDestroys.ToArray())
            {
                if (pending.Value <= Time.time + 1E-05f)
                {
                    pendingDestroys.Remove(pending);
                    DestroyNow(pending.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                MonoBehaviour[] behaviours = go.GetComponentsInChildren<MonoBehaviour>(true);
                foreach (MonoBehaviour mb in behaviours)
                {
                    if (mb.enabledCalled)
                    {
                        mb.enabledCalled = false;
                        CallMagic(mb, "OnDisable");
                    }
                }
                foreach (MonoBehaviour mb in behaviours)
                {
                    if (mb.awoken)
                    {
                        CallMagic(mb, "OnDestroy");
                    }
                }
                go.transform.SetParent(null, true);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is silently ignored here; Unity logs an error telling the
                // caller to destroy the GameObject instead.
                if (c is Transform)
                {
                    return;
                }
                if (c is MonoBehaviour mb)
                {
                    if (mb.enabledCalled)
                    {
                        mb.enabledCalled = false;
                        CallMagic(mb, "OnDisable");
                    }
                    if (mb.awoken)
                    {
                        CallMagic(mb, "OnDestroy");
                    }
                    StopCoroutines(mb, co => true);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform)
            {
                MarkDestroyed(child.gameObject);
            }
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb, co => true);
                }
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>Finds an instance method by name anywhere in the type's hierarchy, preferring one with no parameters.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract).ToArray();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == 0) ?? candidates.FirstOrDefault();
            }
            methodCache[(type, name)] = found;
            return found;
        }

        internal static void CallMagic(object target, string message)
        {
            MethodInfo m = FindMethod(target.GetType(), message);
            if (m == null || m.GetParameters().Length != 0)
            {
                return;
            }
            object result = Invoke(m, target, null);
            // Any message whose method returns an IEnumerator starts as a coroutine here; Unity
            // allows this for Start but reports an error when Awake or Update is written as a
            // coroutine.
            if (result is IEnumerator routine && target is MonoBehaviour mb)
            {
                mb.StartCoroutine(routine);
            }
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        private static void Report(Exception e)
        {
            if (RethrowExceptions)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
            }
            Debug.LogException(e);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToArray())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        private static void ResumeCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                    coroutines.Remove(c);
                    continue;
                }
                if (Ready(c))
                {
                    Step(c);
                }
            }
        }

        private static bool Ready(Coroutine c)
        {
            if (Time.frameCount < c.minFrame)
            {
                return false;
            }
            switch (c.waitingOn)
            {
                case float until:
                    return Time.time >= until - 1E-05f;
                case CustomYieldInstruction custom:
                    return !custom.keepWaiting;
                default:
                    return true;
            }
        }

        private static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0)
                {
                    c.done = true;
                    coroutines.Remove(c);
                    return;
                }
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    c.done = true;
                    coroutines.Remove(c);
                    Report(e);
                    return;
                }
                if (c.done)
                {
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    continue;
                }
                object current = top.Current;
                c.minFrame = Time.frameCount + 1;
                switch (current)
                {
                    case WaitForSeconds wait:
                        c.waitingOn = Time.time + wait.seconds;
                        return;
                    case CustomYieldInstruction custom:
                        c.waitingOn = custom;
                        return;
                    case IEnumerator nested:
                        c.stack.Push(nested);
                        continue;
                    // WaitForEndOfFrame, a Coroutine and any other value land here and resume
                    // after the next frame's Update; Unity resumes WaitForEndOfFrame at the end of
                    // the current frame, and waits until a yielded Coroutine has finished.
                    default:
                        c.waitingOn = null;
                        return;
                }
            }
        }
    }
}
