using UnityEngine;

public class ChangeGravity : MonoBehaviour
{
	/// <summary>
	/// The engine's gravity as the game started, saved by Init.
	/// </summary>
	public static Vector3 originalGravitySetting;
}
