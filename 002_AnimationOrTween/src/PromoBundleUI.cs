/*
 * Shows one promotional bundle's price and starts its purchase. Start takes the price from the
 * store's SKU details when they are loaded and contain itemId, and otherwise formats the bundle's
 * itemPrice from PromoBundleManager. OnPurchase sets the static processing flag, registers this
 * object with IABInterface, logs the payment request and calls IABPurchase. Close clears the flag
 * and destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class PromoBundleUI : MonoBehaviour
{
	/// <summary>
	/// Static and shared by every bundle UI, so each open instance's Update shows or hides its own
	/// processingUI to match it.
	/// </summary>
	public static bool processing=false;
	
	public string itemId;
	public string wpItemId;
	public string WP8CMCCBillingIndex;
	
	public GameObject processingUI;
	
	
	public UILabel originalPriceLabel;
	public UILabel discountPriceLabel;
	
	private bool adFlag=false;
	// Use this for initialization
	void Start()
	{		
		if(IABInterface.hasSkusDetails&&IABInterface.skusDetais.ContainsKey(itemId))
		{
			string json=IABInterface.skusDetais[itemId].ToString();	
			
			
			Dictionary<string, object> skuDetail=json.dictionaryFromJson();			
	
			discountPriceLabel.text=skuDetail["price"].ToString();			
		}
		else
		{
	        if(GameDataManger.GetLanguageStatus()=="Chinese")
			{
				// Example: itemPrice 0.99 gives (0.99+0.01)*6 = 6, which the N format shows with
				// two decimals as ￥6.00.
				discountPriceLabel.text=string.Format("￥{0:N}",(PromoBundleManager.promoBundles[itemId].itemPrice+0.01)*6);
			}
			else
			{
				discountPriceLabel.text="$"+PromoBundleManager.promoBundles[itemId].itemPrice;
			}
		}	
	}
	
	// Update is called once per frame
	void Update()
	{
		if(processing && !processingUI.activeSelf)
		{		
			processingUI.SetActive(true);		 		
		}
		
		if(!processing && processingUI.activeSelf)
		{
			processingUI.SetActive(false);		
		}
	}

    void OnPurchase()
	{		
		processing=true;		
		IABInterface.bundleUIObj=gameObject;		
		Debug.Log("购买礼包统计 itemId:"+itemId+" name:"+ProductProperties.GetPruductName(itemId)+" price:"+ProductProperties.GetPruductPriceForCNY(itemId));
		TalkingDataControl.payment.Request(ProductProperties.GetPruductName(itemId),ProductProperties.GetPruductPriceForCNY(itemId).ToString(),1);
		IABInterface.IABPurchase(itemId);
    }
	
	
	public void Close()
	{
		processing=false;
		Destroy(gameObject);
	}
	
	public void SetAdFlag(bool set)
	{
		adFlag=set;
	}
	
	public static void ShowBundleUI(int bundleId,GameObject UIParent,bool hasAd)
	{		
		// The prefab path is built from the bundle number, so bundleId 3 loads UI/PromoBundle3; it
		// is then placed at the parent's origin at unit scale.
		GameObject tempGameObj=Instantiate(Resources.Load("UI/PromoBundle"+bundleId)) as GameObject;   
		tempGameObj.transform.parent = UIParent.transform;
        tempGameObj.transform.localPosition = Vector3.zero;
        tempGameObj.transform.localScale = Vector3.one;		
	}
}
