using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Tween reaction includes a choice to disable game objects when done.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The sign matches the Direction the tween must finish in before the object is disabled.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable		= 0,
		DisableAfterForward = 1,
	}
}
