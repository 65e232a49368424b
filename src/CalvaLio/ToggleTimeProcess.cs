/*
 * Sets Time.timeScale to 1 when toggle is true and 0 when it is false. With a coroutine runner it
 * eases there linearly over one real second and raises Finished at the end. Without one it sets
 * the value at once and finishes immediately.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
    public class ToggleTimeProcess : IProcess
    {
        private MonoBehaviour coroutineRunner;
        private bool toggle;
        private Coroutine coroutine;

        public Action Finished { get; set; }

        public ToggleTimeProcess(bool toggle, MonoBehaviour coroutineRunner = null)
        {
            this.coroutineRunner = coroutineRunner;
            this.toggle = toggle;
        }

        public void Play()
        {
            if (coroutineRunner)
            {
                // The handle is kept so ForceFinish can stop the fade on the same runner.
                coroutine = coroutineRunner.StartCoroutine(ToggleTime(toggle));
            }
            else
            {
                Time.timeScale = (toggle) ? 1 : 0;

                if (Finished != null)
                {
                    Finished();
                }
            }
        }

        /// <summary>
        /// Uses unscaled time, so the fade keeps advancing even as timeScale nears 0. Example:
        /// fading from 1 to 0, the scale is 0.7 after 0.3 s.
        /// </summary>
        private IEnumerator ToggleTime(bool toggle)
        {
            float lerpTime = 1;
            float currentTime = 0;
            float desiredTimeScale = (toggle) ? 1 : 0;
            float currentTimeScale = Time.timeScale;
            while (currentTime < lerpTime)
            {
                currentTime += Time.unscaledDeltaTime;
                float perc = currentTime / lerpTime;
                Time.timeScale = Mathf.Lerp(currentTimeScale, desiredTimeScale, perc);
                yield return null;
            }

            Time.timeScale = desiredTimeScale;

            if (Finished != null)
            {
                Finished();
            }
        }

        /// <summary>
        /// Stops a running fade without raising Finished. It sets timeScale to 1 even when this
        /// process was pausing time.
        /// </summary>
        public void ForceFinish()
        {
            if(coroutine != null)
            {
                coroutineRunner.StopCoroutine(coroutine);
            }

            Time.timeScale = 1;
        }
    }
}
