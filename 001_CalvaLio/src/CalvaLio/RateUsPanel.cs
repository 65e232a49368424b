using System;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Asks the player to rate the game: Rate opens the rating link; either way the panel closes,
    /// raising RateUsHidden, and is removed.
    /// </summary>
    public class RateUsPanel : UIParent
    {
        #region Serialized Fields
        [SerializeField] private string rateLink;
        #endregion

        public event EventHandler<EventArgs> RateUsHidden;

        public void Rate()
        {
            Application.OpenURL(rateLink);
            Hide();
        }

        public override void Hide()
        {
            base.Hide();
            if (RateUsHidden != null)
            {
                RateUsHidden(this, EventArgs.Empty);
            }
            Destroy(gameObject);
        }
    }
}
