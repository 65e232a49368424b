using System;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Asks the player to rate the game; when it closes it raises RateUsHidden and is removed.
    /// </summary>
    public class RateUsPanel : UIParent
    {
        public event EventHandler<EventArgs> RateUsHidden;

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
