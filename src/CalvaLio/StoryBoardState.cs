using System;
using CalvaLio.Dialogue;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The story-board state: entering it plays its cutscene and raises StoryboardStarted; the
    /// state ends with the cutscene, and it cannot be entered again while it lasts.
    /// </summary>
    public class StoryBoardState : MonoBehaviour
    {
        #region Serialized Fields
        [SerializeField] private CutsceneController cutsceneController;
        [SerializeField] private Cutscene cutscene;
        #endregion

        public event Action StoryboardStarted;

        private StateNames state = StateNames.Normal;

        public void EnterState()
        {
            if (state == StateNames.StoryBoard)
            {
                return;
            }
            state = StateNames.StoryBoard;
            cutsceneController.CutsceneFinished += ExitState;
            cutsceneController.PlayCutscene(cutscene);
            if (StoryboardStarted != null)
            {
                StoryboardStarted();
            }
        }

        private void ExitState()
        {
            cutsceneController.CutsceneFinished -= ExitState;
            state = StateNames.Normal;
        }
    }
}
