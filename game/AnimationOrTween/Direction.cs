namespace AnimationOrTween
{
	/// <summary>
	/// Playback direction of a tween.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The signs match playback direction; Toggle (0) flips the current direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
