using UnityEngine;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalvaLio.Tests
{
    /// <summary>Each test starts from a fresh engine (no objects, empty prefs, time at zero) with the host's scenes registered.</summary>
    public abstract class EngineTest
    {
        protected EngineTest()
        {
            Engine.Reset();
            PhotonNetwork.Reset();
            CharacterManager.Instance.ClearCachedCharacterData();
            I2.Loc.LocalizationManager.CurrentLanguage = "English";
            Engine.RethrowExceptions = true;
            Random.InitState(7);
            CalvaLio.Host.Scenes.Register();
        }

        protected static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Engine.Frame();
            }
        }
    }
}
