using I2.Loc;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Switches the label beside it between two terms, starting on the first.
    /// </summary>
    [RequireComponent(typeof(UILabel))]
    public class LabelSwitcher : MonoBehaviour
    {
        #region Serialized Fields
        [SerializeField] private string firstTerm;
        [SerializeField] private string secondTerm;
        #endregion

        private bool showingSecond;

        public void SwitchLabel()
        {
            showingSecond = !showingSecond;
            GetComponent<UILabel>().text = LocalizationManager.GetTermTranslation(showingSecond ? secondTerm : firstTerm);
        }
    }
}
