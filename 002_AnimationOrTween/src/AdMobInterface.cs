/*
 * On Android only, asks the current Unity player activity to run its Java RemoveBanner method;
 * elsewhere does nothing.
 */
using UnityEngine;

public class AdMobInterface : MonoBehaviour
{
	public static void RemoveBanner()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		    jo.Call("RemoveBanner");
		}
	}
}
