/*
 * A one-time gift panel: GetGift adds gold, saves a HolidayGift flag with a Christmas suffix,
 * flushes it and hides the panel.
 */
using UnityEngine;

public class HolidayGift : MonoBehaviour {
	public static int from = 20151211;
	public static int to = 20160108;

	public int gold;

	public UILabel MXLable;

	public static HolidayGift Instance;

	// Use this for initialization
	void Start () {
		MXLable.text = Localization.Get("MX");
	}

	public void GetGift()
	{
		GameDataManger.IncreaseCurrencyAmount (gold);
		PlayerGameStatusSys.SetBool(GameKey.HolidayGift.ToString() + "_Christmas", true);
		PlayerGameStatusSys.Flush();
		this.gameObject.SetActive (false);
	}
}
