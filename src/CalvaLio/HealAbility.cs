using UnityEngine;

namespace CalvaLio
{
	/// <summary>
	/// Gives back health in its base range to one own fighter per level above zero, plus one.
	/// </summary>
	public class HealAbility : Ability
	{
		public HealAbility(Abilities abilityKey, string spriteName, string attackTrigger, Vector2 baseDamageRange, bool hasQTE)
			: base(abilityKey, spriteName, attackTrigger, baseDamageRange, hasQTE)
		{
		}

		public override int GetNumOfTargets(int abilityLevel)
		{
			return abilityLevel + 1;
		}

		public override void Land(BattleEntityController target, float multiplier)
		{
			target.Heal(RollAmount(multiplier));
		}
	}
}
