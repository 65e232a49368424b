/*
 * ShowTargetSelection spawns one overlay marker per given fighter through the overlay displayer
 * and keeps each marker in a list. HideTargetSelection destroys every listed marker and empties
 * the list. Show calls Hide first, so markers from an earlier selection never pile up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
	/// <summary>
	/// Marks the fighters the player may target while a target is being chosen.
	/// </summary>
	public class AbilitySelectionUI : MonoBehaviour
	{
		public Action<Abilities> AbilitySelected;
		public Action<BattleEntityController> TargetSelected;

		#region Serialized Fields
		[SerializeField] private UIOverlayDisplayer overlayDisplayer;
		[SerializeField] private GameObject targetMarkerPrefab;
		#endregion

		private readonly List<GameObject> targetMarkers = new List<GameObject>();

		public void ShowTargetSelection(IList<BattleEntityController> targets)
		{
			HideTargetSelection();
			foreach (BattleEntityController target in targets)
			{
				targetMarkers.Add(overlayDisplayer.SpawnUIOverlayForTransform(target.transform, targetMarkerPrefab).gameObject);
			}
		}

		public void HideTargetSelection()
		{
			foreach (GameObject marker in targetMarkers)
			{
				Destroy(marker);
			}
			// With the list emptied after the destroys, a second Hide call finds nothing and does
			// nothing.
			targetMarkers.Clear();
		}
	}
}
