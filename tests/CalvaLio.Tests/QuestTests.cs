/*
 * Tests daily quests: how many are made and for which areas, and how they are saved to PlayerPrefs
 * and loaded back. It also covers expiry through the DailyQuestExpiry timestamp, progress from
 * battles, claims, the reward chest, the Go and info buttons, and which wolf a level quest picks.
 * Start reloads the game from saved prefs and opens the quest panel, optionally giving the XP for
 * a level first. Controller and Model are looked up on every use, so they follow the scene
 * currently loaded. Texts joins each panel's labels with "|".
 */
using System;
using System.Linq;
using CalvaLio.Host;
using UnityEngine;
using Xunit;

namespace CalvaLio.Tests
{
    public class QuestTests : EngineTest
    {
        private static DailyQuestController Controller => UnityEngine.Object.FindObjectOfType<DailyQuestController>();

        private static QuestModel Model => Controller.QuestsModel;

        /// <summary>Starts the game (at the player's level when one is given: the first start) and shows the quest panel.</summary>
        private static void Start(int level = -1)
        {
            if (level >= 0)
            {
                // The XP is added before the scene loads, so quests are made for the areas that
                // level unlocks.
                new PlayerXpBank().AddXP(DifficultyCurves.PlayerXpForLevel[level]);
            }
            // Clearing the cached characters makes the load read character data again.
            CharacterManager.Instance.ClearCachedCharacterData();
            LoadMainScene();
            Commands.Run("click Open Quests");
        }

        private static QuestPanel[] Panels() => GameObject.Find("Quest Grid").GetComponentsInChildren<QuestPanel>();

        private static string[] Texts() => Panels().Select(p => string.Join("|", p.GetComponentsInChildren<UILabel>().Select(l => l.text))).ToArray();

        /// <summary>
        /// A tick count one minute in the past makes the timer count as expired on the next Start.
        /// </summary>
        private static void ExpireTimer() => PlayerPrefs.SetString("DailyQuestExpiry", DateTime.Now.AddMinutes(-1).Ticks.ToString());

        /// <summary>Completes each unclaimed quest and claims it through its panel's button.</summary>
        private static void CompleteAndClaimAll()
        {
            foreach (Quest quest in Model.GetCurrentUnclaimedQuests())
            {
                // Each quest reaches its required quantity and is claimed before the next is
                // completed, so one ClaimButton is present at each click.
                Model.CheckQuantityMet(quest, quest.ReqQuantity);
                Commands.Run("click ClaimButton");
            }
        }

        [Fact]
        public void FiveQuestsOfTheUnlockedAreasAreMadeSavedAndLoadedBackTheSame()
        {
            // At level 4, five quests are made. Three of them have fixed texts with 5 as the
            // quantity and +130 XP. The two battle quests name Bull and GrisslyBear as their last
            // word.
            Start(4);
            string[] quests = Texts();

            Assert.Equal(5, quests.Length);
            Assert.Equal(new[] { "Hunt 5 Rabbit|0/5|+130 XP", "Hunt 5 Sheep|0/5|+130 XP", "Level Midnight up 5 times|0/5|+130 XP" },
                quests.Where(q => !q.StartsWith("Win")).OrderBy(q => q));
            Assert.Equal(new[] { "Bull", "GrisslyBear" }, quests.Where(q => q.StartsWith("Win")).Select(q => q.Split('|')[0].Split(' ').Last()).OrderBy(a => a));
            Assert.Equal("0/5", Text("Chest Progress"));
            // A fresh timer starts just under 24 hours.
            Assert.StartsWith("23:59:", Text("Quest Countdown"));

            // Restarting without XP loads the saved quests unchanged, in the same order.
            Start();
            Assert.Equal(quests, Texts());

            // A device that kept three slots loads them, padded to five.
            foreach (string key in new[] { "DailyQuestTypes", "DailyReqQuantities", "DailyProgress", "DailyClaimed" })
            {
                // Each array key is overwritten with the plain int 3.
                PlayerPrefs.SetInt(key, 3);
            }
            Start();
            Assert.Equal(quests.Take(3), Texts());
            Assert.Equal(5, PlayerPrefsX.GetIntArray("DailyClaimed", 0, 0).Length);
        }

        [Fact]
        public void ExpiredTimerMakesNewQuestsButAFullChestIsKeptUntilOpened()
        {
            // At level 2 there are four quests. Claiming one fills the chest to 1/4.
            Start(2);
            Model.CheckQuantityMet(Model.GetCurrentUnclaimedQuests()[0], 100);
            Commands.Run("click ClaimButton");
            Assert.Equal("1/4", Text("Chest Progress"));

            // After expiry four new quests appear and the partly filled chest is reset to 0/4.
            ExpireTimer();
            Start();
            Assert.Equal(4, Panels().Length);
            Assert.Equal("0/4", Text("Chest Progress"));

            // Claiming all four fills the chest. A later expiry makes no quests, shows 1/1 and
            // leaves the countdown blank until the chest is opened.
            CompleteAndClaimAll();
            Assert.Empty(Panels());
            ExpireTimer();
            Start();
            Engine.Run(1f);
            Assert.Empty(Panels());
            Assert.Equal("1/1", Text("Chest Progress"));
            Assert.Equal("", Text("Quest Countdown"));

            // Opening the chest and waiting 0.6 s brings four new quests and a new 24-hour timer.
            Commands.Run("click Open Chest");
            Engine.Run(0.6f);
            Commands.Run("click Open Quests");
            Assert.Equal(4, Panels().Length);
            Assert.Equal("0/4", Text("Chest Progress"));
            Assert.StartsWith("23:59:", Text("Quest Countdown"));
        }

        [Fact]
        public void WonBattlesAdvanceTheirQuestAndClaimsGiveXpAndFillTheChestWhichOpensOnce()
        {
            Start(2);
            BattleDailyQuest battle = Model.GetCurrentUnclaimedQuests().OfType<BattleDailyQuest>().Single();
            Assert.Equal(AnimalType.Bull, battle.AnimalToBattle);
            // The GrisslyBear win does not count, so ReqQuantity - 1 bull wins leave the quest one
            // short, with no claim button and no notification.
            Controller.FinishedBattle(AnimalType.GrisslyBear);
            for (int i = 1; i < battle.ReqQuantity; i++)
            {
                Controller.FinishedBattle(AnimalType.Bull);
            }
            Engine.Frame();
            Assert.Null(GameObject.Find("ClaimButton"));
            Assert.Null(GameObject.Find("Quest Notification"));

            // The last bull win completes the quest and raises the notification.
            Controller.FinishedBattle(AnimalType.Bull);
            Engine.Frame();
            Assert.NotNull(GameObject.Find("Quest Notification"));
            Assert.Contains(battle.ReqQuantity + "/" + battle.ReqQuantity, Texts().Single(t => t.StartsWith("Win")));
            PlayerXpBank xpBank = OversightModel.instance.PlayerXpBank;
            int xp = xpBank.XP;
            Commands.Run("click ClaimButton");
            // Claiming adds GetXpPerQuest(2) XP, removes the panel and adds one to the chest.
            Assert.Equal(xp + DifficultyCurves.GetXpPerQuest(2), xpBank.XP);
            Assert.Equal(3, Panels().Length);
            Assert.Equal("1/4", Text("Chest Progress"));

            CompleteAndClaimAll();
            Assert.Equal("4/4", Text("Chest Progress"));
            SupplyContainer supplies = SupplyContainer.Instance;
            // riches sums gold, gems, meat and the number of characters, so a chest reward of any
            // of these kinds raises it.
            Func<int> riches = () => supplies.Gold.Amount + supplies.Gems.Amount + supplies.Meat.Amount + CharacterManager.Instance.GetAllCharacters().Count;
            int before = riches();
            Commands.Run("click Open Chest");
            int after = riches();
            Assert.True(after > before);
            Assert.StartsWith("You found: ", Text("Info"));
            Assert.Null(GameObject.Find("Quest Grid"));

            // After a restart, clicking Open Chest again adds nothing, so a filled chest pays out
            // once.
            Start();
            Commands.Run("click Open Chest");
            Assert.Equal(after, riches());
        }

        [Fact]
        public void GoTurnsTheCameraToTheNearestQuestAnimalAndInfoExplainsLevelQuests()
        {
            Start(2);
            // Creating the room places a Bull-tagged animal for Go to target.
            PhotonNetwork.CreateRoom("Den");
            Transform bull = GameObject.FindWithTag("Bull").transform;

            Panels().Single(p => p.GetComponentInChildren<UILabel>().text.StartsWith("Win")).goButton.SendMessage("OnClick");
            Engine.Run(1.1f);
            Assert.Null(GameObject.Find("Quest Grid"));
            // After 1.1 s the panel is closed and the camera is within 1 unit of 10 above and 10
            // behind the bull, the same offset it keeps behind the wolf.
            Assert.True(Vector3.Distance(Camera.main.transform.position, bull.position + new Vector3(0f, 10f, -10f)) < 1f);

            Commands.Run("click Open Quests");
            // The info button of a level quest explains how to level a wolf.
            Commands.Run("click Info Button(Clone)");
            Assert.Equal("Feed your wolf to level it up.", Text("Info"));
        }

        [Fact]
        public void LevelQuestPicksTheBestFittingFreeWolfBelowItsMaxLevel()
        {
            CharacterEntity starter = CharacterManager.Instance.GetAllCharacters()[0];
            // Besides the starter, one wolf is added with 100 XP and another with 10000 XP. Only
            // two level quests are possible, so the second added wolf is not counted.
            CharacterEntity grown = CharacterManager.Instance.AddCharacter(14, Personality.Alpha);
            grown.xp = 100;
            CharacterManager.Instance.AddCharacter(0, Personality.Beta).xp = 10000;
            Assert.Equal(2, CharLevelQuestAssessor.GetNumPossibleCharLevelQuests());

            int levelUps;
            // For 11, the grown wolf is chosen first with 2 level-ups, then the starter with 5.
            // Each choice marks that wolf, leaving no possible quests.
            Assert.Same(grown, CharLevelQuestAssessor.ChooseBestCharacter(11, out levelUps));
            Assert.Equal(2, levelUps);
            Assert.Same(starter, CharLevelQuestAssessor.ChooseBestCharacter(11, out levelUps));
            Assert.Equal(5, levelUps);
            Assert.Equal(0, CharLevelQuestAssessor.GetNumPossibleCharLevelQuests());

            // The wolf at its max level is passed over even where the free one overshoots more.
            CharLevelQuestAssessor.ClearQuestCharacter(grown);
            // Once cleared, the grown wolf is picked again for 1, with 1 level-up.
            Assert.Same(grown, CharLevelQuestAssessor.ChooseBestCharacter(1, out levelUps));
            Assert.Equal(1, levelUps);
        }
    }
}
