using UnityEngine;

namespace CalvaLio
{
	/// <summary>
	/// An attack: it deals damage in its base range to each target. Name is the ability's term.
	/// </summary>
	public class Ability
	{
		public string spriteName;
		public string attackTrigger;
		public Vector2 baseDamageRange;

		public Ability(Abilities abilityKey, string spriteName, string attackTrigger, Vector2 baseDamageRange, bool hasQTE)
		{
			AbilityKey = abilityKey;
			this.spriteName = spriteName;
			this.attackTrigger = attackTrigger;
			this.baseDamageRange = baseDamageRange;
			HasQTE = hasQTE;
		}

		public Abilities AbilityKey { get; private set; }

		public string Name
		{
			get { return AbilityKey.ToString(); }
		}

		public bool HasQTE { get; private set; }

		public virtual int GetNumOfTargets(int abilityLevel)
		{
			return 1;
		}

		public virtual void Land(BattleEntityController target, float multiplier)
		{
			target.TakeDamage(RollAmount(multiplier));
		}

		protected float RollAmount(float multiplier)
		{
			return Mathf.Round(Random.Range(baseDamageRange.x, baseDamageRange.y) * multiplier);
		}

		internal Ability Copy()
		{
			return (Ability)MemberwiseClone();
		}
	}
}
