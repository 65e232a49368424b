using UnityEngine;

namespace CalvaLio
{
	/// <summary>
	/// The battle's UI, handed to the player's overlays.
	/// </summary>
	public class BattleUIManager : MonoBehaviour
	{
	}
}
