using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The tutorial's message box: a localized title and body shown at one of its anchors.
    /// </summary>
    public class TutorialDialogue : UIParent
    {
        #region Serialized Fields
        [SerializeField] private DynamicLocalizedUILabel titleLabel;
        [SerializeField] private DynamicLocalizedUILabel bodyLabel;
        [SerializeField] private Transform[] anchors;
        #endregion

        public void ShowMessage(string titleTerm, string bodyTerm, int anchorIndex)
        {
            titleLabel.SetTextFromTerm(titleTerm);
            bodyLabel.SetTextFromTerm(bodyTerm);
            transform.position = anchors[anchorIndex].position;
            Show();
        }

        public void CloseMessage()
        {
            Hide();
        }
    }
}
