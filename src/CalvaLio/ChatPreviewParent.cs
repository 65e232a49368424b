/*
 * Shows the last few chat lines in a small preview label and lets the player slide the preview in
 * and out. In Start it subscribes to Chat's NewChatMessage. While the preview is shown, each new
 * message plays the notification sound and rebuilds the label from the newest messages backwards
 * until three rendered lines are reached. Players not marked over 13 get their preview moved out
 * in Awake, and only the chat-open button is moved in when the parent's children show.
 */
using System.Text.RegularExpressions;
using UnityEngine;

namespace CalvaLio
{
    public class ChatPreviewParent : UIParent
    {
        [Tooltip("The UI label for displaying the latest chat message/s.")]
        public UILabel latestMessages;

        [Tooltip("The parent of the chat elements that can be shown/hidden.")]
        public Transform chatShownParent;
        [Tooltip("The button used to show/hide certain chat elements.")]
        public UIButton showHideChatButton;

        [Tooltip("The chat properties to use.")]
        public ChatProperties chatProperties;

        [Tooltip("The chat popup window.")]
        public ChatUI chatWindow;

        public Transform chatOpenButton;
        public Transform chatPreviewParent;
        public Transform hideButton;

        /// <summary>
        /// Counted on NGUI's wrapped text, so one long message can fill all three lines by itself.
        /// </summary>
        private const int LATEST_MSG_MAX_LINES = 3;

        private ButtonChecks chatShownButtonChecks;
        private LabelSwitcher showHideLabelSwitcher;

        /// <summary>
        /// Toggled by SwitchShowHideChatElements. While false, new messages neither update the
        /// label nor play the sound.
        /// </summary>
        private bool latestChatMessagesShown = true;
        private bool canShowChat = true;

        protected override void Awake()
        {
            base.Awake();

            this.chatShownButtonChecks = this.chatShownParent.GetComponent<ButtonChecks>();
            this.showHideLabelSwitcher = this.showHideChatButton.transform.GetChild(0).GetComponent<LabelSwitcher>();

            this.canShowChat = PlayerPrefsX.GetBool("PlayerOver13");
            if (!this.canShowChat)
            {
                // Under-13 players start with the preview and its hide button moved out.
                HideChildren(false);
            }
        }

        protected override void Start()
        {
            base.Start();

            // Subscribed in Start, after Chat's Awake has set Chat.Instance.
            Chat.Instance.NewChatMessage += OnNewChatMessage;
            UpdateLatestMessages();
        }

        protected override void ShowChildren()
        {
            if (this.canShowChat)
            {
                // Refreshed before moving in, because messages that arrived while hidden did not
                // update the label.
                UpdateLatestMessages();
                UIFramework.Instance.MoveInChildren(this.chatShownParent.parent, 0.25f);
            }
            else
            {
                UIFramework.Instance.MoveInChildren(this.chatShownParent.parent, 0.25f, this.chatOpenButton);
            }
        }

        protected override void HideChildren()
        {
            HideChildren(true);
        }

        private void HideChildren(bool includingChatPreview)
        {
            if (includingChatPreview)
            {
                UIFramework.Instance.MoveOutChildren(this.chatShownParent.parent);
            }
            else
            {
                UIFramework.Instance.MoveOutChildren(this.chatShownParent.parent, this.chatPreviewParent, this.hideButton);
            }
        }

        public void SwitchShowHideChatElements()
        {
            if (this.latestChatMessagesShown)
            {
                UIFramework.Instance.MoveOutChildren(this.chatShownParent);
                this.chatShownParent.GetComponent<ButtonChecks>().disableButton = true;
            }
            else
            {
                this.chatShownParent.GetComponent<ButtonChecks>().disableButton = false;
                this.chatShownParent.gameObject.SetActive(true);
                UIFramework.Instance.MoveInChildren(this.chatShownParent, 0.25f);
            }

            // Label and flag flip together, so the button text follows the shown or hidden state.
            this.showHideLabelSwitcher.SwitchLabel();
            this.latestChatMessagesShown = !this.latestChatMessagesShown;

            SoundManager.Instance.PlayForwardButton();
        }

        private void OnNewChatMessage(System.Object sender, System.EventArgs args)
        {
            if (this.latestChatMessagesShown)
            {
                SoundManager.Instance.PlayOnce(this.chatProperties.chatNotificationSound);
                UpdateLatestMessages();
            }
        }

        /// <summary>
        /// Walks from the newest message back, prepending each formatted line. After each step it
        /// assigns the label and counts the line breaks in processedText, which includes NGUI's
        /// wrapping. Three one-line messages give 1, 2 and then 3 lines and stop. A message that
        /// wraps to three lines stops the walk right after itself.
        /// </summary>
        private void UpdateLatestMessages()
        {
            string latestMessage = string.Empty;
            System.Collections.Generic.List<Chat.Message> chatMessages = Chat.Instance.GetChatMessages();
            int lineCount = 0;

            for (int i = chatMessages.Count - 1; i >= 0; i--)
            {
                if (string.IsNullOrEmpty(latestMessage))
                {
                    latestMessage = this.chatProperties.CreateFormattedMessage(chatMessages[i]);
                }
                else
                {
                    latestMessage = this.chatProperties.CreateFormattedMessage(chatMessages[i]) + System.Environment.NewLine + latestMessage;
                }

                this.latestMessages.text = latestMessage;
                string msgText = this.latestMessages.processedText;
                // Line breaks plus one is the rendered line count, so text wrapped as "a\nb"
                // counts 2.
                lineCount = Regex.Matches(msgText, "(\r\n?|\n)").Count + 1;

                // The message that reached the limit is kept. Two lines followed by a two-line
                // message leaves four lines in the label.
                if (lineCount >= LATEST_MSG_MAX_LINES)
                {
                    break;
                }
            }
            // Assigned again for the empty-log case, where the loop never runs and the label is
            // cleared.
            this.latestMessages.text = latestMessage;
        }
    }
}
