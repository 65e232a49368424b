using System;
using I2.Loc;
using UnityEngine;

namespace CalvaLio
{
	/// <summary>
	/// One fighter in a battle: its team, health and recovery timer, its turn circle, and the
	/// floating messages of what lands on it. Its animator tells it when an attack is back to idle.
	/// </summary>
	public class BattleEntityController : MonoBehaviour
	{
		public int spawnPointIndex;

		public event EventHandler AttackTimerFinished;
		public event EventHandler Killed;

		#region Serialized Fields
		[SerializeField] private GameObject playerTurnCircle;
		[SerializeField] private GameObject aiTurnCircle;
		#endregion

		private BattleIdleEnteredSMB idleEnteredSMB;
		private FloatingDamageOverlay damageOverlay;

		public int TeamIndex { get; private set; }

		public bool IsPlayerTeam
		{
			get { return TeamIndex == 0; }
		}

		public IBattleEntityData BattleEntityData { get; private set; }
		public AbilitySet AbilitySet { get { return BattleEntityData.AbilitySet; } }
		public float TotalHealth { get { return BattleEntityData.Attributes.Health; } }
		public float CurrentHealth { get; private set; }
		public float RecoveryTime { get { return BattleEntityData.Attributes.RecoveryTime; } }
		public bool Shielded { get; private set; }

		/// <summary>
		/// True from an attack's trigger until the animator is back to idle.
		/// </summary>
		public bool Attacking { get; private set; }

		public BattleTimer AttackTimer { get; } = new BattleTimer();

		/// <summary>
		/// A fighter from the prefab at the path, at the full health of the data's attributes.
		/// </summary>
		public static BattleEntityController Spawn(string prefabPath, IBattleEntityData data, Vector3 position, Quaternion rotation)
		{
			BattleEntityController battleEntity = Instantiate(Resources.Load<GameObject>(prefabPath), position, rotation).GetComponent<BattleEntityController>();
			battleEntity.BattleEntityData = data;
			battleEntity.CurrentHealth = data.Attributes.Health;
			return battleEntity;
		}

		private void Awake()
		{
			AttackTimer.TimerFinished += RaiseAttackTimerFinished;
			idleEnteredSMB = GetComponent<Animator>().GetBehaviour<BattleIdleEnteredSMB>();
			idleEnteredSMB.BattleStateEntered += OnIdleEntered;
		}

		private void Update()
		{
			AttackTimer.Update();
		}

		public void ChangeTeamIndex(int teamIndex)
		{
			TeamIndex = teamIndex;
		}

		public void SpawnTurnCircle(bool aiTurn = false)
		{
			(aiTurn ? aiTurnCircle : playerTurnCircle).SetActive(true);
		}

		public void InitializeOverlays(BattleEntityOverlay overlay, FloatingDamageOverlay overlayDamage, float overlayYOffset, float damageOverlayYOffset)
		{
			overlay.followTarget.yOffset = overlayYOffset;
			overlayDamage.GetComponent<UIFollowTarget>().yOffset = damageOverlayYOffset;
			damageOverlay = overlayDamage;
		}

		/// <summary>
		/// The turn circle goes when the fighter strikes.
		/// </summary>
		public void PlayAttack(string attackTrigger)
		{
			playerTurnCircle.SetActive(false);
			aiTurnCircle.SetActive(false);
			Attacking = true;
			GetComponent<Animator>().SetTrigger(attackTrigger);
		}

		/// <summary>
		/// A shield blocks the whole hit and is used up; at zero health the fighter is killed.
		/// </summary>
		public void TakeDamage(float damage)
		{
			if (Shielded)
			{
				Shielded = false;
				damageOverlay.SpawnMessage(LocalizationManager.GetTermTranslation("Blocked"), Color.blue);
				return;
			}

			CurrentHealth = Mathf.Max(0f, CurrentHealth - damage);
			damageOverlay.SpawnMessage("-" + damage, Color.red);
			if (CurrentHealth <= 0f)
			{
				if (Killed != null)
				{
					Killed(this, null);
				}
				Destroy(gameObject);
			}
		}

		public void Heal(float amount)
		{
			CurrentHealth = Mathf.Min(TotalHealth, CurrentHealth + amount);
			damageOverlay.SpawnMessage("+" + amount, Color.green);
		}

		public void AddShield()
		{
			Shielded = true;
			damageOverlay.SpawnMessage(LocalizationManager.GetTermTranslation("Shield"), Color.blue);
		}

		public void Cleanup()
		{
			AttackTimer.TimerFinished -= RaiseAttackTimerFinished;
			idleEnteredSMB.BattleStateEntered -= OnIdleEntered;
		}

		/// <summary>
		/// A tap on the fighter, sent by the UI camera; the battle camera decides whether it counts.
		/// </summary>
		private void OnClick()
		{
			BattleCamera.Instance.SelectEntity(this);
		}

		private void RaiseAttackTimerFinished(object sender, EventArgs args)
		{
			if (AttackTimerFinished != null)
			{
				AttackTimerFinished(this, null);
			}
		}

		private void OnIdleEntered(object sender, EventArgs args)
		{
			Attacking = false;
		}
	}
}
