/*
 * Wires the battle's parts together and runs the turn loop. When a team raises EntityTurnReady,
 * team 0 fighters go to player selection and team 1 fighters to the AI after a delay; both routes
 * feed ActionExecutionHandler.QueueActionSequence. When execution finishes, the caster's team
 * starts its next fighter's timer unless a team is dead. A fighter's removal checks for a dead
 * team, and EndBattle then records the winner, pauses timing, removes the turn subscriptions and
 * raises BattleCompleted.
 */
using System;
using UnityEngine;

namespace CalvaLio
{
	public class TurnBasedBattleController : MonoBehaviour
	{
		public delegate void OnBattleCompleted(int winningTeam);
		public event OnBattleCompleted BattleCompleted;

		[SerializeField]
		private BattleArenaResource battleArenaResource;
		[SerializeField]
		private ActionExecutionHandler actionExecutionHandler;
		[SerializeField]
		private PlayerActionSelectionHandler playerAbilitySelectionHandler;
		[SerializeField]
		private BattleAI battleAI;

		public Action PlayerTurnReady;

		public int winningTeamIndex
		{
			get;
			private set;
		}

		public void StartBattle()
		{
			// Runs before timing starts, so handlers are in place before any countdown can finish.
			Initialize();
			// Add battle entity teams to battle arena resource and start timing entity recovery
			foreach (BattleEntityTeam battleEntityTeam in battleArenaResource.BattleEntityTeams)
			{
				// Subscribe to team removal events
				battleEntityTeam.EntityRemoved += playerAbilitySelectionHandler.AbortSelectionSequence;
				battleEntityTeam.EntityRemoved += actionExecutionHandler.AbortEntityAction;
				battleEntityTeam.StartEntityTiming();
				battleArenaResource.AddTeamToEntityList(battleEntityTeam);
			}

			battleAI.Initialize(battleArenaResource);
		}

		public void ToggleAIActionPause(bool toggle)
		{
			battleAI.PauseAction = toggle;
		}

		private void Initialize()
		{
			actionExecutionHandler.Initialize(battleArenaResource);
			playerAbilitySelectionHandler.Initialize(battleArenaResource);
			playerAbilitySelectionHandler.SelectionFinished += actionExecutionHandler.QueueActionSequence;
			// Handlers run in the order added, so selection starts before PlayerTurnReady is
			// raised.
			battleArenaResource.BattleEntityTeams[0].EntityTurnReady += playerAbilitySelectionHandler.StartEntitySelectionSequence;
			battleArenaResource.BattleEntityTeams[0].EntityTurnReady += RaisePlayerTurnReady;
			battleArenaResource.BattleEntityTeams[1].EntityTurnReady += StartAISelectionSequenceAfterDelay;
			// Both teams report removals here so a loss on either side can end the battle.
			battleArenaResource.BattleEntityTeams[0].EntityRemoved += CheckEndOfBattle;
			battleArenaResource.BattleEntityTeams[1].EntityRemoved += CheckEndOfBattle;
			battleAI.ActionParamsPrepared += actionExecutionHandler.QueueActionSequence;
			actionExecutionHandler.ExecutionFinished += PerformActionsForNextTurn;
		}

		private void RaisePlayerTurnReady(BattleEntityController battleEntity)
		{
			if (PlayerTurnReady != null)
			{
				PlayerTurnReady();
			}
		}

		public void CheckEndOfBattle(BattleEntityController battleEntity)
		{
			if (battleArenaResource.IsATeamDead())
			{
				EndBattle();
			}
		}

		private void PerformActionsForNextTurn(ActionParams actionParams)
		{
			if (battleArenaResource.IsATeamDead())
			{
				// With a team dead no next timer starts; selection and execution handlers are
				// cleaned up instead.
				CleanUpActions();
			}
			else
			{
				// Only the caster's team advances, so each team times one fighter at a time and
				// moves on once that fighter has acted.
				StartNextEntityTimer(battleArenaResource.BattleEntityTeams[actionParams.caster.TeamIndex]);
			}
		}

		// Prepare attack parameters for AI, artificial delay to simulate thinking time
		void StartAISelectionSequenceAfterDelay(BattleEntityController battleEntity)
		{
			battleEntity.SpawnTurnCircle(true);
			// The AI prepares its action only after AI_ACTION_DELAY has passed.
			this.PerformActionAfterDelay(() =>
			{
				battleAI.PrepareAbilityAttackParams(battleEntity);
			}, battleAI.AI_ACTION_DELAY);
		}

		private void StartNextEntityTimer(BattleEntityTeam team)
		{
			team.StartNextEntityTimer();
		}

		public void CleanUpActions()
		{
			// Clean up events when actions are done
			playerAbilitySelectionHandler.Cleanup();
			actionExecutionHandler.Cleanup();
			actionExecutionHandler.ExecutionFinished -= PerformActionsForNextTurn;
		}

		// Cleanup battle when battle is over
		public void EndBattle()
		{
			foreach (var battleEntityTeam in battleArenaResource.BattleEntityTeams)
			{
				// The last team in the loop with fighters left becomes the winner; if none has
				// any, the previous value stays.
				if (battleEntityTeam.cEntities > 0)
				{
					winningTeamIndex = battleEntityTeam.TeamIndex;
				}
				battleEntityTeam.EntityRemoved -= playerAbilitySelectionHandler.AbortSelectionSequence;
				battleEntityTeam.EntityRemoved -= actionExecutionHandler.AbortEntityAction;
				// Paused, so no turn becomes ready once the battle is over.
				battleEntityTeam.PauseAllEntityTiming(true);
			}
			playerAbilitySelectionHandler.SelectionFinished -= actionExecutionHandler.QueueActionSequence;
			battleArenaResource.BattleEntityTeams[0].EntityTurnReady -= playerAbilitySelectionHandler.StartEntitySelectionSequence;
			battleArenaResource.BattleEntityTeams[0].EntityTurnReady -= RaisePlayerTurnReady;
			battleArenaResource.BattleEntityTeams[1].EntityTurnReady -= StartAISelectionSequenceAfterDelay;
			battleAI.ActionParamsPrepared -= actionExecutionHandler.QueueActionSequence;
			battleArenaResource.BattleEntityTeams[0].EntityRemoved -= CheckEndOfBattle;
			battleArenaResource.BattleEntityTeams[1].EntityRemoved -= CheckEndOfBattle;
			if (BattleCompleted != null)
			{
				BattleCompleted(winningTeamIndex);
			}
		}
	}
}
