/*
 * Each button is wired once in Awake to report its slot index. Each ShowAbilitySelectionUI call
 * refills shownAbilities from the current fighter, so slot i maps to that fighter's i-th ability
 * through AbilitySelected.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
	/// <summary>
	/// Shows one button per ability of the fighter whose turn it is, and reports the one chosen.
	/// </summary>
	public class PlayerAbilitySelectionHandler : MonoBehaviour
	{
		public Action<Abilities> AbilitySelected;

		#region Serialized Fields
		[SerializeField] private UIButton[] abilityButtons;
		#endregion

		private readonly List<Abilities> shownAbilities = new List<Abilities>();

		private void Awake()
		{
			for (int i = 0; i < abilityButtons.Length; i++)
			{
				// The index is copied on each pass so every closure keeps its own slot; capturing
				// i would give every button the loop's final value.
				int index = i;
				EventDelegate.Add(abilityButtons[i].onClick, () => SelectAbility(index));
			}
		}

		public void ShowAbilitySelectionUI(BattleEntityController battleEntity)
		{
			shownAbilities.Clear();
			shownAbilities.AddRange(battleEntity.AbilitySet.AbilityKeys);
			for (int i = 0; i < abilityButtons.Length; i++)
			{
				// Buttons past the ability count are hidden, so a click can't index beyond
				// shownAbilities.
				abilityButtons[i].gameObject.SetActive(i < shownAbilities.Count);
				if (i < shownAbilities.Count)
				{
					abilityButtons[i].GetComponent<UISprite>().spriteName = AbilityResource.AbilityDatabase[shownAbilities[i]].spriteName;
				}
			}
		}

		public void HideAbilitySelection()
		{
			foreach (UIButton button in abilityButtons)
			{
				button.gameObject.SetActive(false);
			}
		}

		private void SelectAbility(int index)
		{
			if (AbilitySelected != null)
			{
				AbilitySelected(shownAbilities[index]);
			}
		}
	}
}
