/*
 * Shows either the upgrade panel or the max-level panel for one motorbike, and runs a paid
 * upgrade. Start takes the bike id from MotorStatus on rootObj, loads that bike's config prefab to
 * get the per-step prices, derives the top level from them, then calls RefreshUI. DoUpgrade
 * charges through GameDataManger.UnlockItem. Only in its success callback does it raise the stored
 * level, report the purchase, close the upgrade finger guide, redraw the panels and play the refit
 * effect.
 */
using UnityEngine;

public class UpgradeUICtrl : MonoBehaviour {
	
	public GameObject maxUI;
	public GameObject upgradeUI;
	public GameObject rootObj;
	public GameObject statusChangeObj;

	private GameObject Finger;
	public int motoId;		//车辆编号，根据它决定显示哪辆车
	public int motoLv;		//车的等级
	public int[] upgradePriceList;
	private int maxLv;		//车辆最大等级

	void Start () {
		Finger = transform.parent.parent.parent.parent.FindChild("FingerConduct").gameObject;
		motoId = rootObj.GetComponent<MotorStatus>().motorId;
		string path = "Motorbikes/moto" + motoId + "Config";
		GameObject motoConfig = Resources.Load(path) as GameObject;
		upgradePriceList = motoConfig.GetComponent<MotoConfig>().upgradePriceInc;
		// Each price is one upgrade step, so three prices allow levels 1 to 4 and maxLv is 4.
		maxLv = motoConfig.GetComponent<MotoConfig>().upgradePriceInc.Length + 1;		//1个最大升级数对应一个升级钻石数组
		RefreshUI();
	}

	private void RefreshUI () {
		motoLv = GameDataManger.GetMotoLv(motoId);
		// The level is re-read from saved data on every refresh, so it reflects IncMotoLv.
		if(motoLv < maxLv) {
			maxUI.SetActive(false);
			upgradeUI.SetActive(true);
			upgradeUI.SendMessage("RefreshUI");
			statusChangeObj.SendMessage("SetMotoPerformance", motoId);
		}
		else {
			maxUI.SetActive(true);
			upgradeUI.SetActive(false);
		}
	}

	private void TDResultData() {
		string itemId = string.Empty;
		switch(motoId){
			case 1:
				itemId = "升级烈火摩托_Lv" + (motoLv + 1);		//motoLv是升级前的等级，所以lv + 1
				break;
			case 2:
				itemId = "升级蓝魔摩托_Lv" + (motoLv + 1);
				break;
			case 3:
				itemId = "升级白灵摩托_Lv" + (motoLv + 1);
				break;
			case 4:
				itemId = "升级酷炫摩托_Lv" + (motoLv + 1);
				break;
		}
		// TDResultData runs before RefreshUI re-reads the level, so going from level 1 to 2
		// reports upgradePriceList[0]. Ids other than 1 to 4 report an empty item id.
		TalkingDataControl.TDVirtualCurrencyPurchase(itemId, 1, upgradePriceList[motoLv - 1]);		//购买数量1，花费的钻石
	}

	//增加判断让FingerConduct关闭当前
	private void ConductIsShow ()  {
		if(Finger.GetComponent<FingerConduct>().CheckConductIsShow((int)FingerConduct.FingerConductType.UpgradeMoto)){
			Finger.GetComponent<FingerConduct>().CloseConduct((int)FingerConduct.FingerConductType.UpgradeMoto);
			Finger.GetComponent<FingerConduct>().ShowConduct(FingerConduct.FingerConductType.SelectSceneBtn);
		}
	}

	private void DoUpgrade () {
		Debug.Log ("Upgrade.");
		GameDataManger.UnlockItem(GameDataManger.GetVirtualGoodInfo("moto"+motoId+"lv"+(motoLv+1)), delegate() {
			GameDataManger.IncMotoLv(motoId, 1);
			TDResultData();
			ConductIsShow();
			RefreshUI();
			
			ShowMotoRefitEffect();
		});

	}
	
	private void ShowMotoRefitEffect(){
		GameObject MotoRefitEffect = Instantiate(Resources.Load("QuestItems/MotoRefitEffect")) as GameObject;
		MotoRefitEffect.transform.parent = transform.parent;
		MotoRefitEffect.transform.localPosition = new Vector3(-4.6f, -31.97f, -281.5555f);
		MotoRefitEffect.transform.localScale = new Vector3(2000, 2000, 2000);
		MotoRefitEffect.SetActive(true);
		// The refit animation starts 0.6 s after the effect appears, and the effect object is
		// destroyed after 2 s.
		Invoke("ShowRefitAnim", 0.6f);
		Destroy(MotoRefitEffect, 2.0f);
	}
	
	private void ShowRefitAnim(){
		transform.parent.FindChild("MotoPic").GetComponent<Animation>().Play("MotoRefitAnim");
	}
}
