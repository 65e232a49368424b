/*
 * Drives the game's FacebookController and checks the Facebook SDK calls it writes to the log: the
 * login with its age gate, shares, and analytics events for level ups, the offer test group, the
 * tutorial, a purchase, the storyboard and the start screen. Restart sets the over-13 flag,
 * reloads the main scene for two frames and hooks the controller's activity and login events into
 * activity. Both activity and log keep their entries across restarts within a test. Logged counts
 * the log lines that start with a prefix.
 */
using System.Collections.Generic;
using System.Linq;
using CalvaLio.Host;
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace CalvaLio.Tests
{
    public class FacebookTests : EngineTest
    {
        private readonly List<string> activity = new List<string>();

        private FacebookController Restart(bool over13)
        {
            PlayerPrefsX.SetBool("PlayerOver13", over13);
            LoadMainScene(2);
            var fb = Object.FindObjectOfType<FacebookController>();
            fb.FacebookActivityStarted += () => activity.Add("started");
            fb.FacebookActivityEnded += () => activity.Add("ended");
            fb.LoginSuccessful += () => activity.Add("login");
            return fb;
        }

        private int Logged(string start) => log.Count(line => line.StartsWith(start));

        [Fact]
        public void LoginIsRefusedUnder13AndOver13SucceedsWhileTheGameWaitsAndTheFirstLoginIsRememberedAndLoggedOnce()
        {
            // Under 13, login shows a message instead of calling the SDK, and no activity event
            // fires; sharing does nothing either.
            FacebookController young = Restart(false);
            young.FBLogin();
            Assert.Equal("This function is not available for under thirteens.", Text("Info"));
            young.ShareLevelUp();
            Assert.Equal(0, Logged("FB.LogIn"));
            Assert.Empty(activity);

            FacebookController fb = Restart(true);
            fb.FBLogin();
            // Time stands still while the login runs and is restored within two frames, with the
            // start, login and end events in that order.
            Assert.Equal(0f, Time.timeScale);
            Frames(2);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(new[] { "started", "login", "ended" }, activity);
            Assert.True(FB.IsLoggedIn && fb.HasLoggedInBefore);

            // Over three loads in this test, FB.Init is logged once and ActivateApp once per load.
            // FBLogins is logged once because the first login is remembered.
            Restart(true).FBLogin();
            Frames(2);
            Assert.Equal(1, Logged("FB.Init"));
            Assert.Equal(3, Logged("FB.ActivateApp"));
            Assert.Equal(1, Logged("FB.LogAppEvent FBLogins"));
        }

        [Fact]
        public void EachShareCallsBackAndEndsItsActivityAndTheLevelUpShareUsesTheLevelsPicture()
        {
            FacebookController fb = Restart(true);
            int promoted = 0, screenshots = 0;
            fb.PromotionalLinkPostSuccessful += () => promoted++;
            fb.ScreenshotShareComplete += () => screenshots++;
            // The first promotional post logs no ShareLink; its activity is cleared so the second
            // post's start and end can be checked on their own.
            fb.PostPromotionalLink();
            Frames(2);
            Assert.Equal(0, Logged("FB.ShareLink"));
            activity.Clear();

            fb.PostPromotionalLink();
            Engine.Frame();
            Assert.Equal(new[] { "started", "ended" }, activity);
            Assert.Equal(1, promoted);

            fb.SharePost();
            Engine.Frame();
            // A share post sets the DidFB pref to 1.
            Assert.Equal(1, PlayerPrefs.GetInt("DidFB"));

            // ShareLevelUp runs before and after reaching level 3, yet only one level-up feed
            // share is logged, and it uses the picture at index 3.
            fb.ShareLevelUp();
            OversightModel.instance.PlayerXpBank.AddXP(DifficultyCurves.PlayerXpForLevel[3]);
            fb.ShareLevelUp();
            activity.Clear();
            fb.ShareScreenshot();
            Frames(3);
            Assert.Equal(new[] { "FB.FeedShare link= name= picture=" + new LevelUpImageURLDatabase().imageUrls[3] }, log.Where(line => line.Contains("name= picture=")));
            // The screenshot is uploaded as a photo, and its returned link is then shared as the
            // last SDK call.
            Assert.Contains("FB.API POST me/photos (image=Screenshot.png (2764800 bytes), no_story=true)", log);
            Assert.Equal("FB.FeedShare link= name=Horse Paradise picture=https://www.facebook.com/photo.php?fbid=1", log.Last(line => line.StartsWith("FB.")));
            Assert.Equal(1, screenshots);
            Assert.Equal("ended", activity.Last());
        }

        [Fact]
        public void LevelUpsAreLoggedWithTheSuppliesAndWolvesOnlyForAPlayerOver13()
        {
            Restart(false);
            // A level up while under 13 logs nothing; over 13 with 4 gems, reaching level 2 logs
            // one event with the supplies and counts.
            OversightModel.instance.PlayerXpBank.AddXP(DifficultyCurves.PlayerXpForLevel[1]);
            Restart(true);
            SupplyContainer.Instance.Gems.AddSupply(4);
            OversightModel.instance.PlayerXpBank.AddXP(DifficultyCurves.PlayerXpForLevel[2]);

            Assert.Equal(new[] { "FB.LogAppEvent PlayerLevelUp  {NewPlayerLevel: 2, Horseshoes: 0, Gems: 4, Horses: 1, Stables: 1}" }, log.Where(line => line.Contains("PlayerLevelUp")));
        }

        [Fact]
        public void TheOfferTestGroupIsDrawnOnceAndOnlyBelowLevel15()
        {
            // With XP already at level 15, no offer test group is drawn.
            PlayerPrefs.SetInt("PlayerXP", DifficultyCurves.PlayerXpForLevel[15]);
            Restart(false);
            Assert.False(ObscuredPrefs.HasKey("OfferTest"));

            // Below level 15 the group is drawn on the first restart only, so it is logged once
            // across two restarts.
            PlayerPrefs.DeleteKey("PlayerXP");
            Restart(false);
            Restart(false);
            Assert.Equal(1, Logged("FB.LogAppEvent OfferTest"));
            Assert.Contains("OfferTest set to: " + ObscuredPrefs.GetInt("OfferTest"), log);
        }

        [Fact]
        public void TheTutorialAGivenWolfAPurchaseTheStoryBoardAndTheStartScreensAgeAreLogged()
        {
            // The Init scene, tutorial mode, a set player name and the fifth reward day set up the
            // tutorial, wolf and storyboard events below.
            Engine.LoadScene("Init");
            PlayerPrefs.SetString("Mode", "Tutorial");
            PlayerPrefsX.SetBool("PlayerNameSet", true);
            PlayerPrefs.SetInt("DailyRewardNextDay", 4);
            Restart(true);
            Commands.Run("send Tutorial SkipTutorial");
            Assert.Contains("FB.LogAppEvent TutorialFrameCompleted 1 {Tutorial Event Name: tutorialmainscene, Tutorial Frame Index: 0}", log);
            Assert.Contains("FB.LogAppEvent TutorialCompleted 1 {Tutorial Skipped: True, Last active frame: welcome}", log);

            // Claiming the fifth day's wolf logs a purchase event, and after 5 s the owned count
            // of 2 is logged.
            Commands.Run("send DailyReward ClaimReward");
            Assert.Contains("FB.LogAppEvent Horse Purchase 1 {}", log);
            Engine.Run(5f);
            Assert.Contains("FB.LogAppEvent HorsesOwned  {numOfHorsesOwned: 2}", log);

            UnityPurchasing.CompletePurchase(new Product("gems_100", 1.99m, "USD"));
            Assert.Contains("FB.LogPurchase 1.99 USD {Product ID: gems_100}", log);

            Commands.Run("send StoryBoard EnterState");
            Assert.Contains("FB.LogAppEvent StoryBoardStartedAllAges 1 {}", log);

            // With no player name set, the Start scene asks for one, and choosing over 13 logs one
            // creation event.
            PlayerPrefsX.SetBool("PlayerNameSet", false);
            Engine.LoadScene("Start");
            Frames(2);
            Commands.Run("type NameInput Rex");
            Commands.Run("click Over13Button");
            Assert.Equal(1, Logged("FB.LogAppEvent PlayerOver13Created"));
        }
    }
}
