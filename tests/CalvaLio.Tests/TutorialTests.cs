/*
 * Exercises the main-scene tutorial: how startup prefs decide whether it stays off, is
 * force-completed or is reset, how its frames play with time-scale slowdowns, dialogue and the
 * pointing arrow, and how a skip ends it. The last two tests check the pointing arrow's motion and
 * the ability-wait process on their own. Start loads Init first, then lets the test write prefs
 * before MainScene loads and change scene objects before the first frame runs. Main is looked up
 * again on each access, so after every Engine.Reset it resolves against the newly loaded
 * MainScene.
 */
using System;
using System.Collections.Generic;
using CalvaLio.Data;
using CalvaLio.Host;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

namespace CalvaLio.Tests
{
    public class TutorialTests : EngineTest
    {
        private static TutorialEvent Main => UnityEngine.Object.FindObjectOfType<TutorialEventHolder>().GetTutorialEvent("tutorialmainscene");

        /// <summary>Sets the prefs, loads the main scene (after Init, for the TransDDOL that a prefs reset reloads with), runs its first frame.</summary>
        private static void Start(Action setup, Action beforeStart = null)
        {
            Engine.LoadScene("Init");
            setup();
            Engine.LoadScene("MainScene");
            beforeStart?.Invoke();
            Engine.Frame();
        }

        /// <summary>
        /// Tutorial mode together with a set name is the baseline that lets the tutorial run; each
        /// case below adds one pref on top of it.
        /// </summary>
        private static void TutorialPrefs()
        {
            PlayerPrefs.SetString("Mode", "Tutorial");
            PlayerPrefsX.SetBool("PlayerNameSet", true);
        }

        [Fact]
        public void OnStartTheTutorialGoesOutsideTutorialModeAndIsForceCompletedWhenAlreadyDone()
        {
            // With no prefs at all, Mode is absent, so the tutorial neither shows nor completes.
            Start(() => { });
            Assert.False(Shown("Tutorial") || Shown("SkipTutorial") || Main.IsComplete);

            // Any one of three completion flags is enough to force-complete the tutorial:
            // TutorialIsComplete is then stored, Mode becomes Game and no tutorial UI shows.
            Action[] forced = { () => { TutorialPrefs(); ObscuredPrefs.SetBool("TutorialIsComplete", true); }, () => { TutorialPrefs(); PlayerPrefsX.SetBool("TutorialPartiallyComplete", true); }, () => { TutorialPrefs(); ObscuredPrefs.SetBool("tutorialmainsceneComplete", true); } };
            foreach (Action setup in forced)
            {
                Engine.Reset();
                Start(setup);
                Assert.True(Main.forceCompleted && Main.IsComplete && ObscuredPrefs.GetBool("TutorialIsComplete"));
                Assert.Equal("Game", PlayerPrefs.GetString("Mode"));
                Assert.False(Shown("Tutorial") || Shown("SkipTutorial"));
            }
        }

        [Fact]
        public void OnStartACompleteDirtyOrNamelessTutorialClearsThePrefs()
        {
            var other = new List<TutorialEvent>();
            // The first case stores the same per-event flag as a forced case above, but here a
            // second, unfinished event is present, so the prefs are cleared instead; the other two
            // cases are a dirty flag from an interrupted run and a missing name.
            Action[] cleared = { () => { TutorialPrefs(); ObscuredPrefs.SetBool("tutorialmainsceneComplete", true); }, () => { TutorialPrefs(); ObscuredPrefs.SetBool("TutorialIsDirty", true); }, () => { TutorialPrefs(); PlayerPrefs.DeleteKey("PlayerNameSet"); } };
            foreach (Action setup in cleared)
            {
                Engine.Reset();
                // A second, unfinished event keeps the holder's tutorials from counting as complete.
                Start(setup, () => UnityEngine.Object.FindObjectOfType<TutorialEventHolder>().Set("tutorialEvents", new List<TutorialEvent> { Main, Scenes.Create<TutorialEvent>("Other") }));
                // Clearing removes Mode and TutorialIsComplete, turns tutorialEnabled on and shows
                // the Tutorial panel again.
                Assert.False(PlayerPrefs.HasKey("Mode") || PlayerPrefs.HasKey("TutorialIsComplete"));
                Assert.True(PlayerPrefsX.GetBool("tutorialEnabled") && Shown("Tutorial"));
            }
        }

        [Fact]
        public void TheMainSceneTutorialPlaysItsFramesInOrderAndCompletes()
        {
            var frames = new List<string>();
            Start(TutorialPrefs, () => Main.FrameStarted += (name, index) => frames.Add(name + index));
            // Once the run has started, the dirty flag is set both in ObscuredPrefs and on the
            // event, which is the flag the clearing test above relies on.
            Assert.True(ObscuredPrefs.GetBool("TutorialIsDirty") && Main.IsDirty && Shown("SkipTutorial"));
            // Time scale eases down: it is partway after 0.5 s and reaches 0 by 1.1 s.
            Engine.Run(0.5f);
            Assert.InRange(Time.timeScale, 0.1f, 0.9f);
            Engine.Run(0.6f);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("Welcome to the pack, young wolf!", Text("Line"));
            Commands.Run("click DialogueNext");
            Commands.Run("click DialogueNext");
            Assert.True(Shown("ArrowSprite"));
            Engine.Run(1.1f);
            // The arrow's y is compared to one decimal place, after it has had 1.1 s to settle.
            Assert.Equal(-0.2f, GameObject.Find("Pointing Arrow").transform.position.y, 1);
            Commands.Run("click DialogueNext");
            Engine.Run(1f);
            Assert.InRange(Time.timeScale, 0.1f, 0.9f);
            Engine.Run(0.6f);
            // The skip button is disabled while this frame plays.
            Assert.False(GameObject.Find("SkipTutorial").GetComponent<UIButton>().isEnabled);
            Assert.Equal("This is where your wolf stands.", Text("TutorialBody"));
            Assert.Equal(-0.8f, GameObject.Find("Tutorial Dialogue").transform.position.y);
            Commands.Run("click DialogueNext");
            Engine.Run(1.5f);
            // FrameStarted reports the event name followed by the frame index, so four frames give
            // indices 0 to 3 in order.
            Assert.Equal(new[] { "tutorialmainscene0", "tutorialmainscene1", "tutorialmainscene2", "tutorialmainscene3" }, frames);
            RunUntil(() => Shown("Ability1"));
            Assert.False(Main.IsComplete);
            // Clicking the ability ends the run normally: the event is complete but not forced,
            // time scale returns to 1, Mode becomes Game and all tutorial UI hides.
            Commands.Run("click Ability1");

            Assert.True(Main.IsComplete && !Main.forceCompleted);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal("Game", PlayerPrefs.GetString("Mode"));
            Assert.False(Shown("SkipTutorial") || Shown("ArrowSprite") || Shown("TutorialBody") || Shown("Line"));
        }

        [Fact]
        public void SkippingEndsTheRunningStepAndCompletesTheTutorial()
        {
            Start(TutorialPrefs);
            bool skipped = false;
            // Its setter is internal to the game, as a subscriber in the game would set it.
            typeof(MainSceneEventController).GetProperty("TutorialSkipped").SetValue(UnityEngine.Object.FindObjectOfType<MainSceneEventController>(), (Action)(() => skipped = true));
            Engine.Run(0.5f);
            // The skip comes 0.5 s in, during the time-scale slowdown; within one second the
            // callback has fired, the event is force-completed and time scale is back to 1.
            Commands.Run("click SkipTutorial");
            Engine.Run(1f);
            Assert.True(skipped && Main.forceCompleted && Main.IsComplete);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal("Game", PlayerPrefs.GetString("Mode"));
            Assert.False(Shown("SkipTutorial"));
        }

        [Fact]
        public void TheArrowReachesItsTargetOverItsLerpTimeThenHovers()
        {
            Start(() => { });
            PointingArrow arrow = UnityEngine.Object.FindObjectOfType<PointingArrow>();
            Transform target = Scenes.Create("Target", GameObject.Find("UI Root").transform).transform;
            target.position = new Vector3(1f, 1f, 0f);
            float? reachedAt = null;
            arrow.TargetReached += () => reachedAt = arrow.transform.position.y;
            // Target at y 1: after 0.5 s the arrow is still partway (y 0.1 to 0.3), by 1.05 s it
            // reports TargetReached at y 0.8, and 0.2 s later it hovers between 0.75 and 0.77.
            arrow.PointTo(target, Vector3.up, 0.2f, 0f);
            Engine.Run(0.5f);
            Assert.Null(reachedAt);
            Assert.InRange(arrow.transform.position.y, 0.1f, 0.3f);
            Engine.Run(0.55f);
            Assert.Equal(0.8f, reachedAt.Value, 3);
            Assert.True(Shown("ArrowSprite"));
            Engine.Run(0.2f);
            Assert.InRange(arrow.transform.position.y, 0.75f, 0.77f);

            // A move cut off by a hide leaves the next move its full time; a point is reached as it is.
            arrow.PointTo(new Vector3(-1f, -1f, 0f), Vector3.up);
            Engine.Run(0.3f);
            arrow.Deactivate();
            reachedAt = null;
            arrow.PointTo(new Vector3(-1f, -1f, 0f), Vector3.up);
            Engine.Run(0.5f);
            // After the hide, the same move is still unfinished at 0.5 s and sits exactly on the
            // point by 1.05 s, the same timing as a fresh move.
            Assert.Null(reachedAt);
            Engine.Run(0.55f);
            Assert.Equal(new Vector3(-1f, -1f, 0f), arrow.transform.position);

            // The drag repeats while time is paused.
            Time.timeScale = 0f;
            arrow.PerformDragAnimation(Vector3.zero, Vector3.right, Vector3.up);
            // After 1.7 s with time scale at 0, x lies between 0.1 and 0.3, so the drag keeps
            // moving even though scaled time is stopped.
            Engine.Run(1.7f);
            Assert.InRange(arrow.transform.localPosition.x, 0.1f, 0.3f);
        }

        [Fact]
        public void AbilityWaitFinishesOnTheFirstSelectionOnlyAndForceFinishStopsItWithoutFinished()
        {
            int finished = 0;
            Action<Abilities> selected = null;
            // The process receives subscribe and unsubscribe delegates. The test backs them with a
            // local multicast delegate, so selected is null whenever the process is not
            // subscribed.
            var wait = new WaitForAbilitySelectionProcess(h => selected += h, h => selected -= h) { Finished = () => finished++ };
            wait.Play();
            wait.ForceFinish();
            // The null-conditional call is needed because ForceFinish may leave selected empty;
            // finished must stay 0 either way.
            selected?.Invoke(Abilities.ClawAttack);
            Assert.Equal(0, finished);
            wait.Play();
            // A plain call here asserts that Play subscribed again, since an empty selected would
            // throw; the second selection must not raise Finished a second time.
            selected(Abilities.ClawAttack);
            selected?.Invoke(Abilities.ClawAttack);
            Assert.Equal(1, finished);
        }
    }
}
