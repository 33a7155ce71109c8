/*
 * Registers each gold pack in static lookups keyed by its amount and starts an in-app purchase
 * when clicked. A static processing flag blocks a second purchase while one runs and drives every
 * pack's processingUI overlay from Update.
 */
using UnityEngine;
using System.Collections.Generic;
public class PurchaseGold : MonoBehaviour
{
	
	public static bool processing=false;
	public static Dictionary<int,PurchaseGold> purchaseGoldBoard=new Dictionary<int,PurchaseGold>();    //板子
	public static List<int> goldAmountList=new List<int>(); 
	
	public int amount;
	public UILabel priceLabel;
	
	public string itemId;
	public string wpItemId;
	public string melrarelItemId;
	public float price;
	public string WP8CMCCBillingIndex;
	public string WP8CMCCBillingPrice;
	
	public GameObject processingUI;
	// Use this for initialization
	void Start()
	{
		// In development builds the item id is replaced with Google Play's static test product id.
		if(Debug.isDebugBuild)
		{
			itemId="android.test.purchased";
		}
		
		
		// A later pack with the same amount replaces the earlier one, so the board and the list
		// hold one entry per amount.
		if(purchaseGoldBoard.ContainsKey(amount))
		{
			purchaseGoldBoard.Remove(amount);			
			goldAmountList.Remove(amount);			
		}
		
		purchaseGoldBoard.Add(amount,this);
		goldAmountList.Add(amount);		
	}
	
	// Update is called once per frame
	void Update()
	{
		if(processingUI==null)
		{
			return;
		}
		
		if(processing && !processingUI.activeSelf)
		{		
			processingUI.SetActive(true);		 		
		}
		
		if(!processing && processingUI.activeSelf)
		{
			processingUI.SetActive(false);		
		}
	}


    public void OnClick()
	{		
		// Nothing in this class clears the flag, so clicks stay ignored until other code resets
		// it.
		if(processing)
		{
			return;
		}
			
		processing=true; 		
		Debug.Log("Name:"+amount+"金币"+" 价格:"+ProductProperties.GetPruductPriceForCNY(itemId));
		TalkingDataControl.payment.Request(amount+"金币",ProductProperties.GetPruductPriceForCNY(itemId).ToString(),amount);
		IABInterface.IABPurchase(itemId);
    }	
}
