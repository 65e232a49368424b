using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
	/// <summary>
	/// The camera over the arena. While interaction is on, a tap on a fighter of the selectable
	/// team is reported once, then interaction goes off.
	/// </summary>
	public class BattleCamera : MonoBehaviour
	{
		public static BattleCamera Instance;

		public bool enableInteraction;
		public int selectableTeamIndex;

		public delegate void OnInteractionMade(IList<BattleEntityController> battleEntities);
		public event OnInteractionMade InteractionMade;

		private void Awake()
		{
			Instance = this;
		}

		public void SelectEntity(BattleEntityController battleEntity)
		{
			if (!enableInteraction || battleEntity.TeamIndex != selectableTeamIndex)
			{
				return;
			}

			enableInteraction = false;
			if (InteractionMade != null)
			{
				InteractionMade(new[] { battleEntity });
			}
		}
	}
}
