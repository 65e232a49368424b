/*
 * Builds an animal fighter's Attributes and a single-ability AbilitySet at level 0 from its row in
 * a fixed stats table, and spawns the fighter from a Resources prefab named after the type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
	/// <summary>
	/// An enemy animal's fighter data by its type: health, recovery time and its ability.
	/// </summary>
	public class AnimalBattleData : IBattleEntityData
	{
		/// <summary>
		/// Each row is (health, recovery seconds, ability). A type missing here makes the
		/// constructor's lookup throw KeyNotFoundException.
		/// </summary>
		private static readonly Dictionary<AnimalType, (float health, float recoveryTime, Abilities ability)> animalStats = new Dictionary<AnimalType, (float, float, Abilities)>
		{
			{ AnimalType.Bull, (30f, 4f, Abilities.RockAttack) },
			{ AnimalType.GrisslyBear, (40f, 4f, Abilities.EarthBlast) },
			{ AnimalType.Rhino, (45f, 5f, Abilities.RockAttack) },
			{ AnimalType.Jaguar, (35f, 3f, Abilities.Poison) },
			{ AnimalType.PolarBear, (45f, 4f, Abilities.FrostBreath) },
			{ AnimalType.Crocodile, (40f, 4f, Abilities.Poison) },
			{ AnimalType.Elephant, (60f, 5f, Abilities.EarthBlast) },
			{ AnimalType.Tiger, (45f, 3f, Abilities.FireBreath) },
			{ AnimalType.DoomshroudWolf, (50f, 3f, Abilities.Heal) },
			{ AnimalType.ArcticWolf, (50f, 3f, Abilities.Shield) },
		};

		private readonly AnimalType animalType;

		public AnimalBattleData(AnimalType animalType)
		{
			this.animalType = animalType;
			var stats = animalStats[animalType];
			Attributes = new Attributes(stats.health, stats.recoveryTime);
			// AbilitySet puts ClawAttack first, so a Bull ends with ClawAttack then RockAttack,
			// both at level 0.
			AbilitySet = new AbilitySet(new[] { stats.ability }, 0);
		}

		public AbilitySet AbilitySet { get; set; }

		public Attributes Attributes { get; set; }

		public BattleEntityController SpawnBattleEntity(Vector3 position, Quaternion rotation)
		{
			// The path is "BattleEntities/" plus the enum name, so a Tiger loads
			// BattleEntities/Tiger.
			return BattleEntityController.Spawn("BattleEntities/" + animalType, this, position, rotation);
		}
	}
}
