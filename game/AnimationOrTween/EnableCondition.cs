using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Tween reaction includes a choice to possibly enable the target prior to playback.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Don't do anything. Tween will toggle game objects on its own based on its direction.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// Starts the animation from the start if its end was reached and then plays it forward.
		/// </summary>

		EnableThenPlay = 1,
	}
}
