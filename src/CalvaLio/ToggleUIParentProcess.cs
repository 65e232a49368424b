/*
 * Shows or hides each given UIParent and then raises Finished once for the whole set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
    public class ToggleUIParentProcess : IProcess
    {
        private bool toggle;
        private List<UIParent> uiParents = new List<UIParent>();

        public Action Finished { get; set; }

        public ToggleUIParentProcess(UIParent parentToToggle, bool toggle)
        {
            uiParents.Add(parentToToggle);
            this.toggle = toggle;
        }

        public ToggleUIParentProcess(List<UIParent> parentsToToggle, bool toggle)
        {
            // The items are copied from the caller's list, so later changes to that list are not
            // seen.
            uiParents.AddRange(parentsToToggle);
            this.toggle = toggle;
        }

        public void Play()
        {
            foreach(var parent in uiParents)
            {
                // CanShow is set first, so Show and Hide run with the new flag already in place.
                parent.CanShow = toggle;

                if (toggle)
                {
                    parent.Show();
                }
                else
                {
                    parent.Hide();
                }
            }

            if (Finished != null)
            {
                Finished();
            }
        }

        /// <summary>
        /// Does nothing; the parents keep the state Play gave them.
        /// </summary>
        public void ForceFinish()
        {

        }
    }
}
