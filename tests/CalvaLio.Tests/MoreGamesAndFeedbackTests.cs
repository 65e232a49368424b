/*
 * Covers the More Games menu and the question of whether the player enjoys the game. The first
 * test opens the promo tab and checks that it holds one panel per game at fixed x steps, and that
 * a second initialisation leaves those positions unchanged. The other two drive the Dialog1
 * question across several scene loads. They control the day check by writing DateStartedPlaying
 * into ObscuredPrefs in the invariant "G" format.
 */
using System;
using System.Globalization;
using System.Linq;
using CalvaLio.Host;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

namespace CalvaLio.Tests
{
    public class MoreGamesAndFeedbackTests : EngineTest
    {
        [Fact]
        public void MoreGamesButtonOpensTheMenuOnThePromoTabWhoseGridHoldsAPanelPerGame()
        {
            LoadMainScene(2);
            Commands.Run("click More Games");
            Transform grid = GameObject.Find("Games Grid").transform;
            // Clicking a promo panel opens its link, which the host records in log as an
            // Application.OpenURL line.
            Commands.Run("click Game Promo(Clone)");

            Assert.Null(GameObject.Find("Settings Tab"));
            Assert.NotNull(GameObject.Find("Close Menu"));
            Assert.Equal(new[] { "Forest Friends", "River Race" }, grid.GetComponentsInChildren<GamePromoDisplay>().Select(p => p.transform.Find("Title").GetComponent<UILabel>().text));
            // The two panels sit at x 0 and 200, one 200-unit step apart.
            Assert.Equal(new[] { 0f, 200f }, grid.Cast<Transform>().Select(p => p.localPosition.x));
            Assert.Contains("Application.OpenURL https://example.com/games/1", log);

            // Running InitialiseGamesGrid again and waiting a frame must leave the same two
            // positions, so the panels are neither added twice nor shifted.
            grid.parent.SendMessage("InitialiseGamesGrid");
            Engine.Frame();
            Assert.Equal(new[] { 0f, 200f }, grid.Cast<Transform>().Select(p => p.localPosition.x));
        }

        [Fact]
        public void QuestionWaitsForTheNextDayAndStaysUntilNoAnswersIt()
        {
            LoadMainScene(2);
            // Loads on the day play started never show the question.
            LoadMainScene(2);
            Assert.Null(GameObject.Find("Dialog1(Clone)"));

            // Moving the start date to yesterday makes the next load ask.
            ObscuredPrefs.SetString("DateStartedPlaying", DateTime.Now.Date.AddDays(-1).ToString("G", CultureInfo.InvariantCulture));
            LoadMainScene(2);
            Assert.Equal("Are you enjoying the game?", Text("Body"));
            // Closing the dialog does not answer it, so the next load asks again. Button1 then
            // leads to the email request.
            Commands.Run("click Dialog Close");
            Assert.Null(GameObject.Find("Body"));
            LoadMainScene(2);
            Commands.Run("click Dialog Button1");

            Assert.Equal("Please send us an email and tell us what we can do better.", Text("Body"));
            Assert.Equal("Ok", Text("Label"));
            Commands.Run("click Dialog Button1");
            Assert.Null(GameObject.Find("Body"));
            // Once that path ends with Ok, later loads ask no more.
            LoadMainScene(2);
            Assert.Null(GameObject.Find("Dialog1(Clone)"));
        }

        [Fact]
        public void YesShowsTheRatingPanelWhoseClosingGivesTheFoodAndAnswersIt()
        {
            ObscuredPrefs.SetString("DateStartedPlaying", DateTime.Now.Date.AddDays(-1).ToString("G", CultureInfo.InvariantCulture));
            LoadMainScene(2);
            // Button2 starts the particles and the rating panel. Reloading before the panel is
            // closed brings the question back, so only closing the rating panel answers it.
            Commands.Run("click Dialog Button2");
            Assert.NotNull(GameObject.Find("Won Particles(Clone)"));
            Engine.Run(1.1f);
            LoadMainScene(2);
            Commands.Run("click Dialog Button2");
            Engine.Run(1.1f);
            Commands.Run("click Close Rate Us");

            // After Close Rate Us, meat stands at 300 and the particles and the panel are gone.
            Assert.Equal(300, SupplyContainer.Instance.Meat.Amount);
            Assert.Null(GameObject.Find("Won Particles(Clone)"));
            Assert.Null(GameObject.Find("Close Rate Us"));
            LoadMainScene(2);
            Assert.Null(GameObject.Find("Dialog1(Clone)"));
        }
    }
}
