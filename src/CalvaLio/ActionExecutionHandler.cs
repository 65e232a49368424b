using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
	/// <summary>
	/// Runs the queued actions one at a time: the caster moves to its target, strikes, the ability
	/// lands on the targets still fighting, and the caster goes back.
	/// </summary>
	public class ActionExecutionHandler : MonoBehaviour
	{
		private const float STRIKE_DISTANCE = 2f;

		public delegate void OnExecutionFinished(ActionParams actionParams);
		public event OnExecutionFinished ExecutionFinished;

		/// <summary>
		/// Raised when a quick-time ability's strike is over.
		/// </summary>
		public Action OnQuickTimeFinished;

		private BattleArenaResource battleArenaResource;
		private readonly List<ActionParams> actionQueue = new List<ActionParams>();
		private bool executing;

		public void Initialize(BattleArenaResource battleArenaResource)
		{
			this.battleArenaResource = battleArenaResource;
		}

		public void QueueActionSequence(ActionParams actionParams)
		{
			actionQueue.Add(actionParams);
			if (!executing)
			{
				StartCoroutine(ExecuteQueue());
			}
		}

		/// <summary>
		/// A fighter that leaves its team loses its queued actions.
		/// </summary>
		public void AbortEntityAction(BattleEntityController battleEntity)
		{
			actionQueue.RemoveAll(actionParams => actionParams.caster == battleEntity);
		}

		public void Cleanup()
		{
			actionQueue.Clear();
		}

		private IEnumerator ExecuteQueue()
		{
			executing = true;
			while (actionQueue.Count > 0)
			{
				ActionParams actionParams = actionQueue[0];
				actionQueue.RemoveAt(0);
				yield return ExecuteAction(actionParams);
				if (ExecutionFinished != null)
				{
					ExecutionFinished(actionParams);
				}
			}
			executing = false;
		}

		private IEnumerator ExecuteAction(ActionParams actionParams)
		{
			BattleEntityController caster = actionParams.caster;
			List<BattleEntityController> targets = TargetsStillFighting(actionParams);
			if (targets.Count == 0)
			{
				yield break;
			}

			BattleMovement movement = caster.GetComponent<BattleMovement>();
			Vector3 startPosition = caster.transform.position;
			if (actionParams.moveToTarget)
			{
				Vector3 targetPosition = targets[0].transform.position;
				movement.MoveToPosition(targetPosition + (startPosition - targetPosition).normalized * STRIKE_DISTANCE);
				while (movement.moving)
				{
					yield return null;
				}
			}

			if (actionParams.playAttackAnimation)
			{
				caster.PlayAttack(actionParams.ability.attackTrigger);
				while (caster.Attacking)
				{
					yield return null;
				}
			}

			if (actionParams.ability.HasQTE && actionParams.canPlayQTEs && OnQuickTimeFinished != null)
			{
				OnQuickTimeFinished();
			}

			foreach (BattleEntityController target in TargetsStillFighting(actionParams))
			{
				actionParams.ability.Land(target, actionParams.damageMultiplier);
			}

			if (actionParams.moveToTarget)
			{
				movement.MoveToPosition(startPosition);
				// A caster cleared away with its team at the battle's end goes back no more.
				while (movement != null && movement.moving)
				{
					yield return null;
				}
			}
		}

		private List<BattleEntityController> TargetsStillFighting(ActionParams actionParams)
		{
			return new List<BattleEntityController>(Array.FindAll(actionParams.targets, target => battleArenaResource.BattleEntityTeams[target.TeamIndex].battleEntities.Contains(target)));
		}
	}
}
