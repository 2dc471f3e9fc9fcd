namespace AnimationOrTween
{
	/// <summary>
	/// Which way to play an animation.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		/// <summary>
		/// Toggle, 0, lies between the signed directions.
		/// </summary>
		Toggle = 0,
		Forward = 1,
	}
}
