/*
 * Records which fighter occupies this spawn point through a plain get-and-set property.
 */
using UnityEngine;
namespace CalvaLio
{
	public class EntitySpawnPoint : MonoBehaviour
	{
		private BattleEntityController occupyingBattleEntity;

		public BattleEntityController OccupyingBattleEntity
		{
			get
			{
				return occupyingBattleEntity;
			}
			set
			{
				occupyingBattleEntity = value;
			}
		}
	}
}
