/*
 * Works as a scene singleton. Awake stores the component in Instance, and each Play method passes
 * one inspector-set clip to PlayOnce.
 */
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Plays the game's sounds; there is no audio device here, so each sound played is written to
    /// the log.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        public static SoundManager Instance;

        #region Serialized Fields
        [SerializeField] private AudioClip forwardButton;
        [SerializeField] private AudioClip backButton;
        [SerializeField] private AudioClip levelUp;
        [SerializeField] private AudioClip gainXP;
        #endregion

        private void Awake()
        {
            // If more than one SoundManager wakes, the last one replaces Instance.
            Instance = this;
        }

        public void PlayOnce(AudioClip clip)
        {
            // An unassigned clip is skipped, so a Play method whose clip is missing does nothing.
            if (clip == null)
            {
                return;
            }
            Debug.Log("Sound: " + clip.name);
        }

        public void PlayForwardButton()
        {
            PlayOnce(forwardButton);
        }

        public void PlayBackButton()
        {
            PlayOnce(backButton);
        }

        public void PlayLevelUp()
        {
            PlayOnce(levelUp);
        }

        public void PlayGainXP()
        {
            PlayOnce(gainXP);
        }
    }
}
