namespace CalvaLio
{
    using UnityEngine;

    /// <summary>
    /// The mark on the quests button, shown while a quest waits to be claimed.
    /// </summary>
    public class QuestNotifier : MonoBehaviour
    {
        #region Serialized Fields
        [SerializeField] private QuestController questController;
        [SerializeField] private GameObject notification;
        #endregion

        public void ShowNotificationIfPending()
        {
            QuestModel model = questController.QuestsModel;
            notification.SetActive(model.GetCurrentUnclaimedQuests().Exists(quest => model.IsQuestClaimable(quest.Index)));
        }
    }
}
