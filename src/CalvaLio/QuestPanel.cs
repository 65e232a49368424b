namespace CalvaLio
{
    using I2.Loc;
    using UnityEngine;

    /// <summary>
    /// One quest in the quest grid: what to do, the progress, the XP it gives, and its claim button
    /// once done or its go button until then.
    /// </summary>
    public class QuestPanel : MonoBehaviour
    {
        #region Serialized Fields
        [SerializeField] private DynamicLocalizedUILabel descriptionLabel;
        [SerializeField] private UILabel progressLabel;
        [SerializeField] private DynamicLocalizedUILabel xpLabel;
        #endregion

        public UIButton claimButton;
        public UIButton goButton;

        /// <summary>
        /// Fills the "Quest_" term of the quest's type with the AMOUNT to do and its TARGET: the
        /// animal, the prey, the wolf's name or the evolution level.
        /// </summary>
        public void SetQuest(Quest quest, int xp)
        {
            string target;
            if (quest is BattleDailyQuest)
            {
                target = ((BattleDailyQuest)quest).AnimalToBattle.ToString();
            }
            else if (quest is HuntDailyQuest)
            {
                target = ((HuntDailyQuest)quest).AnimalToHunt.ToString();
            }
            else if (quest is CharLevelQuest)
            {
                target = ((CharLevelQuest)quest).Character.Data.Name;
            }
            else
            {
                target = ((BreedQuest)quest).EvolutionLevelReq.ToString();
            }
            descriptionLabel.SetTextFromTerm(new[]
            {
                new LocalizationParamsManager.ParamValue("AMOUNT", quest.ReqQuantity.ToString()),
                new LocalizationParamsManager.ParamValue("TARGET", target)
            }, "Quest_" + quest.Type);
            progressLabel.text = quest.Progress + "/" + quest.ReqQuantity;
            xpLabel.SetTextFromTerm(new LocalizationParamsManager.ParamValue("XP", xp.ToString()), "QuestXP");

            bool done = quest.Progress >= quest.ReqQuantity;
            claimButton.gameObject.SetActive(done);
            goButton.gameObject.SetActive(!done);
        }
    }
}
