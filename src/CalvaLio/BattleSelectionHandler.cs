/*
 * Spawns a fighter into team 0 when a character panel is selected, and removes and destroys it
 * when deselected, keyed by character ID.
 */
using UnityEngine;
using System.Collections.Generic;
using static CalvaLio.Extensions;

namespace CalvaLio
{
	public class BattleSelectionHandler : MonoBehaviour
	{
		[SerializeField]
		private BattleArenaResource battleArenaResourse;

		private Dictionary<CharEntityID, BattleEntityController> selectedBattleEntities = new Dictionary<CharEntityID, BattleEntityController>();

		public void ToggleSelectedEntity(object sender, PanelSelectedEventArgs panelArgs)
		{
			if (panelArgs.selected)
			{
				BattleEntityController battleEntity = battleArenaResourse.SpawnBattleEntityToTeam(CharacterManager.Instance.GetCharacter(panelArgs.character.ID), 0);
				// Selecting the same ID again overwrites the stored fighter without removing the
				// earlier one.
				selectedBattleEntities[panelArgs.character.ID] = battleEntity;
			}
			else
			{
				battleArenaResourse.RemoveEntityFromTeam(selectedBattleEntities[panelArgs.character.ID], 0);
				Destroy(selectedBattleEntities[panelArgs.character.ID].gameObject);
				selectedBattleEntities.Remove(panelArgs.character.ID);
				selectedBattleEntities.StripKeysWithNullValues();
			}
		}
	}
}
