using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
	/// <summary>
	/// The arena: team 0 (the player's) and team 1 (the enemy's), the spawn points each team's
	/// fighters stand on, and the battle camera.
	/// </summary>
	public class BattleArenaResource : MonoBehaviour
	{
		public BattleCamera battleCamera;

		#region Serialized Fields
		[SerializeField] private EntitySpawnPoint[] playerSpawnPoints;
		[SerializeField] private EntitySpawnPoint[] enemySpawnPoints;
		[SerializeField] private BattleOverlayManager overlayManager;
		#endregion

		private readonly List<BattleEntityTeam> teamsInBattle = new List<BattleEntityTeam>();

		public BattleEntityTeam[] BattleEntityTeams { get; private set; }

		private void Awake()
		{
			BattleEntityTeams = new[] { new BattleEntityTeam(0, playerSpawnPoints.Length), new BattleEntityTeam(1, enemySpawnPoints.Length) };
		}

		/// <summary>
		/// Spawns the fighter on the team's first free spawn point; null when the team has none free.
		/// </summary>
		public BattleEntityController SpawnBattleEntityToTeam(IBattleEntityData battleEntityData, int team)
		{
			EntitySpawnPoint[] spawnPoints = SpawnPoints(team);
			int index = Array.FindIndex(spawnPoints, spawnPoint => spawnPoint.OccupyingBattleEntity == null);
			if (index < 0)
			{
				return null;
			}

			Transform spawnTransform = spawnPoints[index].transform;
			BattleEntityController battleEntity = battleEntityData.SpawnBattleEntity(spawnTransform.position, spawnTransform.rotation);
			battleEntity.spawnPointIndex = index;
			spawnPoints[index].OccupyingBattleEntity = battleEntity;
			BattleEntityTeams[team].AddEntity(battleEntity);
			battleEntity.name = (battleEntity.IsPlayerTeam ? "Player" : "Enemy") + index;
			overlayManager.SpawnOverlays(battleEntity, battleEntityData as CharacterEntity);
			return battleEntity;
		}

		public void RemoveEntityFromTeam(BattleEntityController battleEntity, int team)
		{
			SpawnPoints(team)[battleEntity.spawnPointIndex].OccupyingBattleEntity = null;
			BattleEntityTeams[team].RemoveEntityFromTeam(battleEntity);
		}

		/// <summary>
		/// The team takes part in the battle: from now on its death ends it.
		/// </summary>
		public void AddTeamToEntityList(BattleEntityTeam battleEntityTeam)
		{
			teamsInBattle.Add(battleEntityTeam);
		}

		public bool IsATeamDead()
		{
			return teamsInBattle.Exists(team => team.cEntities == 0);
		}

		private EntitySpawnPoint[] SpawnPoints(int team)
		{
			return team == 0 ? playerSpawnPoints : enemySpawnPoints;
		}
	}
}
