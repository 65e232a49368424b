using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// A dialog spawned by UIFramework.SpawnDialog: header, body, icon and up to two buttons and a
    /// close button, whose callbacks its caller adds; it is used once, so hiding it removes it.
    /// </summary>
    public class DialogPanel : UIParent
    {
        #region Serialized Fields
        [SerializeField] private DynamicLocalizedUILabel header;
        [SerializeField] private DynamicLocalizedUILabel body;
        [SerializeField] private UISprite icon;
        [SerializeField] private UIButton button1;
        [SerializeField] private DynamicLocalizedUILabel button1Label;
        [SerializeField] private UIButton button2;
        [SerializeField] private DynamicLocalizedUILabel button2Label;
        [SerializeField] private UIButton closeButton;
        #endregion

        /// <summary>
        /// Sets the texts from their terms; a one-button dialog has no second label.
        /// </summary>
        public void SetContent(string headerTerm, string bodyTerm, string iconName, string button1Term, string button2Term)
        {
            header.SetTextFromTerm(headerTerm);
            body.SetTextFromTerm(bodyTerm);
            icon.spriteName = iconName;
            button1Label.SetTextFromTerm(button1Term);
            if (button2Label != null)
            {
                button2Label.SetTextFromTerm(button2Term);
            }
        }

        public void AddCallbackToButton1(EventDelegate.Callback callback)
        {
            EventDelegate.Add(button1.onClick, callback);
        }

        public void AddCallbackToButton2(EventDelegate.Callback callback)
        {
            EventDelegate.Add(button2.onClick, callback);
        }

        public void AddCallbackToCloseButton(EventDelegate.Callback callback)
        {
            EventDelegate.Add(closeButton.onClick, callback);
        }

        public override void Hide()
        {
            base.Hide();
            Destroy(gameObject);
        }
    }
}
