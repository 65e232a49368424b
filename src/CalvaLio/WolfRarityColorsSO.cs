/*
 * Asset, created from the CalvaLio/WolfRarityColors menu, that holds one inspector-set colour for
 * each wolf rarity.
 */
using UnityEngine;

namespace CalvaLio
{
	[CreateAssetMenu(menuName = "CalvaLio/WolfRarityColors")]
	public class WolfRarityColorsSO: ScriptableObject
	{
		public Color CommonColor;
		public Color EndangeredColor;
		public Color MightyColor;
		public Color RareColor;
		public Color HeroColor;

		public Color GetColorForRarity(Rarity rarity){
			switch (rarity) {
			case Rarity.Common:
				return this.CommonColor;
			case Rarity.Endangered:
				return this.EndangeredColor;
			case Rarity.Mighty:
				return this.MightyColor;
			case Rarity.Rare:
				return this.RareColor;
			case Rarity.Hero:
				return this.HeroColor;
            }
			// Reached for any Rarity value without a case; it logs an error and returns black
			// instead of throwing.
			Debug.LogError("no such color for rarity!");
			return Color.black;
		}
	}
}
