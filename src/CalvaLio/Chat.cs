/*
 * Holds the room's chat log and the local player's chat bans. Outgoing text goes through
 * SendChatMessage. An active ban blocks it, heavy words start a new ban, and forgiven words reject
 * it with a notice. Hidden words add it only to the local log, and anything else is broadcast by
 * RPC to every client. RPC handlers and the like and joined helpers all funnel into AddMessage,
 * which trims the log to the newest twenty entries and raises NewChatMessage for UI listeners. Ban
 * state is read from obscured prefs in Awake and written on every ban and lift, so it carries
 * across sessions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace CalvaLio
{
    public class Chat : Photon.MonoBehaviour
    {
        /// <summary>
        /// Set by the first Chat to awaken. AddMessage writes to this instance's list, and the chat
        /// UI scripts read it in their Start.
        /// </summary>
        public static Chat Instance;

        /// <summary>
        /// Escalating ban lengths chosen by currentChatBanIndex, which stops at the last entry. The
        /// first ban lasts 15 minutes, the second 45, and from the fifth ban on each lasts 4 days.
        /// </summary>
        private static readonly TimeInterval[] chatBanDurations = new TimeInterval[]
        {
            new TimeInterval(15, TimeUnit.minutes),
            new TimeInterval(45, TimeUnit.minutes),
            new TimeInterval(2, TimeUnit.hours),
            new TimeInterval(1, TimeUnit.days),
            new TimeInterval(4, TimeUnit.days)
        };

        /// <summary>
        /// Returned by SendChatMessage when there is nothing to tell the player. ChatUI compares
        /// against it to decide whether to show an info popup.
        /// </summary>
        public const string NO_INFO_MESSAGE = "";
        /// <summary>
        /// Prefs key for the ban's end time as an invariant-culture string. An empty value means no
        /// ban is active.
        /// </summary>
        private const string BAN_LIFT_TIME = "ChatBanLiftTime";
        /// <summary>
        /// Prefs key for the index into chatBanDurations that the next ban will use, so escalation
        /// carries across sessions.
        /// </summary>
        private const string BAN_LENGTH_INDEX = "ChatBanLengthIndex";
        
        private const int MAX_MESSAGES_TO_DISPLAY = 20;

        /// <summary>
        /// Selects the colour ChatProperties gives a message.
        /// </summary>
        public enum MessageType
        {
            NORMAL,
            JOINED,
            LIKE
        }

        /// <summary>
        /// Log entry with immutable properties. Text already holds the escaped sender name and body
        /// built by the Add helpers. Player is the player the entry belongs to, which is the local
        /// player for "you liked" entries.
        /// </summary>
        public class Message
        {
            public Message(string text, PhotonPlayer player, MessageType type = MessageType.NORMAL)
            {
                Text = text;
                Player = player;
                Type = type;
            }

            public string Text { get; private set; }
            public PhotonPlayer Player { get; private set; }
            public MessageType Type { get; private set; }
        }

        /// <summary>
        /// Oldest first. GetChatMessages hands out this same list, so readers see later additions
        /// and removals.
        /// </summary>
        private List<Message> messages = new List<Message>();

        /// <summary>
        /// Mirrors whether BAN_LIFT_TIME holds a time. Update polls for the lift only while it is
        /// true.
        /// </summary>
        private bool currentlyBanned = false;
        private int currentChatBanIndex = 0;

        /// <summary>
        /// Read once in Awake. When false, incoming chat RPCs are dropped, while join and like
        /// messages are still logged.
        /// </summary>
        private bool over13 = false;

        private DateTime banLiftTime;

        // An event so that other classes can be informed when a new chat message is added.
        public event EventHandler<EventArgs> NewChatMessage;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(this.gameObject);
            }

            // Any stored lift time restores the ban, even one that has already passed. In that
            // case the first Update call clears it through CheckIfBanLifted.
            var banLiftTimeString = ObscuredPrefs.GetString(BAN_LIFT_TIME, string.Empty);
            if (!string.IsNullOrEmpty(banLiftTimeString))
            {
                this.banLiftTime = System.DateTime.Parse(banLiftTimeString, CultureInfo.InvariantCulture);
                this.currentlyBanned = true;
            }
            // Kept in step with currentlyBanned under its own key, here and wherever a ban starts
            // or ends.
            ObscuredPrefs.SetBool("PlayerIsBanned", currentlyBanned);

            this.over13 = PlayerPrefsX.GetBool("PlayerOver13", false);

            currentChatBanIndex = ObscuredPrefs.GetInt(BAN_LENGTH_INDEX, 0);
        }

        private void Start()
        {
            // When the scene starts while already in a room, the join announcement is sent here.
            if (PhotonNetwork.inRoom)
            {
                OnJoinedRoom();
            }
        }

        private void Update()
        {
            // Update runs only while the component is enabled. OnLeftRoom disables it, so ban
            // expiry is not checked outside a room until OnJoinedRoom or OnCreatedRoom enables it
            // again.
            if (currentlyBanned)
            {
                CheckIfBanLifted();
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so any change a caller makes alters the log itself.
        /// </summary>
        public List<Message> GetChatMessages()
        {
            return this.messages;
        }

        /// <summary>
        /// Returns a notice for the player, or NO_INFO_MESSAGE when the text was accepted. The
        /// order is: active ban, whitespace collapse, heavy words (ban), forgiven list (reject),
        /// hidden list (log locally), and otherwise broadcast.
        /// </summary>
        public string SendChatMessage(string text)
        {
            if (currentlyBanned) {
                var now = TimeProvider.Now();
                var difference = banLiftTime.Subtract(now);

                string hours = string.Empty;
                // Hours come from TotalHours, so whole days fold into hours. With 1 day 2 h 5 min
                // 9 s left the text is "26h 5m 9s". Under an hour the hours part is omitted, so 12
                // min 3 s gives "12m 3s".
                int totalHours = Mathf.FloorToInt((float) difference.TotalHours);
                if (totalHours > 0)
                {
                    hours = totalHours + "h ";
                }

                var timeUntilUnbanned = hours + difference.Minutes + "m " + difference.Seconds + "s";

                return "You are currently banned from chatting for " + timeUntilUnbanned;
            }

            // Collapsing whitespace first means multi-space and newline variants are checked as
            // single-spaced text against every word list.
            text = ProfanityCheck.ReplaceWhitespace(text);
            if (ProfanityCheck.CheckForProfanityHeavy(text))
            {
                // The interval is read before BanForPeriod raises the index, so the notice reports
                // the ban just applied.
                TimeInterval banDuration = GetChatBanInterval();
                BanForPeriod(banDuration);

                return "Due to profanity, you have been banned from chatting for " + banDuration.Duration + " " + banDuration.UnitString();
            }

            if (ProfanityCheck.CheckForProfanityForgiven(text))
            {
                return "Special characters and some words not allowed. Try a simpler message.";
            }

            // A hidden match goes only into the sender's own log, so it looks posted to them while
            // no other client receives it.
            if (ProfanityCheck.CheckForProfanityHidden(text))
            {
                AddChatMessage(text, PhotonNetwork.player);
            }
            else
            {
                // PhotonTargets.All includes the sender, so the sender's own log also gets the
                // message through the RPC handler, subject to its over13 check.
                photonView.RPC("SendChatMessage", PhotonTargets.All, text);
            }

            return Chat.NO_INFO_MESSAGE;
        }

        /// <summary>
        /// The RPC goes only to the liked player, and the sender logs a local "you liked" entry
        /// instead.
        /// </summary>
        public void SendLikeMessageToPlayer(PhotonPlayer player)
        {
            photonView.RPC("SendLikeMessage", player);
            AddLocalLikeMessage(player);
        }

        [PunRPC]
        private void SendChatMessage(string text, PhotonMessageInfo info)
        {
            // When the local player is not over 13 the message is not stored, so it will not
            // appear later either.
            if (over13)
            {
                AddChatMessage(text, info.sender);
            }
        }

        [PunRPC]
        private void SendJoinedMessage(PhotonMessageInfo info)
        {
            AddJoinedRoomMessage(info.sender);
        }

        [PunRPC]
        private void SendLikeMessage(PhotonMessageInfo info)
        {
            AddLikeMessage(info.sender);
        }

        private void AddChatMessage(string text, PhotonPlayer player)
        {
            // Name and text are both escaped, so brackets typed in them are not read as NGUI
            // markup. ChatProperties wraps its own colour markup around the whole line afterwards.
            var msg = new Message(NGUIText.EscapeSymbols(player.NickName) + ": " + NGUIText.EscapeSymbols(text), player, Chat.MessageType.NORMAL);
            AddMessage(msg);
        }

        private void AddJoinedRoomMessage(PhotonPlayer player)
        {
            var msg = new Message(NGUIText.EscapeSymbols(player.NickName) + " " + I2.Loc.LocalizationManager.GetTermTranslation("Chat_joined"), player, Chat.MessageType.JOINED);
            AddMessage(msg);
        }

        private void AddLikeMessage(PhotonPlayer player)
        {
            var msg = new Message(NGUIText.EscapeSymbols(player.NickName) + " " + I2.Loc.LocalizationManager.GetTermTranslation("Chat_likedyourhorse"), player, Chat.MessageType.LIKE);
            AddMessage(msg);
        }

        private void AddLocalLikeMessage(PhotonPlayer player)
        {
            // The text names the liked player, while Player is set to the local player.
            var msg = new Message(I2.Loc.LocalizationManager.GetTermTranslation("Chat_youlikedhorse") + " " + NGUIText.EscapeSymbols(player.NickName), PhotonNetwork.player, Chat.MessageType.LIKE);
            AddMessage(msg);
        }

        private void AddMessage(Message msg)
        {
            // Uses Instance's list, which is this object's own once Awake has kept it.
            Instance.messages.Add(msg);
            // If the list gets too long, remove the first message.
            if (Instance.messages.Count > MAX_MESSAGES_TO_DISPLAY)
            {
                Instance.messages.RemoveAt(0);
            }

            // Listeners redraw from GetChatMessages, because the event carries no message data.
            if (this.NewChatMessage != null)
            { 
                this.NewChatMessage(this, EventArgs.Empty);
            }
        }

        private TimeInterval GetChatBanInterval()
        {
            // The index is clamped by IncreaseChatBanIndex, so this lookup stays in range as long
            // as the stored value was written there.
            return chatBanDurations[this.currentChatBanIndex];
        }

        private void IncreaseChatBanIndex()
        {
            this.currentChatBanIndex++;
            if (this.currentChatBanIndex >= chatBanDurations.Length)
            {
                this.currentChatBanIndex = chatBanDurations.Length - 1;
            }

            // Saved at once so the escalation level survives restarts. Nothing in this class ever
            // lowers it.
            ObscuredPrefs.SetInt(BAN_LENGTH_INDEX, this.currentChatBanIndex);
        }

        private void BanForPeriod(TimeInterval timeToBanFor)
        {
            // The lift time is based on TimeProvider.Now, the same clock that SendChatMessage and
            // CheckIfBanLifted compare against.
            switch (timeToBanFor.Unit)
            {
                case (TimeUnit.minutes):
                    this.banLiftTime = TimeProvider.Now().AddMinutes(timeToBanFor.Duration);
                    break;
                case (TimeUnit.hours):
                    this.banLiftTime = TimeProvider.Now().AddHours(timeToBanFor.Duration);
                    break;
                case (TimeUnit.days):
                    this.banLiftTime = TimeProvider.Now().AddDays(timeToBanFor.Duration);
                    break;
            }

            // Stored with "G" and read back with DateTime.Parse, both in the invariant culture, so a
            // change of the device's culture between sessions doesn't break the read.
            ObscuredPrefs.SetString(BAN_LIFT_TIME, this.banLiftTime.ToString("G", CultureInfo.InvariantCulture));

            currentlyBanned = true;
            ObscuredPrefs.SetBool("PlayerIsBanned", currentlyBanned);

            // Raised after the current ban is set, so the next offence takes the next, longer
            // entry.
            IncreaseChatBanIndex();
        }

        private void CheckIfBanLifted()
        {
            if (TimeProvider.TimeHasPassed(this.banLiftTime))
            {
                // Clearing the stored string is what stops Awake from restoring the ban next
                // session.
                ObscuredPrefs.SetString(BAN_LIFT_TIME, string.Empty);
                currentlyBanned = false;
                ObscuredPrefs.SetBool("PlayerIsBanned", currentlyBanned);
            }
        }

        private void OnJoinedRoom()
        {
            // Re-enables ban polling in Update. The RPC goes to all clients including this one,
            // which logs its own joined message.
            this.enabled = true;
            photonView.RPC("SendJoinedMessage", PhotonTargets.All);
        }

        private void OnLeftRoom()
        {
            // Disabling stops Update's ban polling. The message log is kept.
            this.enabled = false;
        }

        private void OnCreatedRoom()
        {
            this.enabled = true;
        }
    }
}
