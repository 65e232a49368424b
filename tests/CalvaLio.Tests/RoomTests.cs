/*
 * Tests chat, likes and wolf spawning in a room. LoadRoom stores the over-13 flag before loading.
 * In the under-13 case there is no latest-messages preview, and special characters are refused.
 * Send returns the notice the chat gives back, which is Chat.NO_INFO_MESSAGE when there is none.
 * Log reads the texts kept in the chat log. Ban and like timestamps are moved by writing them into
 * ObscuredPrefs and reloading, instead of waiting.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CalvaLio.Host;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

namespace CalvaLio.Tests
{
    public class RoomTests : EngineTest
    {
        private static void LoadRoom(bool over13)
        {
            PlayerPrefsX.SetBool("PlayerOver13", over13);
            LoadMainScene();
        }

        private static string Send(string text) => Chat.Instance.SendChatMessage(text);

        private static string[] Log() => Chat.Instance.GetChatMessages().Select(m => m.Text).ToArray();

        [Fact]
        public void TypedMessageReachesLogAndPreviewThroughTheRpc()
        {
            LoadRoom(true);
            Commands.Run("join Den");
            Commands.Run("click ChatOpen");
            // The runs of spaces in the typed text are collapsed to one.
            Commands.Run("type ChatInput hello   wolves");
            Commands.Run("click Send");

            // The log holds the join notice and then the message, each in colour tags and ended by
            // a newline. The preview shows the same lines with no trailing newline.
            Assert.Equal("[FFEB04]Player joined the room[-]\n[00FF00]Player: hello wolves[-]\n", Text("ChatLog"));
            Assert.Equal("Player joined the room\nPlayer: hello wolves", Text("Latest Messages").Replace("[-]", "").Replace("[FFEB04]", "").Replace("[00FF00]", ""));
            // Sending clears the input field.
            Assert.Equal("", GameObject.Find("ChatInput").GetComponent<UIInput>().value);
        }

        [Fact]
        public void HeavyWordBansForGrowingLengthsThatSurviveARestartAndLift()
        {
            LoadRoom(true);
            // Each heavy word lengthens the ban from 15 minutes up to 4 days, where it stays for
            // the sixth offence.
            foreach (string length in new[] { "15 minutes", "45 minutes", "2 hours", "1 days", "4 days", "4 days" })
            {
                Assert.EndsWith(" banned from chatting for " + length, Send("oh Shit"));
                // The ban survives a reload.
                LoadMainScene();
                Assert.StartsWith("You are currently banned from chatting for ", Send("hello"));

                // A lift time one second in the past lifts the ban at the next load, and the
                // message reaches the log.
                ObscuredPrefs.SetString("ChatBanLiftTime", DateTime.Now.AddSeconds(-1).ToString("G", CultureInfo.InvariantCulture));
                LoadMainScene();
                Assert.Equal(Chat.NO_INFO_MESSAGE, Send("hello"));
                Assert.Equal("Player: hello", Log().Last());
            }

            // A player who left a room and joined one that already stood sees a ban lift there.
            ObscuredPrefs.SetString("ChatBanLiftTime", DateTime.Now.AddSeconds(2).ToString("G", CultureInfo.InvariantCulture));
            LoadMainScene();
            Commands.Run("join Den");
            PhotonNetwork.LeaveRoom();
            // OnJoinedRoom is non-public, so reflection calls it directly after leaving, to act as
            // joining a room that already existed.
            typeof(Chat).GetMethod("OnJoinedRoom", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Chat.Instance, null);
            Assert.StartsWith("You are currently banned from chatting for ", Send("hello"));
            // Two seconds of real time pass the lift time written above, and the next frame lets
            // the chat notice the lift.
            System.Threading.Thread.Sleep(2000);
            Engine.Frame();
            Assert.Equal(Chat.NO_INFO_MESSAGE, Send("hello"));
        }

        [Fact]
        public void ForgivenWordGivesNoticeAndHiddenWordStaysInTheSendersLog()
        {
            LoadRoom(false);
            // Under 13 there is no latest-messages preview.
            Assert.False(GameObject.Find("Latest Messages"));
            Commands.Run("click ChatOpen");
            Commands.Run("type ChatInput 50% off");
            Commands.Run("click Send");
            // The "%" is refused with this notice and nothing is logged.
            Assert.Equal("Special characters and some words not allowed. Try a simpler message.", Text("Info"));

            Assert.Equal(Chat.NO_INFO_MESSAGE, Send("what is your email"));
            Assert.Equal(Chat.NO_INFO_MESSAGE, Send("hello"));

            // Outside a room only the hidden-word message appears in the local log; "hello" does
            // not.
            Assert.Equal(new[] { "Player: what is your email" }, Log());
        }

        [Fact]
        public void LogKeepsTwentyAndThePreviewStopsAtThreeLinesAndHidesAndShowsAgain()
        {
            LoadRoom(true);
            UILabel preview = GameObject.Find("Latest Messages").GetComponent<UILabel>();
            // 21 messages overflow the 20-entry log, so m1 is dropped and m2 comes first.
            for (int i = 1; i <= 21; i++)
            {
                Send("m" + i);
            }
            // processedText is the label's text after wrapping, limited to three lines.
            Assert.Equal("Player: m19\nPlayer: m20\nPlayer: m21", preview.processedText);
            Assert.Equal(20, Log().Length);
            Assert.Equal("Player: m2", Log()[0]);
            // A long message wraps, so the three lines begin with its start and the older lines
            // are pushed out.
            Send("wolves run over the green hills and down to the river in the night");
            Assert.Equal(3, preview.processedText.Split('\n').Length);
            Assert.StartsWith("Player: wolves", preview.processedText);

            // Hide deactivates the preview and its button and relabels itself Show. A second click
            // restores them after 0.5 s.
            Commands.Run("click Hide Button");
            Assert.False(preview.gameObject.activeSelf);
            Assert.False(preview.GetComponent<UIButton>().isEnabled);
            Assert.Equal("Show", Text("Hide Label"));

            Commands.Run("click Hide Button");
            Engine.Run(0.5f);
            Assert.True(preview.gameObject.activeSelf);
            Assert.True(preview.GetComponent<UIButton>().isEnabled);
            Assert.Equal("Hide", Text("Hide Label"));
        }

        [Fact]
        public void LikesUseUpTheDaysTenComeBackNextDayAndReceivedOnesCount()
        {
            LoadRoom(true);
            // The like target is a PhotonView owned by another player.
            Scenes.Create<PhotonView>("Luna's Wolf").TransferOwnership(new PhotonPlayer(false, "Luna"));

            for (int i = 0; i < 10; i++)
            {
                Commands.Run("send Likes GiveLikeToHorse Luna's Wolf");
            }
            Assert.Equal("0", Text("LikesLeft"));
            Assert.Equal("You liked the wolf of Luna", Log().Last());
            Commands.Run("send Likes GiveLikeToHorse Luna's Wolf");
            Assert.Equal("You have used all your likes for today.", Text("Info"));
            Assert.Equal(0, OversightModel.instance.SelectedWolf.likes);

            // The next day, a like to the player's own wolf.
            ObscuredPrefs.SetString("LastLikedDate", DateTime.Now.Date.AddDays(-1).ToString("G"));
            Commands.Run("join Den");
            Commands.Run("send Likes GiveLikeToHorse Midnight");
            Assert.Equal("9", Text("LikesLeft"));
            // Clearing the cache makes SelectedWolf read the stored likes again, which now stand
            // at 1. The count is also published as a player custom property.
            CharacterManager.Instance.ClearCachedCharacterData();
            Assert.Equal(1, OversightModel.instance.SelectedWolf.likes);
            Assert.Equal(1, PhotonNetwork.player.CustomProperties[LikesController.LIKES_PROPERTY_KEY]);
            Assert.Equal("1", Text("MyWolfLikes"));
        }

        [Fact]
        public void JoiningSpawnsTheSelectedWolfAndChangeWolfKeepsItsPlace()
        {
            LoadRoom(true);
            PlayerSpawner spawner = PlayerSpawner.Instance;
            // There is no wolf before joining.
            Assert.Null(spawner.PlayerHorse);

            Commands.Run("join Den");
            GameObject wolf = spawner.PlayerHorse;
            Assert.Equal("Midnight", wolf.name);
            // The wolf appears on one of the spawn points.
            Assert.Contains(wolf.transform.position, GameObject.Find("Spawn Points").GetComponentsInChildren<Transform>().Select(t => t.position));
            Assert.Same(wolf.transform, OversightModel.instance.CurrentWolfTransform);
            Assert.Equal("Midnight", Text("Wolf Name"));
            Assert.Equal("10", Text("LikesLeft"));
            Assert.Equal(0, PhotonNetwork.player.CustomProperties[HorsePhotonProperties.CURRENT_WOLF_PROPERTY_KEY]);

            wolf.transform.position = new Vector3(3f, 0f, 3f);
            Engine.Frame();
            // The camera follows at 10 above and 10 behind the wolf.
            Assert.Equal(new Vector3(3f, 10f, -7f), Camera.main.transform.position);
            CharacterEntity antler = CharacterManager.Instance.AddCharacter(14, Personality.Beta);
            OversightModel.instance.SelectedWolf = antler;
            // ChangeWolf destroys the old wolf and spawns the selected one at the old position,
            // publishing 14 as the current wolf.
            Commands.Run("send Spawner ChangeWolf " + antler.ID.Value);

            Assert.True(wolf == null);
            Assert.Equal("AntlerWolf", spawner.PlayerHorse.name);
            Assert.Equal(new Vector3(3f, 0f, 3f), spawner.PlayerHorse.transform.position);
            Assert.Equal(14, PhotonNetwork.player.CustomProperties[HorsePhotonProperties.CURRENT_WOLF_PROPERTY_KEY]);

            // Reloading spawns the wolf last changed to.
            LoadMainScene();
            Assert.Equal("AntlerWolf", PlayerSpawner.Instance.PlayerHorse.name);
            // A wolf other than the selected one is announced as the one spawned.
            Commands.Run("send Spawner ChangeWolf " + CharacterManager.Instance.AddCharacter(0, Personality.Beta).ID.Value);
            Assert.Equal(0, PhotonNetwork.player.CustomProperties[HorsePhotonProperties.CURRENT_WOLF_PROPERTY_KEY]);

            // A failed connection switches Photon to offline mode.
            PlayerSpawner.Instance.OnFailedToConnectToPhoton(DisconnectCause.ExceptionOnConnect);
            Assert.True(PhotonNetwork.offlineMode);
        }
    }
}
