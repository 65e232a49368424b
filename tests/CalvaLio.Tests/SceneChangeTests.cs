/*
 * Drives the game's scene flow end to end: each test loads Init, steps frames with RunUntil until
 * the active scene name matches, and drives the UI through text commands such as "click", "type"
 * and "send". At each scene boundary the tests check prefs, Photon room and queue state, and the
 * TransDDOL singleton, which carries CameFrom and the offline preference across loads. The third
 * test calls Engine.Reset and PhotonNetwork.Reset itself to start again from Init, expecting the
 * offline preference to survive. The last test checks the pref array helpers without loading a
 * scene.
 */
using CalvaLio.Host;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace CalvaLio.Tests
{
    public class SceneChangeTests : EngineTest
    {
        /// <summary>
        /// This is read again on every access, so RunUntil predicates see the scene that is active
        /// after each frame.
        /// </summary>
        private static string Scene => SceneManager.GetActiveScene().name;

        [Fact]
        public void NewPlayerGoesFromInitThroughTheStartScreenAndTransIntoAMainRoom()
        {
            Engine.LoadScene("Init");
            RunUntil(() => Scene == "Start");
            bool? over13 = null;
            UnityEngine.Object.FindObjectOfType<StartGUICallerScript>().PlayerPropertiesSet += b => over13 = b;
            // A new player has no PlayButton until a name and the age answer have been given.
            Assert.Null(GameObject.Find("PlayButton"));

            // Without a name entered, the first click must not raise PlayerPropertiesSet, so
            // over13 stays null.
            Commands.Run("click Over13Button");
            Assert.Null(over13);
            Commands.Run("type NameInput Rex");
            Commands.Run("click Over13Button");

            Assert.True(over13);
            Assert.True(PlayerPrefsX.GetBool("PlayerNameSet") && PlayerPrefsX.GetBool("PlayerOver13"));
            Assert.Equal("Tutorial", PlayerPrefs.GetString("Mode"));
            Assert.Equal("Rex", PhotonNetwork.player.NickName);
            // In Trans the room is already joined but the message queue is paused; it only runs
            // again once MainScene is loaded.
            RunUntil(() => Scene == "Trans");
            Assert.True(PhotonNetwork.inRoom && !PhotonNetwork.isMessageQueueRunning);
            RunUntil(() => GameObject.Find("FadeIn(Clone)") != null);
            Assert.Equal(2f, Camera.main.farClipPlane);
            RunUntil(() => Scene == "MainScene");
            Assert.True(PhotonNetwork.isMessageQueueRunning && !PhotonNetwork.offlineMode);
            Assert.Equal(RoomType.MAIN, RoomNameUtility.GetRoomType(PhotonNetwork.room.Name));
            // The fade-out cover starts fully opaque and must reach alpha 0 within one second of
            // engine time.
            UIWidget cover = GameObject.Find("FadeOut(Clone)").GetComponent<UIWidget>();
            Assert.Equal(1f, cover.alpha);
            Engine.Run(1f);
            Assert.Equal(0f, cover.alpha);
            Assert.True(Shown("SkipTutorial"));
        }

        [Fact]
        public void ReturningPlayerGetsBackTheMainRoomLeftForTheStartScreenAndAReEnabledTutorialOnce()
        {
            // With PlayerNameSet stored, the player counts as returning, so no NewPlayer panel
            // appears and PlayButton leads to MainScene.
            PlayerPrefsX.SetBool("PlayerNameSet", true);
            PlayerPrefsX.SetBool("tutorialEnabled", true);
            Engine.LoadScene("Init");
            RunUntil(() => Scene == "Start");
            Assert.Null(GameObject.Find("NewPlayer"));
            Commands.Run("click PlayButton");
            RunUntil(() => Scene == "MainScene");
            // Arriving in Tutorial mode, the re-enabled tutorial starts.
            Assert.True(Shown("SkipTutorial"));
            Commands.Run("send Tutorial SkipTutorial");
            // Skipping deletes tutorialEnabled, so the re-enabled tutorial runs only once.
            Assert.False(PlayerPrefs.HasKey("tutorialEnabled"));
            string room = PhotonNetwork.room.Name;

            // Going back to Start records MainScene in CameFrom and switches Photon to offline
            // mode, yet PlayButton later rejoins the same room name.
            TransDDOL.Instance.LoadStartScene();
            RunUntil(() => Scene == "Start");
            Assert.Equal("MainScene", TransDDOL.Instance.CameFrom);
            Assert.True(PhotonNetwork.offlineMode);
            PlayerPrefs.SetString("Mode", "Game");
            Commands.Run("click PlayButton");
            RunUntil(() => Scene == "MainScene");
            Assert.Equal(room, PhotonNetwork.room.Name);
            Assert.Equal("Game", PlayerPrefs.GetString("Mode"));

            // Choosing a main room goes through Trans and must land in a room with a different
            // name.
            TransDDOL.Instance.ChooseMainRoom();
            RunUntil(() => Scene == "Trans");
            RunUntil(() => Scene == "MainScene");
            Assert.NotEqual(room, PhotonNetwork.room.Name);
        }

        [Fact]
        public void OfflinePreferenceOutlivesARestartADuplicateTransDDOLGoesAndBackQuits()
        {
            Engine.LoadScene("Init");
            TransDDOL first = TransDDOL.Instance;
            // The preference is switched before Init is reloaded and before the restart, so both
            // must keep it.
            first.SwitchOfflinePreference();
            RunUntil(() => Scene == "Start");
            // Init is loaded a second time, so the TransDDOL it brings must go away, leaving the
            // first instance as the only one.
            first.LoadSceneDirect("Init");
            RunUntil(() => Scene == "Init");
            Assert.Single(UnityEngine.Object.FindObjectsOfType<TransDDOL>());
            Assert.Same(first, TransDDOL.Instance);

            Engine.Reset(true);
            PhotonNetwork.Reset();
            Engine.LoadScene("Init");
            TransDDOL.Instance.LoadMainScene();
            RunUntil(() => Scene == "MainScene");
            Assert.True(PhotonNetwork.offlineMode);

            // A single frame with Escape held in MainScene must be enough to request a quit.
            Input.SetKey(KeyCode.Escape, true);
            Engine.Frame();
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void ClearPlayerPrefsKeepsOnlyTheTutorialFlagDropsCachedWolvesAndRestartsAtInit()
        {
            Engine.LoadScene("Init");
            RunUntil(() => Scene == "Start");
            PlayerPrefsX.SetBool("PlayerNameSet", true);
            ObscuredPrefs.SetInt("OfferTest", 1);
            CharacterManager.Instance.AddCharacter(0, default(Personality));

            // One call must delete both PlayerPrefs and ObscuredPrefs keys, set tutorialEnabled to
            // true, leave exactly one character, and send the game back through Init to Start.
            PlayerPrefsUtility.ClearPlayerPrefs();

            Assert.False(PlayerPrefs.HasKey("PlayerNameSet") || ObscuredPrefs.HasKey("OfferTest"));
            Assert.True(PlayerPrefsX.GetBool("tutorialEnabled"));
            Assert.Single(CharacterManager.Instance.GetAllCharacters());
            RunUntil(() => Scene == "Init");
            RunUntil(() => Scene == "Start");
        }

        [Fact]
        public void PrefArraysArePaddedToANewSizeAndCleared()
        {
            PlayerPrefsX.SetIntArray("a", new[] { 4, 7 });
            // Worked example: {4, 7} read with default 9 and size 4 comes back as {4, 7, 9, 9},
            // and the padded array is also written back, as the plain PlayerPrefsX read shows.
            Assert.Equal(new[] { 4, 7, 9, 9 }, PlayerPrefsUtility.GetIntArray("a", 9, 4));
            Assert.Equal(new[] { 4, 7, 9, 9 }, PlayerPrefsX.GetIntArray("a", 0, 0));
            // Asking for size 2 after that still returns all four entries, so a smaller size does
            // not truncate the stored array.
            Assert.Equal(new[] { 4, 7, 9, 9 }, PlayerPrefsUtility.GetIntArray("a", 0, 2));
            PlayerPrefsX.SetStringArray("s", new[] { "a" });
            Assert.Equal(new[] { "a", "x" }, PlayerPrefsUtility.GetStringArray("s", "x", 2));

            int[] values = { 1, 2 };
            // The cleared length follows the passed array (2), not the stored one (4), so the
            // stored array becomes {3, 3}.
            PlayerPrefsUtility.ClearIntArray(ref values, "a", 3);
            Assert.Equal(new[] { 3, 3 }, PlayerPrefsX.GetIntArray("a", 0, 0));
        }
    }
}
