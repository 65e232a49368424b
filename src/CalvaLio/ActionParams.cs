namespace CalvaLio
{
	/// <summary>
	/// One action to run: who casts which ability on which targets, and how it is played.
	/// </summary>
	public class ActionParams
	{
		public BattleEntityController caster;
		public BattleEntityController[] targets;
		public Ability ability;
		public float damageMultiplier;
		public bool canPlayQTEs;
		public bool moveToTarget;
		public bool playAttackAnimation;

		public ActionParams(BattleEntityController caster, BattleEntityController[] targets, BattleEntityTeam casterTeam, Ability ability, float damageMultiplier, bool canPlayQTEs, bool moveToTarget, bool playAttackAnimation)
		{
			this.caster = caster;
			this.targets = targets;
			this.ability = ability;
			this.damageMultiplier = damageMultiplier;
			this.canPlayQTEs = canPlayQTEs;
			this.moveToTarget = moveToTarget;
			this.playAttackAnimation = playAttackAnimation;
		}
	}
}
