using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Shows one of the main scene's views at a time.
    /// </summary>
    public class MainSceneUIManager : MonoBehaviour
    {
        public static MainSceneUIManager Instance;

        #region Serialized Fields
        [SerializeField] private List<UIView> views = new List<UIView>();
        #endregion

        public UIView CurrentView { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
            ResetUI();
        }

        public UIView GetView(ViewNames viewName)
        {
            return views.Find(view => view.viewName == viewName);
        }

        /// <summary>
        /// Hides the current view and shows the named one, with the button sound when asked.
        /// </summary>
        public void ChangeView(ViewNames viewName, bool playSound = true)
        {
            CurrentView.Hide();
            CurrentView = GetView(viewName);
            CurrentView.Show();
            if (playSound)
            {
                SoundManager.Instance.PlayForwardButton();
            }
        }

        /// <summary>
        /// Back to the main view, every other view hidden.
        /// </summary>
        public void ResetUI()
        {
            foreach (UIView view in views)
            {
                if (view.viewName != ViewNames.Main)
                {
                    view.Hide();
                }
            }
            CurrentView = GetView(ViewNames.Main);
            CurrentView.Show();
        }
    }
}
