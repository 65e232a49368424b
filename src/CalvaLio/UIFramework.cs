using System.Collections;
using System.Linq;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Moves UI panels in (shown) and out (hidden), and shows notices to the player on the info label.
    /// </summary>
    public class UIFramework : MonoBehaviour
    {
        public static UIFramework Instance;

        public GameObject uiRoot;
        public UILabel infoLabel;

        private void Awake()
        {
            Instance = this;
        }

        public void ShowInfo(string text)
        {
            Debug.Log("Info: " + text);
            infoLabel.text = text;
            MoveIn(infoLabel.transform);
        }

        public void MoveIn(Transform panel)
        {
            panel.gameObject.SetActive(true);
        }

        public void MoveOut(Transform panel)
        {
            panel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Moves in the children of the parent after the delay (in real time), or only the ones
        /// named when some are.
        /// </summary>
        public void MoveInChildren(Transform parent, float delay = 0f, params Transform[] only)
        {
            Transform[] children = parent.Cast<Transform>().Where(child => only == null || only.Length == 0 || only.Contains(child)).ToArray();
            if (delay <= 0f)
            {
                MoveIn(children);
            }
            else
            {
                StartCoroutine(MoveInAfterDelay(children, delay));
            }
        }

        /// <summary>
        /// Moves out the children of the parent but the ones named.
        /// </summary>
        public void MoveOutChildren(Transform parent, params Transform[] except)
        {
            foreach (Transform child in parent)
            {
                if (except == null || !except.Contains(child))
                {
                    MoveOut(child);
                }
            }
        }

        public void DisableButtonForSeconds(UIButton button, float seconds)
        {
            button.isEnabled = false;
            this.PerformActionAfterRealtimeDelay(() => button.isEnabled = true, seconds);
        }

        private IEnumerator MoveInAfterDelay(Transform[] children, float delay)
        {
            yield return new WaitForSecondsRealtime(delay);
            MoveIn(children);
        }

        private void MoveIn(Transform[] children)
        {
            foreach (Transform child in children)
            {
                MoveIn(child);
            }
        }

        public GameObject dialog1;
        public GameObject dialog3;

        /// <summary>
        /// A copy of the dialog prefab under the UI root with its texts set from the terms, hidden
        /// until shown.
        /// </summary>
        public DialogPanel SpawnDialog(GameObject prefab, string headerTerm, string bodyTerm, string icon = null, string btn1 = null, string btn2 = null)
        {
            DialogPanel dialog = NGUITools.AddChild(uiRoot, prefab).GetComponent<DialogPanel>();
            dialog.SetContent(headerTerm, bodyTerm, icon, btn1, btn2);
            return dialog;
        }
    }
}
