using UnityEngine;

namespace AnimationOrTween
{
/// <summary>
	/// Used when toggling the object's active state instead of just disabling the game object.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is zero, so an unset field takes no enabling action.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
