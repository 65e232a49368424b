/*
 * Holds one team's fighters and times their turns one fighter at a time in list order.
 * StartEntityTiming starts the first fighter's countdown; when it finishes the team raises
 * EntityTurnReady for that fighter, and the next countdown starts only when StartNextEntityTimer
 * is called again from outside. currentlyTimedEntity is the index tying these steps together.
 * Adding and removing fighters raises TeamFull and TeamNoLongerFull at the maxEntities boundary,
 * and a killed fighter is unsubscribed and removed, with TeamIsDead raised once none remain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
	public class BattleEntityTeam
	{
		public int TeamIndex
		{
			get;
			private set;
		}

		public List<BattleEntityController> battleEntities 
		{ 
			get; 
			private set; 
		}

		private int maxEntities = 3;
		public int cEntities 
		{ 
			get; 
			private set; 
		}

		private int playerTurnReadySubscriptions;

		public delegate void OnEntityRemoved(BattleEntityController battleEntity);
		public event OnEntityRemoved EntityRemoved;

		public delegate void OnEntityTurnReady(BattleEntityController battleEntity);
		public event OnEntityTurnReady EntityTurnReady;

		public EventHandler TeamFull;
		public EventHandler TeamNoLongerFull;
		public EventHandler TeamIsDead;

		/// <summary>
		/// Index into battleEntities of the fighter whose countdown runs; -1 before timing, so the
		/// first increment lands on 0.
		/// </summary>
		private int currentlyTimedEntity = -1;
		public BattleEntityTeam(int teamIndex, int maxEntities)
		{
			this.maxEntities = maxEntities;
			TeamIndex = teamIndex;
			cEntities = 0;
			battleEntities = new List<BattleEntityController>();
		}

		public void AddEntity(BattleEntityController battleEntity)
		{
			battleEntities.Add(battleEntity);
			cEntities++;
			battleEntity.ChangeTeamIndex(TeamIndex);
			battleEntity.Killed += OnEntityKilled;
			// Fires only when the count reaches maxEntities exactly; adding past it raises nothing
			// more.
			if (cEntities == maxEntities)
			{
				if (TeamFull != null)
				{
					TeamFull(this, null);
				}
			}
		}

		void OnEntityKilled(object sender, EventArgs args)
		{
			BattleEntityController battleEntity = sender as BattleEntityController;
			battleEntity.Killed -= OnEntityKilled;
			battleEntity.AttackTimerFinished -= RaiseEntityTurnReady;
			
			// If the killed unit is the currently timed entity
			bool entityBeingTimed = false;
			if (battleEntity == battleEntities[currentlyTimedEntity])
			{
				entityBeingTimed = true;
			}

			// Killing a fighter earlier in the list shifts the timed one down by one, so the index
			// is moved back to keep pointing at it; when the timed one itself is killed, moving back
			// lets the restart below land on the fighter that took its place.
			if (battleEntities.IndexOf(battleEntity) <= currentlyTimedEntity)
			{
				currentlyTimedEntity -= 1;
			}

			RemoveEntityFromTeam(battleEntity);

			// Only the timed fighter's death restarts timing; after any other death the running
			// countdown carries on.
			if (entityBeingTimed && cEntities > 0)
			{
				StartNextEntityTimer();
			}


			if (cEntities == 0)
			{
				if (TeamIsDead != null)
				{
					TeamIsDead(this, null);
				}
			}
		}

		public void RemoveEntityFromTeam(BattleEntityController battleEntity)
		{
			battleEntities.Remove(battleEntity);
			cEntities -= 1;

			// Fires when the count drops from full to one below, e.g. 3 to 2 with a maximum of 3.
			if (cEntities == maxEntities - 1)
			{
				if (TeamNoLongerFull != null)
				{
					TeamNoLongerFull(this, null);
				}
			}

			// Raise respective event
			if (EntityRemoved != null)
			{
				EntityRemoved(battleEntity);
			}
		}

		public void StartEntityTiming()
		{
			currentlyTimedEntity = -1;
			StartNextEntityTimer();
		}

		public void PauseAllEntityTiming(bool pause)
		{
			foreach (BattleEntityController battleEntity in battleEntities)
			{
				battleEntity.AttackTimer.TogglePause(pause);
			}
		}

		public void ClearTeam()
		{
			foreach (BattleEntityController battleEntity in battleEntities)
			{
				// The list is cleared after the loop rather than inside it, because removing from
				// a List while iterating it throws.
				battleEntity.Cleanup();
				UnityEngine.Object.Destroy(battleEntity.gameObject);
			}

			battleEntities.Clear();
			cEntities = 0;
		}

		public void StartNextEntityTimer()
		{
			currentlyTimedEntity++;
			// Wraps past the end: with 3 fighters, index 2 steps to 3 and resets to 0.
			if (currentlyTimedEntity >= cEntities)
			{
				currentlyTimedEntity = 0;
			}

			if (battleEntities.Count > 0)
			{
				Debug.Log($"Team #{TeamIndex} entity #{currentlyTimedEntity} is now timing");
				battleEntities[currentlyTimedEntity].AttackTimer.StartCountdown(battleEntities[currentlyTimedEntity].RecoveryTime);
				// The handler is added per countdown and removed when it fires, so each finished
				// countdown raises EntityTurnReady once.
				battleEntities[currentlyTimedEntity].AttackTimerFinished += RaiseEntityTurnReady;
			}
		}

		private void RaiseEntityTurnReady(object sender, EventArgs args)
		{
			Debug.Log("Action ready for entity: " + ((BattleEntityController)sender).gameObject);
			// The fighter passed on is the one at currentlyTimedEntity, which OnEntityKilled keeps
			// pointing at the timed fighter.
			battleEntities[currentlyTimedEntity].AttackTimerFinished -= RaiseEntityTurnReady; 

			// When the battle entity's recovery timer is finished, raise the respective event
			if (EntityTurnReady != null)
			{
				EntityTurnReady(battleEntities[currentlyTimedEntity]);
			}
		}

		public void ToggleEntityTimers(bool paused)
		{
			foreach (BattleEntityController battleEntity in battleEntities)
			{
				battleEntity.AttackTimer.TogglePause(paused);
			}
		}
	}
}
