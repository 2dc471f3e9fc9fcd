namespace AnimationOrTween
{
	/// <summary>
	/// What to do with the target object when the animation begins playing.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		/// <summary>
		/// Activates the target before the animation starts.
		/// </summary>
		EnableThenPlay = 1,
	}
}
