using System.Collections;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Leaves a dead body lying for a moment, then sinks it into the ground and removes it.
    /// </summary>
    public class SinkAndDestroy : MonoBehaviour
    {
        #region Serialized Fields
        [SerializeField] private float secondsBeforeSinking = 2f;
        [SerializeField] private float sinkSpeed = 0.5f;
        [SerializeField] private float sinkDepth = 1.5f;
        #endregion

        public void SinkAndDestroyObj()
        {
            StartCoroutine(Sink());
        }

        private IEnumerator Sink()
        {
            yield return new WaitForSeconds(secondsBeforeSinking);
            float sunk = 0f;
            while (sunk < sinkDepth)
            {
                float step = sinkSpeed * Time.deltaTime;
                transform.position += Vector3.down * step;
                sunk += step;
                yield return null;
            }
            Destroy(gameObject);
        }
    }
}
