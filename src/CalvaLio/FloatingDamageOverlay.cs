using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// A message (damage, healing, a reward) that floats over a character for a moment, then goes.
    /// </summary>
    public class FloatingDamageOverlay : MonoBehaviour
    {
        private const float MESSAGE_SECONDS = 1f;

        public UILabel messageLabel;

        public void SpawnMessage(string text, Color colour)
        {
            messageLabel.text = text;
            messageLabel.color = colour;
            messageLabel.gameObject.SetActive(true);
            StopAllCoroutines();
            this.PerformActionAfterDelay(() => messageLabel.gameObject.SetActive(false), MESSAGE_SECONDS);
        }
    }
}
