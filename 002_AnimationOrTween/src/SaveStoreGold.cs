/*
 * Store entry selling save packs for gold. Awake finds its labels by child name and writes the
 * count, the old price and the current price. OnClick asks GameDataManger.UnlockItem to buy the
 * proId good, and its callback grants the saves, flags the save button to refresh, shows a tip and
 * logs the event.
 */
using UnityEngine;
using System.Collections.Generic;
public class SaveStoreGold : MonoBehaviour
{

	public static bool processing = false;
	
	public string proId;

	public int price;
	public int saveCount;
	
	GameObject _saveCount;
	GameObject _nowPrice;
	GameObject _oldPrice;
	
	GameObject processingUI;
	
	void Awake ()
	{
		
		// Needs a ProcessingPrompt child two levels up; if it is missing, FindChild returns null
		// and this throws.
		processingUI = transform.parent.parent.FindChild ("ProcessingPrompt").gameObject;
		
		_saveCount = transform.FindChild ("Count").gameObject;
		_nowPrice = transform.FindChild ("Price").gameObject;
		_oldPrice = transform.FindChild ("OldPrice").gameObject;
		
		// 999999 takes the unlimited branch: the count label is left unchanged and the old-price
		// label shows the Unlimited text.
		if (saveCount == 999999) {
			_oldPrice.GetComponent<UILabel> ().text = Localization.Get ("Unlimited");
		} else {
			_saveCount.GetComponent<UILabel> ().text = "x" + saveCount;
			
			
			// Example: saveCost 100 and saveCount 5 show 500 as the old price.
			_oldPrice.GetComponent<UILabel> ().text = string.Format (Localization.Get ("SomeGold"), GameConfig.saveCost * saveCount);

		}
		
		_nowPrice.GetComponent<UILabel> ().text = string.Format (Localization.Get ("SomeGold"), price);


	}
	
	void Update ()
	{

		if (processing && ! processingUI.activeSelf) {
			processingUI.SetActive (true);
		}
		
		if (!processing && processingUI.activeSelf) {
			processingUI.SetActive (false);
		}
	}
	
	
	void OnClick ()
	{
		GameDataManger.UnlockItem (GameDataManger.GetVirtualGoodInfo (proId),
															delegate {
																    
			Dictionary<string,string> properties = new Dictionary<string,string> ();
															    if (saveCount == 999999) {
																	// The unlimited pack switches save mode on instead
																	// of adding to the fixed count.
																	GameDataManger.SetSaveMode (true);
																	properties.Add ("SaveFile", "forever");
															    } else {
																	GameDataManger.IncFixedSaveCnt (saveCount);
																	properties.Add ("SaveFile", "saveCount" + saveCount.ToString ());
															    }
			
																
															    SaveBtnToggle.refreshFlag = true;
															    print ("aa");
															    GameDataManger.ShowTipMessageShow (TipMsgType.Buy);
			
			FlurryInterface.logEvent (FlurryInterface.FlurryEvent.BuySave.ToString () + proId, properties);
		}
		);        
	}

}
