using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CalvaLio
{
    public static class Extensions
    {
        /// <summary>
        /// Removes the entries whose value is null, or a destroyed engine object.
        /// </summary>
        public static void StripKeysWithNullValues<TKey, TValue>(this IDictionary<TKey, TValue> dictionary) where TValue : UnityEngine.Object
        {
            foreach (TKey key in dictionary.Where(pair => pair.Value == null).Select(pair => pair.Key).ToList())
            {
                dictionary.Remove(key);
            }
        }

        /// <summary>
        /// Runs the action after the delay in game time (so it waits while time is stopped).
        /// </summary>
        public static Coroutine PerformActionAfterDelay(this MonoBehaviour runner, Action action, float delay)
        {
            return runner.StartCoroutine(ActionAfterWait(action, new WaitForSeconds(delay)));
        }

        /// <summary>
        /// Runs the action after the delay in real time, whatever the time scale.
        /// </summary>
        public static Coroutine PerformActionAfterRealtimeDelay(this MonoBehaviour runner, Action action, float delay)
        {
            return runner.StartCoroutine(ActionAfterWait(action, new WaitForSecondsRealtime(delay)));
        }

        private static IEnumerator ActionAfterWait(Action action, object wait)
        {
            yield return wait;
            action();
        }

        /// <summary>
        /// The active object with the tag nearest to the transform, or null when there is none.
        /// </summary>
        public static GameObject FindClosestGameObjectWithTag(this Transform from, string tag)
        {
            return GameObject.FindGameObjectsWithTag(tag).OrderBy(go => Vector3.Distance(from.position, go.transform.position)).FirstOrDefault();
        }

        /// <summary>
        /// Draws the object's materials (and its children's when asked) in the render queue.
        /// </summary>
        public static void ChangeRenderQueue(this GameObject gameObject, int renderQueue, bool includeChildren)
        {
            Renderer[] renderers = includeChildren ? gameObject.GetComponentsInChildren<Renderer>(true) : gameObject.GetComponents<Renderer>();
            foreach (Material material in renderers.SelectMany(renderer => renderer.materials))
            {
                material.renderQueue = renderQueue;
            }
        }
    }
}
