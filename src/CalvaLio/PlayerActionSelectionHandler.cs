/*
 * Walks a player fighter through choosing an ability and targets, then raises SelectionFinished
 * with the action. StartEntitySelectionSequence shows the ability menu; the chosen ability is
 * instanced, then heal and shield abilities pick allies automatically by most health lost, while
 * other abilities enable camera picking on team 1. Either way StoreSelectedTarget copies the
 * targets and EndSelectSequence removes handlers and raises the event. Initialize must run first,
 * since target selection reads the arena resource.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
	public class PlayerActionSelectionHandler : MonoBehaviour
	{
		public delegate void OnSelectionFinished(ActionParams attackParams);
		public event OnSelectionFinished SelectionFinished;

		private BattleArenaResource battleArenaResource;
		private bool selectionPending = false;

		public Action AbilitySelected;

		[SerializeField]
		private OversightModel oversightModel;

		[SerializeField]
		private AbilitySelectionUI abilitySelectionUI;

		[SerializeField]
		private PlayerAbilitySelectionHandler abilitySelectionHandler;

		private Ability ability;
		private BattleEntityController[] selectedTargets;

		private BattleEntityController caster;

		public Action TargetSelected;

		public void StartEntitySelectionSequence(BattleEntityController battleEntity)
		{
			ShowAbilitySelectionUI(battleEntity);

			// Keep reference to battle entity sequence was started for
			caster = battleEntity;

			battleEntity.SpawnTurnCircle();
		}

		private void ShowAbilitySelectionUI(BattleEntityController battleEntity)
		{
			abilitySelectionHandler.ShowAbilitySelectionUI(battleEntity);
			// Added per sequence and removed in OnAbilitySelected, so one choice is handled once.
			abilitySelectionHandler.AbilitySelected += OnAbilitySelected;
		}

		private void OnAbilitySelected(Abilities selectedAbility)
		{
			ability = AbilityResource.CreateAbilityInstance(selectedAbility);
			StartTargetSelectSequence();
			abilitySelectionHandler.AbilitySelected -= OnAbilitySelected;
		}

		public void Initialize(BattleArenaResource battleArenaResource)
		{
			this.battleArenaResource = battleArenaResource;
		}

		public void StartTargetSelectSequence()
		{
			// Removed before the add below so repeated sequences never leave two camera handlers
			// attached.
			battleArenaResource.battleCamera.InteractionMade -= StoreSelectedTarget;

			abilitySelectionHandler.HideAbilitySelection();


			// If ability is targeted at an ally team
			if (ability is HealAbility || ability is ShieldAbility)
			{
				IList<BattleEntityController> battleEntities = battleArenaResource.BattleEntityTeams[0].battleEntities;
				// The target count comes from the ability at the caster's level in it, and that
				// many team 0 fighters with most health lost are chosen.
				IList<BattleEntityController> selectedEntities = BattleUtilities.GetEntityWithMostHealthLost(battleEntities, ability.GetNumOfTargets(caster.BattleEntityData.AbilitySet.GetAbilityLevel(ability.AbilityKey)));
				StoreSelectedTarget(selectedEntities);
			}
			else
			{
				battleArenaResource.battleCamera.enableInteraction = true;

				// Only team 1 fighters can be picked with the camera.
				battleArenaResource.battleCamera.selectableTeamIndex = 1;
				abilitySelectionUI.ShowTargetSelection(battleArenaResource.BattleEntityTeams[1].battleEntities);

				battleArenaResource.battleCamera.InteractionMade += StoreSelectedTarget;
			}
		}

		public void StoreSelectedTarget(IList<BattleEntityController> targetEntity)
		{
			if (TargetSelected != null)
			{
				TargetSelected();
			}

			// Targets are copied into a new array so later changes to the passed list leave the
			// action alone.
			this.selectedTargets = new BattleEntityController[targetEntity.Count];
			for (int i = 0; i < selectedTargets.Length; i++)
			{
				selectedTargets[i] = targetEntity[i];
			}
			// No single target is passed; the action reads selectedTargets.
			EndSelectSequence(null);
		}

		private void EndSelectSequence(BattleEntityController target)
		{
			// Clean up
			abilitySelectionUI.AbilitySelected -= OnAbilitySelected;
			battleArenaResource.battleCamera.InteractionMade -= StoreSelectedTarget;
			abilitySelectionUI.HideTargetSelection();

			// Raise event specifying that battle entity is ready to attack
			if (SelectionFinished != null)
			{
				SelectionFinished(new ActionParams(caster, selectedTargets, battleArenaResource.BattleEntityTeams[0], ability, 1f, true, true, true));
			}
		}

		public void AbortSelectionSequence(BattleEntityController battleEntity)
		{
			// Cancel selection sequence when entity dies
			if (caster == battleEntity)
			{
				abilitySelectionHandler.AbilitySelected -= OnAbilitySelected;
				battleArenaResource.battleCamera.InteractionMade -= StoreSelectedTarget;
				battleArenaResource.battleCamera.enableInteraction = false;
				abilitySelectionHandler.HideAbilitySelection();
				abilitySelectionUI.HideTargetSelection();
			}
		}

		public void Cleanup()
		{
			abilitySelectionHandler.AbilitySelected -= OnAbilitySelected;
			abilitySelectionUI.TargetSelected -= EndSelectSequence;
			// Guarded because Cleanup can run before Initialize has set the arena resource.
			if (battleArenaResource != null)
			{
				battleArenaResource.battleCamera.InteractionMade -= StoreSelectedTarget;
			}
			abilitySelectionHandler.HideAbilitySelection();
			abilitySelectionUI.HideTargetSelection();
		}
	}
}
