/*
 * Builds a team's list of fighter data, of at most three entries, from three named slots, from a
 * list, or from one entry repeated.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
	public class BattleTeamEntityData
	{
		public BattleTeamEntityData(IBattleEntityData centerEntityData, IBattleEntityData foremostEntityData, IBattleEntityData backEntityData)
		{
			_battleEntityDatas = new List<IBattleEntityData>();
			// Null slots are skipped, so the list keeps center, foremost, back order with gaps
			// closed.
			if (centerEntityData != null)
			{
				_battleEntityDatas.Add(centerEntityData);
			}

			if (foremostEntityData != null)
			{
				_battleEntityDatas.Add(foremostEntityData);
			}

			if (backEntityData != null)
			{
				_battleEntityDatas.Add(backEntityData);
			}
		}

		public BattleTeamEntityData(IList<IBattleEntityData> battleDataList)
		{
			_battleEntityDatas = new List<IBattleEntityData>();
			// Only the first three items are read; nulls among them are dropped, so the result can
			// be shorter.
			for (int i = 0; i < 3 && i < battleDataList.Count; i++)
			{
				if (battleDataList[i] != null)
				{
					_battleEntityDatas.Add(battleDataList[i]);
				}
			}
		}

		public BattleTeamEntityData(IBattleEntityData entityData)
		{
			_battleEntityDatas = new List<IBattleEntityData>();
			for (int i = 0; i < 3; i++)
			{
				// The same data is added three times, null included.
				_battleEntityDatas.Add(entityData);
			}
		}

		public List<IBattleEntityData> _battleEntityDatas { get; private set; }
	}
}
