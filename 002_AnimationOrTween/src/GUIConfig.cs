using UnityEngine;
using System.Collections;

/// <summary>
/// Small helpers for NGUI buttons.
/// </summary>
public class GUIConfig
{
	public static void SetBtnEnabled(UIButton button, bool enabled)
	{
		button.isEnabled = enabled;
	}

	public static void SetButtonSprite(UIButton button, string spriteName)
	{
		button.normalSprite = spriteName;
		button.hoverSprite = spriteName;
	}

	/// <summary>
	/// Disables the button for the given seconds.
	/// </summary>
	public static IEnumerator SetBtnCoolDownCoroutine(UIButton button, float seconds)
	{
		SetBtnEnabled(button, false);
		yield return new WaitForSeconds(seconds);
		SetBtnEnabled(button, true);
	}
}
