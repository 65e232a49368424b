/*
 * Spawns and shows the UI overlays that follow each fighter: a status overlay and a floating
 * damage overlay, offset by the fighter's side. Status overlays are kept in per-side lists so a
 * whole side can be faded through each overlay's alpha tween. The handlers added in Awake hide
 * every overlay when a chosen action has a playable quick-time event or the battle ends, and show
 * them again when the quick-time sequence finishes. Each overlay drops out of its list through
 * OnOverlayDestroyed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
	public class BattleOverlayManager : MonoBehaviour
	{
		public BattleUIManager battleUIManager;
		public PlayerActionSelectionHandler playerActionSelectionHandler;
		public TurnBasedBattleController turnBattleController;
		public ActionExecutionHandler actionHandler;
		public UIOverlayDisplayer overlayDisplayer;

		[SerializeField]
		private GameObject battleEntityOverlayPrefab;

		[SerializeField]
		private GameObject floatingDamageOverlayPrefab;

		public List<BattleEntityOverlay> enemyOverlayList;
		public List<BattleEntityOverlay> playerOverlayList;

		public bool canShowUpgradeButton = true;

		/// <summary>
		/// Offsets handed to the fighter with its overlays; the damage overlay spawns at this value
		/// plus overlayDamageDelta.
		/// </summary>
		public float overlayOffsetYPlayer = -1.9f;
		public float overlayOffsetYEnemy = 4.5f;

		public float overlayDamageDelta = 1.2f;

		public void Awake()
		{
			playerActionSelectionHandler.SelectionFinished += TryHideOverlays;
			actionHandler.OnQuickTimeFinished += ShowAllOverlays;
			turnBattleController.BattleCompleted += HideOverlays;
		}

		public void HideOverlays(int winningTeam)
		{
			ShowAllOverlays(false);
		}

		public void TryHideOverlays(ActionParams actionParams)
		{
			// Overlays hide only when the ability has a quick-time event and playing it is
			// allowed; otherwise they stay shown.
			if (actionParams.ability.HasQTE && actionParams.canPlayQTEs)
			{
				ShowAllOverlays(false);
			}
		}

		public void SpawnOverlays(BattleEntityController newBattleEntity, CharacterEntity characterEntity)
		{
			UIFollowTarget followTarget = overlayDisplayer.SpawnUIOverlayForTransform(newBattleEntity.transform, battleEntityOverlayPrefab);
			followTarget.canHide = false;
			BattleEntityOverlay overlay = followTarget.GetComponent<BattleEntityOverlay>();
			float yOffset = 0f;
			BattleTeam battleTeam;
			if (newBattleEntity.IsPlayerTeam)
			{
				yOffset = overlayOffsetYPlayer;
				battleTeam = BattleTeam.PLAYER;
				playerOverlayList.Add(overlay);
				overlay.battleUIManager = battleUIManager;
				// The upgrade button appears only on player overlays, and the character entity is
				// attached only when one is given.
				if (canShowUpgradeButton)
				{
					overlay.upgradeOverlayGO.SetActive(true);

					if (characterEntity != null)
					{
						overlay.characterEntity = characterEntity;
					}
				}
			}
			else
			{
				yOffset = overlayOffsetYEnemy;
				battleTeam = BattleTeam.ENEMY;
				enemyOverlayList.Add(overlay);
			}

			overlay.Initialize(followTarget, battleTeam, newBattleEntity);
			overlay.OnOverlayDestroyed += RemoveOverlayFromTeamList;

			// E.g. an enemy gets 4.5 + 1.2 = 5.7, a player -1.9 + 1.2 = -0.7.
			float damageOverlayYOffset = yOffset + overlayDamageDelta;

			UIFollowTarget damageOverlayfollow = overlayDisplayer.SpawnUIOverlayForTransform(newBattleEntity.transform, floatingDamageOverlayPrefab, damageOverlayYOffset);
			FloatingDamageOverlay overlayDamage = damageOverlayfollow.GetComponent<FloatingDamageOverlay>();

			newBattleEntity.InitializeOverlays(overlay, overlayDamage, yOffset, damageOverlayYOffset);
		}

		public void DeactivateUpgradeButtons()
		{
			foreach (BattleEntityOverlay overlay in playerOverlayList)
			{
				overlay.upgradeOverlayGO.SetActive(false);
			}
		}

		public void ShowAllOverlays()
		{
			ShowAllOverlays(true);
		}
		public void ShowAllOverlays(bool show)
		{
			ShowTeamOverlay(BattleTeam.PLAYER, show);
			ShowTeamOverlay(BattleTeam.ENEMY, show);
		}

		public void ShowTeamOverlay(BattleTeam battleTeam, bool show)
		{
			List<BattleEntityOverlay> overlayList;
			// Any side other than PLAYER uses the enemy list.
			if (battleTeam == BattleTeam.PLAYER)
			{
				overlayList = playerOverlayList;
			}
			else
			{
				overlayList = enemyOverlayList;
			}

			foreach (BattleEntityOverlay overlay in overlayList)
			{
				if (show)
				{
					// Showing plays the alpha tween forward and hiding plays it in reverse, so one
					// tween serves both.
					overlay.tweenAlpha.PlayForward();
				}
				else
				{
					overlay.tweenAlpha.PlayReverse();
				}
			}
		}

		public void RemoveOverlayFromTeamList(BattleEntityOverlay overlay)
		{
			// Uses the side stored on the overlay by Initialize, so it leaves the list it was
			// added to.
			if (overlay.battleTeam == BattleTeam.PLAYER)
			{
				playerOverlayList.Remove(overlay);
			}
			else
			{
				enemyOverlayList.Remove(overlay);
			}
		}
	}
}
