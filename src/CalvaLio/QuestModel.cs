/*
 * Quest state is kept as three parallel int arrays indexed by Quest.Index, loaded in the
 * constructor and written back whole on each save. A subclass gives the key prefix and fills
 * currentQuestList. ClaimQuest flags the slot, saves, awards XP and raises OnQuestClaimed.
 * CheckQuantityMet stores progress, saves and raises OnQuestProgressed. ClearQuestPrefs resets all
 * three arrays.
 */
namespace CalvaLio
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The player's current quests. Each of the five slots' required quantity, progress and
    /// claimed flag is kept in PlayerPrefs under PrefsPrefix; a claim gives the player the quest's XP.
    /// </summary>
    public abstract class QuestModel
    {
        /// <summary>
        /// Every Quest.Index must be from 0 to 4, since it indexes each array directly.
        /// </summary>
        protected const int NUM_SLOTS = 5;

        // player prefs
        private const string REQ_QUANTITIES = "ReqQuantities";
        private const string PROGRESS = "Progress";
        private const string CLAIMED = "Claimed";

        protected List<Quest> currentQuestList = new List<Quest>();
        protected int currentPlayerLevel;
        protected int[] reqQuantities;
        protected int[] currentProgress;
        protected OversightModel oversightModel;
        /// <summary>
        /// In claimed, 0 marks an unclaimed slot and 1 a claimed one.
        /// </summary>
        private int[] claimed;

        public event EventHandler<EventArgs> OnNewQuests;
        public event EventHandler<IntIdEventArgs> OnQuestClaimed;
        public event EventHandler<EventArgs> OnQuestProgressed;

        protected QuestModel(OversightModel oversightModel)
        {
            this.oversightModel = oversightModel;
            // The level is cached here at construction. ClaimQuest reads the live level instead.
            currentPlayerLevel = oversightModel.PlayerXpBank.PlayerLevel;
            // PrefsPrefix is read inside the base constructor, so a subclass's override must not
            // depend on fields that its own constructor sets.
            reqQuantities = PlayerPrefsUtility.GetIntArray(PrefsPrefix + REQ_QUANTITIES, 0, NUM_SLOTS);
            currentProgress = PlayerPrefsUtility.GetIntArray(PrefsPrefix + PROGRESS, 0, NUM_SLOTS);
            claimed = PlayerPrefsUtility.GetIntArray(PrefsPrefix + CLAIMED, 0, NUM_SLOTS);
            // This runs before the subclass constructor body, so the list it builds can only use
            // state already set by this point.
            SetCurrentQuestList();
        }

        protected abstract string PrefsPrefix { get; }

        protected abstract void SetCurrentQuestList();

        protected void ClearQuestPrefs()
        {
            // The arrays are passed by ref, so the helper may replace these fields with new
            // arrays.
            PlayerPrefsUtility.ClearIntArray(ref reqQuantities, PrefsPrefix + REQ_QUANTITIES);
            PlayerPrefsUtility.ClearIntArray(ref currentProgress, PrefsPrefix + PROGRESS);
            PlayerPrefsUtility.ClearIntArray(ref claimed, PrefsPrefix + CLAIMED);
        }

        protected void SaveCurrentQuestsToPrefs()
        {
            // Only the slots of listed quests are copied. Other slots keep their stored values,
            // and claimed is written unchanged.
            foreach (Quest quest in currentQuestList)
            {
                reqQuantities[quest.Index] = quest.ReqQuantity;
                currentProgress[quest.Index] = quest.Progress;
            }
            PlayerPrefsX.SetIntArray(PrefsPrefix + REQ_QUANTITIES, reqQuantities);
            PlayerPrefsX.SetIntArray(PrefsPrefix + PROGRESS, currentProgress);
            PlayerPrefsX.SetIntArray(PrefsPrefix + CLAIMED, claimed);
        }

        protected int GetNumClaimedQuests()
        {
            // For example, 5 listed quests with 2 still unclaimed gives 3 claimed.
            return currentQuestList.Count - GetCurrentUnclaimedQuests().Count;
        }

        protected void RaiseOnNewQuests()
        {
            if (OnNewQuests != null)
            {
                OnNewQuests(this, EventArgs.Empty);
            }
        }

        public List<Quest> GetCurrentUnclaimedQuests()
        {
            return currentQuestList.FindAll(quest => claimed[quest.Index] == 0);
        }

        public bool IsQuestClaimable(int questIndex)
        {
            Quest quest = currentQuestList.Find(q => q.Index == questIndex);
            // Claimable means unclaimed with progress at the requirement, for example progress 3
            // of 3.
            return claimed[questIndex] == 0 && quest.Progress >= quest.ReqQuantity;
        }

        public void ClaimQuest(int questIndex)
        {
            if (!IsQuestClaimable(questIndex))
            {
                // A second claim of the same slot returns here, so its XP is given only once.
                return;
            }
            claimed[questIndex] = 1;
            SaveCurrentQuestsToPrefs();
            // The XP amount comes from the player's level at claim time, after the claim is saved.
            oversightModel.PlayerXpBank.AddXP(DifficultyCurves.GetXpPerQuest(oversightModel.PlayerXpBank.PlayerLevel));
            if (OnQuestClaimed != null)
            {
                OnQuestClaimed(this, new IntIdEventArgs(questIndex));
            }
        }

        /// <summary>
        /// Sets the quest's progress to the quantity done (at most the quantity required, when the
        /// quest becomes claimable) and saves it.
        /// </summary>
        public void CheckQuantityMet(Quest quest, int quantity)
        {
            // This sets progress rather than adding to it. With 5 required, a quantity of 7 stores
            // 5 and a quantity of 2 stores 2, so a lower quantity lowers progress.
            quest.Progress = Mathf.Min(quantity, quest.ReqQuantity);
            SaveCurrentQuestsToPrefs();
            if (OnQuestProgressed != null)
            {
                OnQuestProgressed(this, EventArgs.Empty);
            }
        }
    }
}
