// Stand-in for the engine's small services: Time (frames of 1/60 s, timeScale honoured), Random
// (InitState for tests), Debug (lines to standard output), Input, Application, Screen, Camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        private static float timeScaleField = 1f;

        public static float time { get; private set; }
        /// <summary>
        /// Advances by a fixed frame step, not by wall-clock time as in Unity, so realtime waits
        /// and unscaled tweens end after a set number of frames however fast the frames run.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedTime => time;
        public static float deltaTime => Engine.FrameTime * timeScaleField;
        public static float unscaledDeltaTime => Engine.FrameTime;
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get => timeScaleField;
            set => timeScaleField = Mathf.Max(0f, value);
        }

        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
            realtimeSinceStartup += Engine.FrameTime;
        }

        internal static void ResetClock()
        {
            time = 0f;
            realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScaleField = 1f;
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>From min (inclusive) to max (exclusive); min when they are equal.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);

        /// <summary>
        /// NextDouble stays below 1, so this never returns max; Unity's float Range and value may
        /// return their upper end.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

        public static float value => (float)random.NextDouble();
    }

    public enum LogType
    {
        Error,
        Log,
        Exception
    }

    public static class Debug
    {
        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.RaiseLog(text, type);
        }

        public static void Log(object message) => Write(LogType.Log, message);

        public static void LogError(object message) => Write(LogType.Error, message);

        public static void LogException(Exception exception) => Write(LogType.Exception, exception);
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();

        /// <summary>
        /// A name that no KeyCode matches gives false here; Unity throws an ArgumentException for a
        /// key name it does not know.
        /// </summary>
        public static bool GetKey(string name) => Enum.TryParse(name, true, out KeyCode key) && pressedKeys.Contains(key);

        /// <summary>Stand-in only: holds a key down (or lets it go) for the frames that follow.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                pressedKeys.Add(key);
            }
            else
            {
                pressedKeys.Remove(key);
            }
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);

        /// <summary>
        /// The stack trace is always empty here; Unity passes the logged call's stack trace.
        /// </summary>
        internal static void RaiseLog(string text, LogType type) => logMessageReceived?.Invoke(text, "", type);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size here; Unity reports the current size of the game window.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    /// <summary>A perspective camera at its transform, looking along its forward axis.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float farClipPlane = 1000f;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        /// <summary>The distance, in pixels, at which one world unit across the view is one pixel across the screen.</summary>
        private float FocalLength => Screen.height / 2f / Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) * Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformDirection(position - transform.position);
            float f = FocalLength;
            float z = local.z == 0f ? 1E-05f : local.z;
            return new Vector3(Screen.width / 2f + local.x * f / z, Screen.height / 2f + local.y * f / z, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float f = FocalLength;
            var local = new Vector3((position.x - Screen.width / 2f) * position.z / f, (position.y - Screen.height / 2f) * position.z / f, position.z);
            return transform.position + transform.TransformDirection(local);
        }

        public float aspect => (float)Screen.width / Screen.height;
    }
}
