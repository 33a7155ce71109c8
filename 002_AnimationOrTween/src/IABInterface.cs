/*
 * Runs Android in-app purchases through the activity. Awake maps item IDs to coin amounts from the
 * PurchaseGold children of itemsRoot, and Start asks for details on every coin, promo bundle and
 * remove-ads ID. OnSkusQueryFinish writes the returned prices into the labels. OnIABPurchased
 * parses a result string, grants the item, logs it and submits a purchase record. Debug builds
 * skip the query and use test values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class IABInterface : MonoBehaviour
{
	public UIButton storeBtn;
	public Transform itemsRoot;
	public static bool hasSkusDetails = false;
	public static GameObject bundleUIObj;
	public static Dictionary<string, object> skusDetais;
	
	private static Dictionary<string, int> skus = null;
	
	private void Awake()
	{
		if (skus == null)
		{
			skus = new Dictionary<string, int>();
			foreach (Transform item in itemsRoot)
			{
				// Every child of itemsRoot needs a PurchaseGold below it, and a repeated itemId
				// makes Add throw ArgumentException.
				skus.Add(item.GetComponentInChildren<PurchaseGold>().itemId, item.GetComponentInChildren<PurchaseGold>().amount);
				ProductProperties.AddProductInfo(item.GetComponentInChildren<PurchaseGold>().itemId, item.GetComponentInChildren<PurchaseGold>().price, string.Empty);
			}
		}
	}
	
	void Start()
	{
		if (!Debug.isDebugBuild)
		{
			hasSkusDetails = false;
			QuerySkusDetails();
		}
	}
	
	public static void IABPurchase(string itemId)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("callPurchase", itemId);
	}
	
	private void QuerySkusDetails()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			// Each ID maps to itself before the JSON is sent. An ID shared by a coin item, a
			// bundle or the remove-ads entry makes Add throw.
			Dictionary<string, string> queryDict = new Dictionary<string, string>();
			foreach (KeyValuePair<string, int> item in skus)
			{
				queryDict.Add(item.Key, item.Key);
			}
			
			foreach (KeyValuePair<string, PromoBundleManager.PromoBundle> item in PromoBundleManager.promoBundles)
			{
				queryDict.Add(item.Key, item.Key);
			}
			queryDict.Add(SplashUI.RemoveAdsID, SplashUI.RemoveAdsID);

			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("querySkusDetails", ((IDictionary)queryDict).toJson());
		}
	}

	public void OnSkusQueryFinish(string jsonSkusDetais)
	{
		skusDetais = jsonSkusDetais.dictionaryFromJson();
		
		foreach (Transform item in itemsRoot)
		{
			// Each reply value is itself JSON and is parsed again for price. An itemsRoot entry
			// missing from the reply throws KeyNotFoundException and leaves hasSkusDetails false.
			Dictionary<string, object> skuDetails = skusDetais[item.GetComponentInChildren<PurchaseGold>().itemId].ToString().dictionaryFromJson();
			item.GetComponentInChildren<PurchaseGold>().priceLabel.text = skuDetails["price"].ToString();
			
		}

		hasSkusDetails = true;
	}

	public void OnIABPurchased(string result)
	{
		Debug.Log(result);
		// The result needs at least three fields, itemId|orderId|result, e.g. "coins1|order7|1";
		// fewer throw IndexOutOfRangeException.
		string[] resultSplitString = result.Split(new char[]{'|'});
		string itemId = resultSplitString[0];
		string orderId = resultSplitString[1];
		string purchaseResult = resultSplitString[2];
		float priceForCNY = 0.0f;
		string name = string.Empty;
		
		// These flags are cleared for every result, success or not, before the result field is
		// checked.
		PurchaseGold.processing = false;
		PromoBundleUI.processing = false;
		SplashUI.processing = false;
		
		// Only "1" counts as success; for any other value nothing more happens.
		if (purchaseResult == "1")
		{
			Debug.Log(itemId + " purchase OK.");

			if (skus.ContainsKey(itemId))
			{
				if (!Debug.isDebugBuild)
				{
					GameDataManger.AfterPurchaseCurrency( skus[itemId] ) ;
					FlurryInterface.logEvent(itemId);

					foreach (Transform item in itemsRoot)
					{
						if (item.GetComponentInChildren<PurchaseGold>().itemId == itemId)
						{
							Debug.Log(item.GetComponentInChildren<PurchaseGold>().itemId);
							Debug.Log(itemId);
							// A price of 12 gives 12 / 6 - 0.01 = 1.99, which becomes the
							// submitted amount.
							priceForCNY = item.GetComponentInChildren<PurchaseGold>().price / 6.0f - 0.01f;
							name = string.Format("{0} gold coins", item.GetComponentInChildren<PurchaseGold>().amount);
						}
					}
				}
				else
				{
					// Debug builds add a fixed 10000 whatever the pack holds, and send no event.
					GameDataManger.IncreaseCurrencyAmountSFX(10000) ;
				}
			}
			else if (PromoBundleManager.promoBundles.ContainsKey(itemId))
			{
				PromoBundleManager.promoBundles[itemId].PurchaseSuccess();
				FlurryInterface.logEvent(itemId);
				
				priceForCNY = PromoBundleManager.promoBundles[itemId].itemPrice;
				name = PromoBundleManager.promoBundles[itemId].itemName;
				
				if (bundleUIObj != null)
				{
					bundleUIObj.GetComponent<PromoBundleUI>().Close();
					bundleUIObj = null;
				}
			}
			else if (SplashUI.RemoveAdsID == itemId)
			{
				Debug.Log("Remove Ad action");
				priceForCNY = 1.99f;
				name = SplashUI.RemoveAdsName;
				FlurryInterface.logEvent(itemId);
				GameDataManger.SetRemoveAd( 1 ) ;
			}
			
			// name stays empty if itemId matched no branch, or if it matched a coin item with no
			// itemsRoot child; then nothing is submitted.
			if (!Debug.isDebugBuild)
			{
				if (name != string.Empty)
				{
					PurchaseRecordToHZ.SubmitPurchaseRecord(orderId, priceForCNY.ToString(), name);
				}
				else
				{
					Debug.Log("not found itemId: " + itemId);
				}
			}
			else
			{
				//test for no purchase name condition
				PurchaseRecordToHZ.SubmitPurchaseRecord("testOrder", "1.23", "testItem");
			}
			
			// This runs for every success, including unmatched IDs and debug builds.
			TalkingDataControl.payment.Success();
		}
	}
}
