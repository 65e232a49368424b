/*
 * Asks the player, once they are past their first calendar day of play, whether they enjoy the
 * game. The first-seen date is stored in obscured prefs on the first Start, and
 * DisplayFeedbackDialog reports whether to ask. AskForFeedback opens a dialog: "No" leads to a
 * dialog asking for an email, and "Yes" shows particles and, after a second, a rate-us panel.
 * Closing that panel grants 300 food. The "No" path and closing the rate-us panel both mark
 * feedback as given, while closing the first dialog does not.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace CalvaLio
{
    public class EarlyFeedbackAsker : MonoBehaviour
    {
        public GameObject wonParticles;
        public Transform wonParticlesSpawn;
        public GameObject rateUsPanelPrefab;
        public Supply food;

        public EventHandler<EventArgs> GivePrize;
        public EventHandler<EventArgs> FeedbackStarted;
        public EventHandler<EventArgs> RateUsShown;
        public EventHandler<EventArgs> FeedbackFinished;

        /// <summary>
        /// Spawned when "Yes" is chosen and destroyed when the rate-us panel is hidden.
        /// </summary>
        private GameObject currentParticles;

        private const string DATE_STARTED_PLAYING = "DateStartedPlaying";
        private DateTime dateStartedPlaying;

        private const string FEEDBACK_KEY = "FeedbackGiven";
        private bool feedbackGiven;

        private void Start()
        {
            this.feedbackGiven = PlayerPrefsX.GetBool(FEEDBACK_KEY, false);
            var dateStartedString = ObscuredPrefs.GetString(DATE_STARTED_PLAYING, string.Empty);
            if (string.IsNullOrEmpty(dateStartedString))
            {
                // Stored as the date only, so the dialog is allowed starting from the next
                // calendar day, not after 24 hours; in the invariant culture, so a change of the
                // device's culture doesn't break the read.
                this.dateStartedPlaying = TimeProvider.Now().Date;
                dateStartedString = this.dateStartedPlaying.ToString("G", CultureInfo.InvariantCulture);
                ObscuredPrefs.SetString(DATE_STARTED_PLAYING, dateStartedString);
            }
            else
            {
                this.dateStartedPlaying = DateTime.Parse(dateStartedString, CultureInfo.InvariantCulture);
            }
        }
        
        /// <summary>
        /// True only when feedback has not been given and the stored start date is before today's
        /// date. A player who first plays at 23:50 is asked from midnight on, ten minutes later.
        /// </summary>
        public bool DisplayFeedbackDialog()
        {
            if (this.feedbackGiven)
            { 
                return false;
            }

            if (this.dateStartedPlaying < TimeProvider.Now().Date)
            {
                return true;
            }
            else 
            {
                return false;
            }
        }

        public void AskForFeedback()
        {
            // Button 1 is "No" and button 2 is "Yes". The close button ends the flow without
            // marking feedback as given, so the question can come again in a later call.
            DialogPanel dialog = UIFramework.Instance.SpawnDialog(UIFramework.Instance.dialog1, "DialogueHeader_Hi", "DialogueBody_EnjoyingGame", icon: "heart1", btn1: "No", btn2: "Yes");
            dialog.Show();
            dialog.AddCallbackToButton1(delegate {
                ShowFeedbackDialog(dialog);
            });
            dialog.AddCallbackToButton2(delegate {
                ShowRateUsPanel(dialog);
            });
            dialog.AddCallbackToCloseButton(delegate {
                HideFeedbackDialog(dialog);
            });

            if (this.FeedbackStarted != null)
            {
                this.FeedbackStarted(this, EventArgs.Empty);
            }
        }

        void ShowFeedbackDialog(DialogPanel enjoyingGameDialog)
        {
            enjoyingGameDialog.Hide();
            SoundManager.Instance.PlayForwardButton();
            // Marked at once, before the follow-up dialog is dismissed.
            SetFeedbackGiven();
            var dialog = UIFramework.Instance.SpawnDialog(UIFramework.Instance.dialog3, "DialogueHeader_Sorry", "DialogueBody_SendEmail", icon: "heart1", btn1: "Ok");
            dialog.Show();
            dialog.AddCallbackToButton1(delegate {
                HideFeedbackDialog(dialog);
            });
        }
        
        void HideFeedbackDialog(DialogPanel feedbackDialog)
        {
            feedbackDialog.Hide();
            SoundManager.Instance.PlayBackButton();
            this.FeedbackFinished(this, EventArgs.Empty);
        }

        void ShowRateUsPanel(DialogPanel enjoyingGameDialog)
        {
            enjoyingGameDialog.Hide();
            SoundManager.Instance.PlayForwardButton();

            currentParticles = Instantiate(wonParticles, this.wonParticlesSpawn.transform.position, Quaternion.identity);
            SoundManager.Instance.PlayLevelUp();
            // The panel waits one second in the coroutine, which gives the particles and level-up
            // sound time to play first.
            StartCoroutine(ShowRateUsDelay());
        }

        IEnumerator ShowRateUsDelay()
        {
            yield return new WaitForSeconds(1f);
            
            var rateUsPanel = NGUITools.AddChild(UIFramework.Instance.uiRoot, rateUsPanelPrefab).GetComponent<RateUsPanel>();
            // The reward and the particle cleanup are tied to the panel closing, not to it
            // opening.
            rateUsPanel.RateUsHidden += RateUsHidden;
            rateUsPanel.Show();

            // Wait until animation is done.
            yield return new WaitForSeconds(2f);
            // Raised two seconds after the panel is shown.
            if (this.RateUsShown != null)
            {
                this.RateUsShown(this, EventArgs.Empty);
            }
        }

        void RateUsHidden(object sender, EventArgs args)
        {
            SoundManager.Instance.PlayBackButton();
            Destroy(currentParticles);
            currentParticles = null;

            const int rateUsFoodBonus = 300;
            // Granted every time RateUsHidden fires for a panel subscribed here.
            food.AddSupply(rateUsFoodBonus);
            SetFeedbackGiven();
        }

        void SetFeedbackGiven()
        {
            this.feedbackGiven = true;
            // Persisted in PlayerPrefs, so DisplayFeedbackDialog returns false in later sessions
            // as well.
            PlayerPrefsX.SetBool(FEEDBACK_KEY, feedbackGiven);
        }
    }
}
