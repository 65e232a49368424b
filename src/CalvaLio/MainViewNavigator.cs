using System.Collections;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The main view's camera: looks at a target from its offset, and keeps doing so with the
    /// player's wolf once told to follow it.
    /// </summary>
    public class MainViewNavigator : MonoBehaviour
    {
        private const float MOVE_SECONDS = 1f;

        #region Serialized Fields
        [SerializeField] private Vector3 viewOffset = new Vector3(0f, 10f, -10f);
        #endregion

        private bool followingHorse;

        public AnimalMovement PlayerHorse { get; set; }

        public void LookAtImmediately(Transform target)
        {
            transform.position = target.position + viewOffset;
            transform.LookAt(target);
        }

        public void FollowHorse()
        {
            followingHorse = true;
        }

        private void LateUpdate()
        {
            if (followingHorse && PlayerHorse != null)
            {
                LookAtImmediately(PlayerHorse.transform);
            }
        }

        /// <summary>
        /// Stops following the wolf and moves over a second to look at the target from the view's offset.
        /// </summary>
        public void MoveToLookAt(Transform target)
        {
            followingHorse = false;
            StartCoroutine(MoveTo(target));
        }

        private IEnumerator MoveTo(Transform target)
        {
            Vector3 start = transform.position;
            for (float t = 0f; t < 1f; t += Time.deltaTime / MOVE_SECONDS)
            {
                transform.position = Vector3.Lerp(start, target.position + viewOffset, t);
                transform.LookAt(target);
                yield return null;
            }
            LookAtImmediately(target);
        }
    }
}
