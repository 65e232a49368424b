// Stand-in for DOTween (a tweening plug-in, not on any registry): a transform's DOScale tweens its
// local scale to the end value over the duration in game time, then calls the tween's onComplete.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>A running tween; it lives on the tweened object, so it goes when the object goes.</summary>
    public class Tweener : MonoBehaviour
    {
        public TweenCallback onComplete;

        private Vector3 startScale;
        private Vector3 endScale;
        private float duration;
        private float elapsed;

        internal void StartScale(Vector3 endValue, float seconds)
        {
            startScale = transform.localScale;
            endScale = endValue;
            duration = seconds;
        }

        private void Update()
        {
            elapsed += Time.deltaTime;
            float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
            transform.localScale = Vector3.Lerp(startScale, endScale, t);
            if (t >= 1f)
            {
                Destroy(this);
                onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Tweener tween = target.gameObject.AddComponent<Tweener>();
            tween.StartScale(Vector3.one * endValue, duration);
            return tween;
        }
    }
}
