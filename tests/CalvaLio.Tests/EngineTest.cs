using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalvaLio.Tests
{
    /// <summary>Each test starts from a fresh engine (no objects, empty prefs, time at zero) with the host's scenes registered.</summary>
    public abstract class EngineTest : IDisposable
    {
        /// <summary>The lines the test's run wrote to the log.</summary>
        protected readonly List<string> log = new List<string>();

        protected EngineTest()
        {
            Engine.Reset();
            PhotonNetwork.Reset();
            CharacterManager.Instance.ClearCachedCharacterData();
            I2.Loc.LocalizationManager.CurrentLanguage = "English";
            Engine.RethrowExceptions = true;
            UnityEngine.Random.InitState(7);
            CalvaLio.Host.Scenes.Register();
            Application.logMessageReceived += Logged;
        }

        public void Dispose()
        {
            Application.logMessageReceived -= Logged;
        }

        private void Logged(string text, string trace, LogType type)
        {
            log.Add(text);
        }

        protected static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Engine.Frame();
            }
        }

        protected static void LoadMainScene(int frames = 1)
        {
            Engine.LoadScene("MainScene");
            Frames(frames);
        }

        /// <summary>Runs frames until the condition holds, failing after limit seconds; returns the seconds taken.</summary>
        protected static float RunUntil(Func<bool> done, float limit = 10f)
        {
            int frames = 0;
            for (; !done(); frames++)
            {
                Assert.True(frames < limit * 60f, "condition not met in " + limit + " s");
                Engine.Frame();
            }
            return frames / 60f;
        }

        protected static string Text(string name) => GameObject.Find(name).GetComponent<UILabel>().text;

        protected static bool Shown(string name) => GameObject.Find(name) != null;
    }
}
