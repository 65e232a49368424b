/*
 * Popup window with the full chat log and the input box. SendChat passes the input to
 * Chat.SendChatMessage, shows any returned notice as an info popup, and clears the input either
 * way. The log label is rebuilt from every stored message on start, on each show, and on each
 * NewChatMessage while the window is showing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
    public class ChatUI : PopupWindow
    {
        [Tooltip("The chat message log text in the chat window.")]
        public UILabel chatLogText;
        [Tooltip("The UI input used to enter chat messages.")]
        public UIInput chatInput;

        [Tooltip("The chat properties to use.")]
        public ChatProperties chatProperties;

        private bool canShowChat = true;

        protected override void Awake()
        {
            base.Awake();

            this.canShowChat = PlayerPrefsX.GetBool("PlayerOver13");
        }

        protected override void Start()
        {
            base.Start();

            Chat.Instance.NewChatMessage += OnNewChatMessage;
            UpdateChatMessages();
        }

        protected override void ShowChildren()
        {
            base.ShowChildren();
            UpdateChatMessages();
        }

        protected override void HideChildren()
        {
            base.HideChildren();
        }

        public void SendChat()
        {
            // Empty input is ignored and left in place. Whitespace-only text still goes to Chat.
            if (string.IsNullOrEmpty(chatInput.value))
            {
                return;
            }

            string errorMessage = Chat.Instance.SendChatMessage(chatInput.value);
            if (errorMessage != Chat.NO_INFO_MESSAGE)
            {
                UIFramework.Instance.ShowInfo(errorMessage);
            }
            chatInput.value = string.Empty;
        }

        private void OnNewChatMessage(System.Object sender, System.EventArgs args)
        {
            if (this.showing)
            {
                UpdateChatMessages();
            }
        }

        /// <summary>
        /// Oldest message first, each line ending with a newline, so the label has a trailing empty
        /// line. There are at most twenty messages because Chat trims its list.
        /// </summary>
        private void UpdateChatMessages()
        {
            List<Chat.Message> chatMessages = Chat.Instance.GetChatMessages();
            string newChatMessageText = string.Empty;
            for (int i = 0; i < chatMessages.Count; i++)
            {
                newChatMessageText = newChatMessageText + this.chatProperties.CreateFormattedMessage(chatMessages[i]) + System.Environment.NewLine;
            }

            this.chatLogText.text = newChatMessageText;
        }
    }
}
