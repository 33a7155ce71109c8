using UnityEngine;

/// <summary>
/// The fail screen: a run fails once, and the screen shows a tip.
/// </summary>
public class Failed : MonoBehaviour
{
	public static bool failedFlag = false;
	public UILabel tipLabel;

	public void OnFailed()
	{
		if (failedFlag)
		{
			return;
		}
		failedFlag = true;
		if (tipLabel != null)
		{
			tipLabel.text = Tips.GenerateTip();
		}
		FlurryInterface.logEvent(FlurryInterface.FlurryEvent.GameFail.ToString() + GameConfig.currentLevel);
	}
}
