using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Toggles the object's active state.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These values mirror Direction's signs: -1 for reverse, 1 for forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
