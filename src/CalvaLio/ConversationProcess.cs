using System;
using CalvaLio.Dialogue;

namespace CalvaLio
{
    public class ConversationProcess : IProcess
    {
        private DialogueUI dialoguePopup;
        private CalvaLio.Dialogue.Conversation conversation;

        public Action Finished { get; set; }

        public ConversationProcess(DialogueUI dialoguePopup, CalvaLio.Dialogue.Conversation conversation)
        {
            this.dialoguePopup = dialoguePopup;
            this.conversation = conversation;
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// Subscribes after starting, so a conversation finishing synchronously would not raise
        /// Finished. Subscribed once however often it plays, and only until the conversation ends.
        /// </summary>
        public virtual void Play()
        {
            dialoguePopup.StartConversation(conversation, false);
            dialoguePopup.ConversationFinished -= RaiseConversationFinished;
            dialoguePopup.ConversationFinished += RaiseConversationFinished;
        }

        private void RaiseConversationFinished(object sender, EventArgs args)
        {
            dialoguePopup.ConversationFinished -= RaiseConversationFinished;
            if (Finished != null)
            {
                Finished();
            }
        }

        public void ForceFinish()
        {

        }
    }
}
