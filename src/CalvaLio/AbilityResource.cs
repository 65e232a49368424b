using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
	/// <summary>
	/// Every ability's data, and which abilities each wolf has: its kind's attack and the ability
	/// of its personality.
	/// </summary>
	public static class AbilityResource
	{
		/// <summary>
		/// Every ability the dex shows; an indexer lookup throws for a key not listed here. Heal
		/// and Shield are built with their own subclasses.
		/// </summary>
		public static readonly Dictionary<Abilities, Ability> AbilityDatabase = new Dictionary<Abilities, Ability>
		{
			{ Abilities.ClawAttack, new Ability(Abilities.ClawAttack, "ability_claw", "Attack", new Vector2(8f, 12f), false) },
			{ Abilities.FrostBreath, new Ability(Abilities.FrostBreath, "ability_frost", "Special", new Vector2(10f, 16f), true) },
			{ Abilities.FireBreath, new Ability(Abilities.FireBreath, "ability_fire", "Special", new Vector2(10f, 16f), true) },
			{ Abilities.FireRay, new Ability(Abilities.FireRay, "ability_fireray", "Special", new Vector2(12f, 18f), true) },
			{ Abilities.ThunderRay, new Ability(Abilities.ThunderRay, "ability_thunderray", "Special", new Vector2(12f, 18f), true) },
			{ Abilities.RockAttack, new Ability(Abilities.RockAttack, "ability_rock", "Special", new Vector2(10f, 14f), true) },
			{ Abilities.IceCrystalBlast, new Ability(Abilities.IceCrystalBlast, "ability_icecrystal", "Special", new Vector2(12f, 18f), true) },
			{ Abilities.BlueFire, new Ability(Abilities.BlueFire, "ability_bluefire", "Special", new Vector2(12f, 18f), true) },
			{ Abilities.EarthBlast, new Ability(Abilities.EarthBlast, "ability_earth", "Special", new Vector2(14f, 20f), true) },
			{ Abilities.ThunderBlast, new Ability(Abilities.ThunderBlast, "ability_thunder", "Special", new Vector2(14f, 20f), true) },
			{ Abilities.VolcanoBlast, new Ability(Abilities.VolcanoBlast, "ability_volcano", "Special", new Vector2(14f, 20f), true) },
			{ Abilities.ArrowAttack, new Ability(Abilities.ArrowAttack, "ability_arrow", "Special", new Vector2(10f, 16f), true) },
			{ Abilities.FlamingRain, new Ability(Abilities.FlamingRain, "ability_flamingrain", "Special", new Vector2(14f, 20f), true) },
			{ Abilities.LeaderHowl, new Ability(Abilities.LeaderHowl, "ability_howl", "Howl", new Vector2(4f, 8f), false) },
			{ Abilities.Heal, new HealAbility(Abilities.Heal, "ability_heal", "Howl", new Vector2(10f, 20f), false) },
			{ Abilities.Shield, new ShieldAbility(Abilities.Shield, "ability_shield", "Howl", Vector2.zero, false) },
			{ Abilities.Poison, new Ability(Abilities.Poison, "ability_poison", "Attack", new Vector2(6f, 10f), false) },
		};

		/// <summary>
		/// Keyed by character data ID. An ID not listed gives no kind attack, so that wolf has only
		/// claw attack and its personality ability.
		/// </summary>
		private static readonly Dictionary<int, Abilities> wolfAttacks = new Dictionary<int, Abilities>
		{
			{ 0, Abilities.FrostBreath },
			{ 11, Abilities.FireBreath },
			{ 14, Abilities.EarthBlast },
			{ 15, Abilities.IceCrystalBlast },
			{ 18, Abilities.RockAttack },
			{ 19, Abilities.ThunderBlast },
			{ 25, Abilities.FireRay },
			{ 27, Abilities.VolcanoBlast },
			{ 33, Abilities.ArrowAttack },
		};

		/// <summary>
		/// Every personality passed to GetAbilitiesForWolf must be listed here, or the lookup
		/// throws.
		/// </summary>
		private static readonly Dictionary<Personality, Abilities> personalityAbilities = new Dictionary<Personality, Abilities>
		{
			{ Personality.Alpha, Abilities.LeaderHowl },
			{ Personality.Beta, Abilities.Shield },
			{ Personality.Hunter, Abilities.Poison },
			{ Personality.Omega, Abilities.Heal },
		};

		/// <summary>
		/// A copy of the ability's data for one use.
		/// </summary>
		public static Ability CreateAbilityInstance(Abilities ability)
		{
			// Throws for a key not in the database.
			return AbilityDatabase[ability].Copy();
		}

		/// <summary>
		/// The wolf's abilities besides claw attack: its kind's attack, if it has one, then its
		/// personality's ability.
		/// </summary>
		public static IList<Abilities> GetAbilitiesForWolf(int charDataID, Personality personality)
		{
			// Example: ID 11 with Alpha gives [FireBreath, LeaderHowl], while an unlisted ID with
			// Beta gives [Shield].
			var abilities = new List<Abilities>();
			Abilities attack;
			if (wolfAttacks.TryGetValue(charDataID, out attack))
			{
				abilities.Add(attack);
			}
			abilities.Add(personalityAbilities[personality]);
			return abilities;
		}
	}
}
