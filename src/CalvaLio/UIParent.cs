using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// A panel whose children move in when it is shown and out when it is hidden; CanShow can keep
    /// it from showing.
    /// </summary>
    public class UIParent : MonoBehaviour
    {
        public bool CanShow { get; set; } = true;

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        public virtual void Show()
        {
            if (CanShow)
            {
                ShowChildren();
            }
        }

        public virtual void Hide()
        {
            HideChildren();
        }

        protected virtual void ShowChildren()
        {
            UIFramework.Instance.MoveInChildren(transform);
        }

        protected virtual void HideChildren()
        {
            UIFramework.Instance.MoveOutChildren(transform);
        }
    }
}
