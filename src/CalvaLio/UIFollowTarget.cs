using UnityEngine;

namespace CalvaLio
{
	/// <summary>
	/// Keeps its UI object over a target (yOffset world units above it) as the game camera sees
	/// it, and goes when the target goes. Unless canHide is off, its children hide while the target
	/// is out of view.
	/// </summary>
	public class UIFollowTarget : MonoBehaviour
	{
		public Transform target;
		public Camera gameCamera;
		public float yOffset;
		public bool canHide = true;

		private bool shown = true;

		private void LateUpdate()
		{
			if (target == null)
			{
				Destroy(gameObject);
				return;
			}

			Vector3 screenPoint = gameCamera.WorldToScreenPoint(target.position + Vector3.up * yOffset);
			transform.localPosition = new Vector3(screenPoint.x - Screen.width / 2f, screenPoint.y - Screen.height / 2f, 0f);

			bool inView = screenPoint.z > 0f && screenPoint.x >= 0f && screenPoint.x <= Screen.width && screenPoint.y >= 0f && screenPoint.y <= Screen.height;
			if (canHide && inView != shown)
			{
				shown = inView;
				foreach (Transform child in transform)
				{
					child.gameObject.SetActive(inView);
				}
			}
		}
	}
}
