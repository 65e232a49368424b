using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Turns off the buttons below it while disableButton is set, so hidden elements can't be
    /// pressed.
    /// </summary>
    public class ButtonChecks : MonoBehaviour
    {
        public bool disableButton
        {
            set
            {
                foreach (UIButton button in GetComponentsInChildren<UIButton>(true))
                {
                    button.isEnabled = !value;
                }
            }
        }
    }
}
