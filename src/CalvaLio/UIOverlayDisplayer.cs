using UnityEngine;

namespace CalvaLio
{
	/// <summary>
	/// Puts UI overlays under this panel, each kept over a transform in the game camera's view.
	/// </summary>
	public class UIOverlayDisplayer : MonoBehaviour
	{
		#region Serialized Fields
		[SerializeField] private Camera gameCamera;
		#endregion

		public UIFollowTarget SpawnUIOverlayForTransform(Transform target, GameObject overlayPrefab, float yOffset = 0f)
		{
			UIFollowTarget followTarget = NGUITools.AddChild(gameObject, overlayPrefab).GetComponent<UIFollowTarget>();
			followTarget.target = target;
			followTarget.gameCamera = gameCamera;
			followTarget.yOffset = yOffset;
			return followTarget;
		}
	}
}
