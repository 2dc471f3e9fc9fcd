namespace AnimationOrTween
{
	/// <summary>
	/// Whether the animation will shut off the target object upon completion.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Signs match Direction, so a condition compares against the direction played.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
