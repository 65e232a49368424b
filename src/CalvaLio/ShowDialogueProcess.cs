/*
 * Shows a tutorial dialogue message from a title term, a body term and an anchor index, copied
 * from TutorialDialogueData when constructed. Finished is raised right after showing it, without
 * waiting for the reader.
 */
using System;
using UnityEngine;

namespace CalvaLio
{
    public class ShowDialogueProcess : IProcess
    {
        private TutorialDialogue tutorialDialogue;
        private string titleTerm;
        private string dialogueTerm;
        private int anchorIndex;


        public Action Finished { get; set; }

        public ShowDialogueProcess(TutorialDialogue tutorialDialogue, TutorialDialogueData data)
        {
            this.tutorialDialogue = tutorialDialogue;
            titleTerm = data.titleTerm;
            dialogueTerm = data.bodyTerm;
            anchorIndex = data.anchorIndex;
        }

        public void Play()
        {
            tutorialDialogue.ShowMessage(titleTerm, dialogueTerm, anchorIndex);
            Finished?.Invoke();
        }

        public void ForceFinish()
        {
            // Hides the dialogue through Hide, whereas HideDialogueProcess uses CloseMessage.
            tutorialDialogue.Hide();
        }
    }
}
