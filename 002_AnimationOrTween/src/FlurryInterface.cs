/*
 * Forwards analytics calls from C# to the Android activity. On Android, each static method looks
 * up UnityPlayer.currentActivity and calls a Java method with a fixed name on it; on any other
 * platform, each method does nothing. Init runs once per process, from the first instance's Awake.
 * Dictionary parameters are converted by ToJavaHashMap before the call.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryInterface: MonoBehaviour {

	public enum FlurryEvent
	{
		UnlockMoto,
		UnlockOutfit,
		UnlockScene,
		UnlockLevel,
		
		PurchaseGold,
		GameSave,
		GameLoad,

		SummaryOfLevel,
		
		PlayInfo,
		
		BuySave,
		
		WatchAdFail,
		WatchAd,
		WatchAdSuccess,
		
		GameFail,
		GameWin,
		
	}
	
	/// <summary>
	/// Both this and channelID are read only by Init, so they must be set before the first instance
	/// awakes; values set later are never sent.
	/// </summary>
	public static string umengApiKey = "YOUR_UMENG_APP_KEY";
	public static string channelID = "GooglePlay";

	/// <summary>
	/// This flag is static, so it is shared across instances and scene loads, and a second instance
	/// of this component skips Init.
	/// </summary>
	private static bool initDone = false;
	
	private void Awake()
	{
		if(initDone == false)
		{
			Init();
			initDone = true;
		}
	}
	
	private void Init()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		    // The activity must define InitUmeng taking two strings, or AndroidJavaObject.Call
		    // throws.
		    jo.Call("InitUmeng", umengApiKey, channelID);
		}
	}
	
	
	public static void logEvent(string eventName)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		    jo.Call("logEvent", eventName);
		}
	}
	

	public static void logEvent(string eventName, bool isTimed)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		    jo.Call("logEventT", eventName, isTimed);
		}
	}
	
	/// <summary>
	/// parameters must not be null, because ToJavaHashMap enumerates it.
	/// </summary>
	public static void logEvent(string eventName, Dictionary<string,string> parameters)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		    jo.Call("logEventWithPara", eventName, ToJavaHashMap(parameters));
		}
	}
	
	public static void logEvent(string eventName, Dictionary<string,string> parameters, bool isTimed)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		    jo.Call("logEventPT", eventName, ToJavaHashMap(parameters), isTimed);
		}
	}
	
	/// <summary>
	/// Only the name is sent; no state is kept in C# between a timed logEvent and this call.
	/// </summary>
	public static void endTimedEvent(string eventName)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		    jo.Call("endTimedEvent", eventName);
		}
	}
	
	public static void endTimedEvent(string eventName, Dictionary<string,string> parameters)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		    jo.Call("endTimedEventP", eventName, ToJavaHashMap(parameters));
		}
	}


	/// <summary>
	/// Builds a java.util.HashMap and calls put on it through raw JNI for each entry, so
	/// {"level":"3"} becomes a one-pair map and an empty dictionary gives an empty map. It needs
	/// the Android runtime, and the callers here use it only inside their Android branches.
	/// </summary>
	public static AndroidJavaObject ToJavaHashMap(Dictionary<string,string> dic)
	{
		AndroidJavaObject hashMap = new AndroidJavaObject("java.util.HashMap");
		var putMethod = AndroidJNIHelper.GetMethodID(hashMap.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
		var args = new object[2];

		
		foreach(KeyValuePair<string, string> entry in dic)
		{
			// The using blocks dispose the C# wrappers once put returns; the map holds its own
			// references, so its entries stay reachable.
			using (AndroidJavaObject k = new AndroidJavaObject("java.lang.String", entry.Key))
				using (AndroidJavaObject v = new AndroidJavaObject("java.lang.String", entry.Value))
				{
					args[0] = k;
					args[1] = v;
					AndroidJNI.CallObjectMethod(hashMap.GetRawObject(), putMethod, AndroidJNIHelper.CreateJNIArgArray(args));
				}
		}
		return hashMap;
	}
}
