/*
 * Decides at scene start whether the main-scene tutorial runs, reading a plain PlayerPrefs mode
 * string and obscured prefs. When the tutorial should not run, or is already done, the controller
 * destroys itself and the skip button. In the done cases it first force-completes the
 * "tutorialmainscene" event with ChangeToGameMode subscribed, so the mode switches to "Game" and
 * TutorialComplete fires. Otherwise it starts that event only when the holder does not report it
 * dirty and the player name is set. SkipTutorial force-completes the same event and resets the
 * main UI.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using CalvaLio.Data;

namespace CalvaLio
{
    public class MainSceneEventController : MonoBehaviour
    {
        /// <summary>
        /// Raised last by SkipTutorial, after the UI reset. It can be set only from within the
        /// assembly.
        /// </summary>
        public System.Action TutorialSkipped { get; internal set; }

        [SerializeField] private TutorialEventHolder eventHolder;

        private bool canStartTutorialOnLoad;
        private bool allTutorialsComplete;
        private bool raceTutorialComplete;

        [SerializeField] private OversightModel oversightModel;
        [SerializeField] private MainSceneUIManager mainUI;

        [SerializeField] private GameObject tutorialSkipButton;

        #region callback
        public delegate void OnTutorialComplete(TutorialEvent tutorialEvent);
        /// <summary>
        /// Receives the completed event from ChangeToGameMode; this can be null when the sender was
        /// not a TutorialEvent.
        /// </summary>
        public event OnTutorialComplete TutorialComplete;
        #endregion

        private void Start()
        {
            tutorialSkipButton.SetActive(false);

            // Without a stored "Mode", canStartTutorialOnLoad stays false and the controller
            // destroys itself just below.
            if (PlayerPrefs.HasKey("Mode"))
            {
                canStartTutorialOnLoad = PlayerPrefs.GetString("Mode").Equals("Tutorial");
            }

            if (!canStartTutorialOnLoad)
            {
                // Destroy takes effect after this frame, so the return is what stops the remaining
                // checks from running.
                Destroy(gameObject);
                Destroy(tutorialSkipButton);
                return;
            }

            // Already complete: force-complete so ChangeToGameMode runs and leaves tutorial mode.
            if (ObscuredPrefs.GetBool("TutorialIsComplete", false))
            {
                TutorialEvent tutorialEvent = eventHolder.GetTutorialEvent("tutorialmainscene");

                tutorialEvent.EventCompleted += ChangeToGameMode;
                tutorialEvent.ForceComplete();

                Destroy(gameObject);
                Destroy(tutorialSkipButton);

                return;
            }

            // Takes the same force-complete path when the holder reports the whole tutorial
            // complete or the partially-complete flag is set.
            if (eventHolder.GetTutorialCompletionStatus() || PlayerPrefsX.GetBool("TutorialPartiallyComplete"))
            {
                TutorialEvent tutorialEvent = eventHolder.GetTutorialEvent("tutorialmainscene");

                tutorialEvent.EventCompleted += ChangeToGameMode;
                tutorialEvent.ForceComplete();

                Destroy(gameObject);
                Destroy(tutorialSkipButton);

                return;
            }

            raceTutorialComplete = ObscuredPrefs.GetBool("RacingTutorialComplete");

            // The event is already completed but the tutorial is not flagged complete:
            // ClearPlayerPrefs is called on the oversight model, and the object stays alive with
            // nothing subscribed.
            if (eventHolder.GetEventCompletionStatus("tutorialmainscene"))
            {
                oversightModel.ClearPlayerPrefs();
                return;
            }

            // Runs on a fresh run only: a dirty event or an unset player name falls to the else
            // branch. The TutorialIsDirty obscured pref is set right after the event starts.
            if (!eventHolder.CheckIfEventIsDirty("tutorialmainscene") && PlayerPrefsX.GetBool("PlayerNameSet"))
            {
                TutorialEvent tutorialEvent = eventHolder.StartEvent("tutorialmainscene");
                tutorialEvent.EventCompleted += ChangeToGameMode;
                ObscuredPrefs.SetBool("TutorialIsDirty", true);
            }
            else
            {
                oversightModel.ClearPlayerPrefs();
                return;
            }
        }

        /// <summary>
        /// ChangeToGameMode runs from this ForceComplete only if Start subscribed it on this load.
        /// Either way the skip button is destroyed, the main UI reset, and then TutorialSkipped
        /// raised.
        /// </summary>
        public void SkipTutorial()
        {
            eventHolder.GetTutorialEvent("tutorialmainscene").ForceComplete();

            Destroy(tutorialSkipButton);

            RepairScene();

            if (TutorialSkipped != null)
            {
                TutorialSkipped();
            }
        }

        private void RepairScene()
        {
            mainUI.ResetUI();
        }

        /// <summary>
        /// Handler for EventCompleted. Saving mode "Game" and TutorialIsComplete makes the next
        /// Start return early and destroy this object.
        /// </summary>
        private void ChangeToGameMode(object sender, EventArgs args)
        {
            // The as cast yields null for a sender that is not a TutorialEvent, and that null is
            // what TutorialComplete receives.
            TutorialEvent tutorialEvent = sender as TutorialEvent;
            PlayerPrefs.SetString("Mode", "Game");
            ObscuredPrefs.SetBool("TutorialIsComplete", true);
            Destroy(tutorialSkipButton);

            if (TutorialComplete != null)
            {
                TutorialComplete(tutorialEvent);
            }
        }
    }
}
