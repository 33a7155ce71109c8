using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The promotion shown on the quit screen: two pictures downloaded from the promotion server
/// (setting RECOMMEND_URL), and the promoted link (setting RECOMMEND_LINK).
/// </summary>
public class RecommendModel : MonoBehaviour
{
	public delegate void ReceivedHandler(Texture2D recommend1, Texture2D recommend2);

	private static string url = Environment.GetEnvironmentVariable("RECOMMEND_URL") ?? "http://recommend.example/xmoto/";
	private static string link = Environment.GetEnvironmentVariable("RECOMMEND_LINK") ?? "market://details?id=com.xmoto.recommend";

	public static void Init(ReceivedHandler handler)
	{
		RecommendModel model = new GameObject("RecommendModel").AddComponent<RecommendModel>();
		model.StartCoroutine(model.Download(handler));
	}

	/// <summary>
	/// Calls back only when both pictures came.
	/// </summary>
	private IEnumerator Download(ReceivedHandler handler)
	{
		WWW picture1 = new WWW(url + "recommend1.png");
		WWW picture2 = new WWW(url + "recommend2.png");
		yield return picture1;
		yield return picture2;
		if (picture1.error == null && picture2.error == null)
		{
			handler(picture1.texture, picture2.texture);
		}
		else
		{
			Debug.Log("Recommend download failed: " + (picture1.error ?? picture2.error));
		}
		Destroy(gameObject);
	}

	public static void OpenRecommend()
	{
		Application.OpenURL(link);
	}
}
