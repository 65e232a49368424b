using System;
using System.Collections;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The main scene's model: the player's selected wolf and its transform in the world, the
    /// player's experience, and notices to the player.
    /// </summary>
    public class OversightModel : MonoBehaviour
    {
        private const string SELECTED_WOLF_KEY = "SelectedWolf";

        public static OversightModel instance;

        public PlayerXpBank PlayerXpBank { get; private set; } = new PlayerXpBank();

        public Transform CurrentWolfTransform { get; private set; }

        /// <summary>
        /// The wolf the player has chosen; the first of the player's wolves until one is chosen.
        /// </summary>
        public CharacterEntity SelectedWolf
        {
            get
            {
                CharacterEntity selected = CharacterManager.Instance.GetCharacter(new CharEntityID(PlayerPrefs.GetInt(SELECTED_WOLF_KEY, 0)));
                return selected ?? CharacterManager.Instance.GetAllCharacters()[0];
            }
            set
            {
                PlayerPrefs.SetInt(SELECTED_WOLF_KEY, value.ID.Value);
            }
        }

        private void Awake()
        {
            instance = this;
        }

        public void SetCurrentWolfTransform(Transform wolfTransform)
        {
            CurrentWolfTransform = wolfTransform;
        }

        public void ShowInfo(string text)
        {
            UIFramework.Instance.ShowInfo(text);
        }

        public void ClearPlayerPrefs()
        {
            PlayerPrefsUtility.ClearPlayerPrefs();
        }

        public EarlyFeedbackAsker earlyFeedbackAsker;

        /// <summary>
        /// Waits a frame, so the asker has read its saved state in its own Start, then asks for
        /// feedback when the asker says it is time.
        /// </summary>
        private IEnumerator Start()
        {
            yield return null;
            earlyFeedbackAsker.FeedbackFinished += FeedbackFinished;
            if (earlyFeedbackAsker.DisplayFeedbackDialog())
            {
                earlyFeedbackAsker.AskForFeedback();
            }
        }

        private void FeedbackFinished(object sender, EventArgs args)
        {
            earlyFeedbackAsker.FeedbackFinished -= FeedbackFinished;
        }

        public void ShowHorseLevelQuestInfo()
        {
            ShowInfo(I2.Loc.LocalizationManager.GetTermTranslation("HorseLevelQuestInfo"));
        }
    }
}
