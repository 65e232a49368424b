using System.Collections.Generic;

namespace CalvaLio
{
	/// <summary>
	/// The abilities a fighter can choose from, claw attack first, each with its level.
	/// </summary>
	public class AbilitySet
	{
		private readonly Dictionary<Abilities, int> abilityLevels = new Dictionary<Abilities, int>();

		public AbilitySet(IEnumerable<Abilities> abilities, int level)
		{
			AbilityKeys = new List<Abilities> { Abilities.ClawAttack };
			abilityLevels[Abilities.ClawAttack] = level;
			foreach (Abilities ability in abilities)
			{
				if (!abilityLevels.ContainsKey(ability))
				{
					AbilityKeys.Add(ability);
				}
				abilityLevels[ability] = level;
			}
		}

		public List<Abilities> AbilityKeys { get; private set; }

		public int GetAbilityLevel(Abilities ability)
		{
			return abilityLevels[ability];
		}
	}
}
