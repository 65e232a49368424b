/*
 * Steps through a Conversation's lines, writing each line's speaker and text terms into two
 * labels; NextLine advances and ends after the last line, while SkipConversation ends at once.
 * StartConversation must come first, since the others read the conversation it sets.
 */
using System;
using UnityEngine;

namespace CalvaLio.Dialogue
{
    /// <summary>
    /// Shows a conversation one line at a time; the player moves on line by line, or skips the
    /// rest unless the conversation is unskippable. Hides and raises ConversationFinished after
    /// the last line.
    /// </summary>
    public class DialogueUI : UIParent
    {
        #region Serialized Fields
        [SerializeField] private DynamicLocalizedUILabel speakerLabel;
        [SerializeField] private DynamicLocalizedUILabel lineLabel;
        [SerializeField] private GameObject skipButton;
        #endregion

        public event EventHandler ConversationFinished;

        private Conversation conversation;
        private int lineIndex;

        public void StartConversation(Conversation conversation, bool unskippable)
        {
            this.conversation = conversation;
            lineIndex = 0;
            Show();
            skipButton.SetActive(!unskippable);
            ShowLine();
        }

        public void NextLine()
        {
            // With three lines, a NextLine at index 2 moves to 3, which is past the end, so the
            // conversation ends instead of showing a line.
            lineIndex++;
            if (lineIndex < conversation.lines.Length)
            {
                ShowLine();
            }
            else
            {
                EndConversation();
            }
        }

        public void SkipConversation()
        {
            EndConversation();
        }

        private void ShowLine()
        {
            speakerLabel.SetTextFromTerm(conversation.lines[lineIndex].speakerTerm);
            lineLabel.SetTextFromTerm(conversation.lines[lineIndex].term);
        }

        private void EndConversation()
        {
            Hide();
            if (ConversationFinished != null)
            {
                ConversationFinished(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Polled by callers to notice a line change; it is not reset when the conversation ends.
        /// </summary>
        public int LineIndex
        {
            get { return lineIndex; }
        }
    }
}
