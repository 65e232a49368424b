/*
 * Enables or disables one UIButton component or a list of them, then raises Finished at once.
 */
using System;
using System.Collections.Generic;

namespace CalvaLio
{
    public class ToggleButtonProcess : IProcess
    {
        private bool toggle;

        private List<UIButton> buttons = new List<UIButton>();

        public Action Finished { get; set; }

        public ToggleButtonProcess(UIButton button, bool toggle)
        {
            buttons.Add(button);
            this.toggle = toggle;
        }

        /// <summary>
        /// Copies the items, so later changes to the caller's list do not affect this process. A
        /// null list makes AddRange throw.
        /// </summary>
        public ToggleButtonProcess(List<UIButton> buttons, bool toggle)
        {
            this.buttons.AddRange(buttons);
            this.toggle = toggle;
        }

        public void Play()
        {
            foreach (var buttonElement in buttons)
            {
                buttonElement.enabled = toggle;
            }

            if (Finished != null)
            {
                Finished();
            }
        }

        /// <summary>
        /// Buttons keep whatever state Play gave them.
        /// </summary>
        public void ForceFinish()
        {

        }
    }
}
