using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
	/// <summary>
	/// Chooses an enemy fighter's action: a random ability of its set; heal and shield go to its own
	/// fighters with most health lost, attacks to a random fighter of the other team.
	/// </summary>
	public class BattleAI : MonoBehaviour
	{
		public float AI_ACTION_DELAY = 1f;

		public delegate void OnActionParamsPrepared(ActionParams actionParams);
		public event OnActionParamsPrepared ActionParamsPrepared;

		private BattleArenaResource battleArenaResource;

		/// <summary>
		/// While set, the AI holds its next action back.
		/// </summary>
		public bool PauseAction { get; set; }

		public void Initialize(BattleArenaResource battleArenaResource)
		{
			this.battleArenaResource = battleArenaResource;
		}

		public void PrepareAbilityAttackParams(BattleEntityController battleEntity)
		{
			StartCoroutine(PrepareWhenUnpaused(battleEntity));
		}

		private IEnumerator PrepareWhenUnpaused(BattleEntityController battleEntity)
		{
			while (PauseAction)
			{
				yield return null;
			}

			// A fighter killed while thinking, or a battle already won, takes no action.
			if (battleEntity == null || battleArenaResource.IsATeamDead())
			{
				yield break;
			}

			List<Abilities> abilities = battleEntity.AbilitySet.AbilityKeys;
			Ability ability = AbilityResource.CreateAbilityInstance(abilities[Random.Range(0, abilities.Count)]);
			BattleEntityTeam ownTeam = battleArenaResource.BattleEntityTeams[battleEntity.TeamIndex];
			IList<BattleEntityController> targets;
			if (ability is HealAbility || ability is ShieldAbility)
			{
				targets = BattleUtilities.GetEntityWithMostHealthLost(ownTeam.battleEntities, ability.GetNumOfTargets(battleEntity.AbilitySet.GetAbilityLevel(ability.AbilityKey)));
			}
			else
			{
				List<BattleEntityController> opponents = battleArenaResource.BattleEntityTeams[1 - battleEntity.TeamIndex].battleEntities;
				targets = new[] { opponents[Random.Range(0, opponents.Count)] };
			}

			if (ActionParamsPrepared != null)
			{
				ActionParamsPrepared(new ActionParams(battleEntity, new List<BattleEntityController>(targets).ToArray(), ownTeam, ability, 1f, false, true, true));
			}
		}
	}
}
