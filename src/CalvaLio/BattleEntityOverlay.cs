/*
 * Initialize stores the follow component, team and fighter, then starts the alpha tween to fade
 * the overlay in. Update rewrites the health label each frame as current over total. OnDestroy
 * raises OnOverlayDestroyed so listeners can drop the overlay.
 */
using System;
using UnityEngine;

namespace CalvaLio
{
	/// <summary>
	/// A fighter's health over it; the player's wolves also show the upgrade overlay.
	/// </summary>
	public class BattleEntityOverlay : MonoBehaviour
	{
		public BattleTeam battleTeam;
		public BattleUIManager battleUIManager;
		public CharacterEntity characterEntity;
		public TweenAlpha tweenAlpha;
		public GameObject upgradeOverlayGO;
		public UILabel healthLabel;

		public event Action<BattleEntityOverlay> OnOverlayDestroyed;

		private BattleEntityController battleEntity;

		public UIFollowTarget followTarget { get; private set; }

		public void Initialize(UIFollowTarget followTarget, BattleTeam battleTeam, BattleEntityController battleEntity)
		{
			this.followTarget = followTarget;
			this.battleTeam = battleTeam;
			this.battleEntity = battleEntity;
			tweenAlpha.PlayForward();
		}

		private void Update()
		{
			// A killed fighter is destroyed, and Unity's null check then stops the updates,
			// leaving the last text shown.
			if (battleEntity != null)
			{
				healthLabel.text = battleEntity.CurrentHealth + "/" + battleEntity.TotalHealth;
			}
		}

		private void OnDestroy()
		{
			if (OnOverlayDestroyed != null)
			{
				OnOverlayDestroyed(this);
			}
		}
	}
}
