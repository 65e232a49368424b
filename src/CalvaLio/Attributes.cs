namespace CalvaLio
{
	/// <summary>
	/// A fighter's health and the seconds it needs to recover between turns.
	/// </summary>
	public class Attributes
	{
		public Attributes(float health, float recoveryTime)
		{
			Health = health;
			RecoveryTime = recoveryTime;
		}

		public float Health { get; private set; }

		public float RecoveryTime { get; private set; }
	}
}
