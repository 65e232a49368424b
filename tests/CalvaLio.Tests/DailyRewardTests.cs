/*
 * Opens the daily reward dialog in the main scene and checks its grid, claiming the free drops
 * with the day's reward, the wait for the next drop across a reload, and the wrap after the last
 * day. ShowDialog clicks the open button, waits 0.3 s and returns the panels under "Prize Grid",
 * or null when that grid is not found; the tests read null as the dialog not opening. The tests
 * rely on claim state kept in PlayerPrefs surviving LoadMainScene within a test.
 */
using System;
using System.Linq;
using CalvaLio.Host;
using UnityEngine;
using Xunit;

namespace CalvaLio.Tests
{
    public class DailyRewardTests : EngineTest
    {
        private static SupplyContainer Supplies => SupplyContainer.Instance;

        private static DailyPrizePanel[] ShowDialog()
        {
            Commands.Run("click Open Daily Reward");
            Engine.Run(0.3f);
            return GameObject.Find("Prize Grid")?.GetComponentsInChildren<DailyPrizePanel>();
        }

        [Fact]
        public void GridShowsEachDaysRewardAndTheDropsForThePlayersLevel()
        {
            LoadMainScene();
            // The drop amounts shown depend on the player's level, so the player is first raised
            // to level 5.
            OversightModel.instance.PlayerXpBank.AddXP(DifficultyCurves.PlayerXpForLevel[5]);
            DailyPrizePanel[] days = ShowDialog();

            Assert.Equal(new[] { "Day 1", "Day 2", "Day 3", "Day 4", "Day 5" }, days.Select(d => d.dayLabel.UiLabel.text));
            Assert.Equal(new[] { "50 Meat", "5 Gems", "100 Meat", "10 Gems", "Unlock WingedWolf" }, days.Select(d => d.rewardLabel.UiLabel.text));
            Assert.Equal(new[] { "food1", "crystal", "food1", "crystal", "horse_33" }, days.Select(d => d.rewardIcon.spriteName));
            // Green marks the day that can be claimed now; panels sit 200 units apart along x.
            Assert.Equal(new[] { Color.green, Color.white, Color.white, Color.white, Color.white }, days.Select(d => d.background.color));
            Assert.Equal(new[] { 0f, 200f, 400f }, days.Take(3).Select(d => d.transform.localPosition.x));
            Assert.Equal("150", Text("Gold Drop"));
            Assert.Equal("3", Text("Gem Drop"));
            Assert.Equal("Come back every 5 hours for free currency!", Text("Description"));
        }

        [Fact]
        public void ClaimGivesTheDropsAndTheDayOnceThenWaitsForTheNextDropAcrossARestart()
        {
            LoadMainScene();
            ShowDialog();
            Commands.Run("click Claim");

            // The first claim gives the free drops plus day 1's 50 meat.
            Assert.Equal(new[] { 100, 2, 50 }, new[] { Supplies.Gold.Amount, Supplies.Gems.Amount, Supplies.Meat.Amount });
            Assert.Null(GameObject.Find("Claim"));
            // Once claimed, the dialog does not open again, even after a reload.
            Assert.Null(ShowDialog());
            LoadMainScene();
            Assert.Null(ShowDialog());

            // NextFreeDrop holds DateTime ticks; a time one minute in the past makes the next drop
            // due.
            PlayerPrefs.SetString("NextFreeDrop", DateTime.Now.AddMinutes(-1).Ticks.ToString());
            LoadMainScene();
            DailyPrizePanel[] days = ShowDialog();
            // Claimed day 1 is gray and day 2 is now the green one.
            Assert.Equal(new[] { Color.gray, Color.green, Color.white }, days.Take(3).Select(d => d.background.color));
            Commands.Run("click Claim");
            // Gold rises by another 100, and gems go from 2 to 9: the drop's 2 plus day 2's 5.
            Assert.Equal(new[] { 200, 9, 50 }, new[] { Supplies.Gold.Amount, Supplies.Gems.Amount, Supplies.Meat.Amount });
        }

        [Fact]
        public void LastDayGivesTheWolfAndTheCalendarStartsOver()
        {
            // The next-day index 4 is the fifth day, whose reward unlocks the wolf with data id
            // 33.
            PlayerPrefs.SetInt("DailyRewardNextDay", 4);
            LoadMainScene();
            ShowDialog();
            Commands.Run("click Claim");

            Assert.Contains(CharacterManager.Instance.GetAllCharacters(), c => c.CharDataID == 33);
            // "0" makes the drop due at once; after the fifth day the grid starts again with day 1
            // green.
            PlayerPrefs.SetString("NextFreeDrop", "0");
            LoadMainScene();
            Assert.Equal(new[] { Color.green, Color.white }, ShowDialog().Take(2).Select(d => d.background.color));
        }
    }
}
