/*
 * Picks the fighters that have lost the most health, keeping a top list sorted by loss through
 * insertion.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
	public static class BattleUtilities
	{
		public static IList<BattleEntityController> GetEntityWithMostHealthLost(IList<BattleEntityController> entities, int numOfTargets = 1)
		{
			// With enough slots for every fighter, every fighter is returned, still in order.
			if (numOfTargets >= entities.Count)
			{
				numOfTargets = entities.Count;
			}

			// Slots start at float.MinValue so the first fighters always fill them.
			float[] maxHealthLosses = new float[numOfTargets];
			for (int i = 0; i < maxHealthLosses.Length; i++)
			{
				maxHealthLosses[i] = float.MinValue;
			}

			IList<BattleEntityController> result = new List<BattleEntityController>();
			BattleEntityController[] topTargets = new BattleEntityController[numOfTargets];

			foreach (var entity in entities)
			{
				float healthLost = entity.TotalHealth - entity.CurrentHealth;

				for (int i = 0; i < maxHealthLosses.Length; i++)
				{
					// Strict comparison keeps the earlier fighter ahead on ties.
					if (healthLost > maxHealthLosses[i])
					{
						// Lower entries shift down one slot and the last drops off, e.g. losses 5,
						// 2 with 3 arriving become 5, 3.
						for (int j = maxHealthLosses.Length - 1; j > i; j--)
						{
							maxHealthLosses[j] = maxHealthLosses[j - 1];
							topTargets[j] = topTargets[j - 1];
						}
						maxHealthLosses[i] = healthLost;
						topTargets[i] = entity;
						// Pushing i past the end leaves the loop once the fighter is placed.
						i = maxHealthLosses.Length;
					}
				}
			}

			foreach (var target in topTargets)
			{
				result.Add(target);
			}

			return result;
		}
	}
}
