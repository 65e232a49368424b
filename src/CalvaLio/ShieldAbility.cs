using UnityEngine;

namespace CalvaLio
{
	/// <summary>
	/// Shields one own fighter per level above zero, plus one: the next hit on it is blocked.
	/// </summary>
	public class ShieldAbility : Ability
	{
		public ShieldAbility(Abilities abilityKey, string spriteName, string attackTrigger, Vector2 baseDamageRange, bool hasQTE)
			: base(abilityKey, spriteName, attackTrigger, baseDamageRange, hasQTE)
		{
		}

		public override int GetNumOfTargets(int abilityLevel)
		{
			return abilityLevel + 1;
		}

		public override void Land(BattleEntityController target, float multiplier)
		{
			target.AddShield();
		}
	}
}
