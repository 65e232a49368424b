/*
 * Looks up the scene's tutorial events, set in the inspector, by their eventName and reports their
 * state or starts one; every lookup goes through GetTutorialEvent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio.Data
{
    /// <summary>
    /// The scene's tutorial events, found by name.
    /// </summary>
    public class TutorialEventHolder : MonoBehaviour
    {
        #region Serialized Fields
        [SerializeField] private List<TutorialEvent> tutorialEvents = new List<TutorialEvent>();
        #endregion

        public TutorialEvent GetTutorialEvent(string eventName)
        {
            // The first event with a matching name wins; an unknown name gives null, which the
            // methods below dereference, so names must exist.
            return tutorialEvents.Find(tutorialEvent => tutorialEvent.eventName == eventName);
        }

        public TutorialEvent StartEvent(string eventName)
        {
            TutorialEvent tutorialEvent = GetTutorialEvent(eventName);
            tutorialEvent.Play();
            return tutorialEvent;
        }

        /// <summary>
        /// True once every event in the holder is complete.
        /// </summary>
        public bool GetTutorialCompletionStatus()
        {
            // An empty list counts as complete.
            return tutorialEvents.TrueForAll(tutorialEvent => tutorialEvent.IsComplete);
        }

        public bool GetEventCompletionStatus(string eventName)
        {
            return GetTutorialEvent(eventName).IsComplete;
        }

        public bool CheckIfEventIsDirty(string eventName)
        {
            return GetTutorialEvent(eventName).IsDirty;
        }
    }
}
