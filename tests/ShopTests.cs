// Buying gold when short, gold packs, promo bundles, saves for gold, removing ads and purchase
// records, through the billing stand-in.
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// Root of the main menu used by the helpers. Menu sets it before Pack is called.
	/// </summary>
	static GameObject home;

	static void Menu()
	{
		Host.Build(Scenes.MainMenu);
		home = GameObject.Find("Hompage");
		Step();
	}

	/// <summary>
	/// Gold pack i under Store/GoldPacks. Pack 1 buys 5000 gold, as the paid test below shows.
	/// </summary>
	static PurchaseGold Pack(int i) { return home.transform.FindChild("Store/GoldPacks/Item" + i + "/Pack").GetComponent<PurchaseGold>(); }

	[Fact]
	public void ShortOfGoldBuysTheSmallestCoveringPackAndFinishesTheUnlockOnlyWhenPaid()
	{
		Menu();
		GameDataManger.IncreaseCurrencyAmount(100);
		int unlocked = 0;
		// With 100 gold, an item costing 5100 needs 5000 more, and the 5000 pack is the smallest
		// that covers it. The purchase starts at once and sets processing.
		GameDataManger.UnlockItem(5100, delegate { unlocked++; });
		Assert.True(PurchaseGold.processing);
		Assert.Equal(new object[] { "callPurchase", "com.xmoto.gold5000" }, AndroidJavaObject.calls.Last());
		// The billing call was not paid, so after one step processing ends, the balance stays 100
		// and the unlock callback does not run.
		Step();
		Assert.False(PurchaseGold.processing);
		Assert.Equal(100, GameDataManger.GetCurrencyAmount());
		Assert.Equal(0, unlocked);

		AndroidJavaObject.PayNextPurchase();
		// An item costing 5200 needs 5100 more, which is above 5000, so the 12000 pack is chosen.
		// Once paid, the unlock runs once and leaves 100 + 12000 − 5200 = 6900.
		GameDataManger.UnlockItem(5200, delegate { unlocked++; });
		Assert.Equal("com.xmoto.gold12000", AndroidJavaObject.calls.Last()[1]);
		Step();
		Assert.Equal(1, unlocked);
		Assert.Equal(100 + 12000 - 5200, GameDataManger.GetCurrencyAmount());
		OrderRecorded();
	}

	[Fact]
	public void GoldPacksTakeOneTapAtATimeAndAddTheirGoldWithARecordWhenPaid()
	{
		Menu();
		GameObject overlay = home.transform.FindChild("Store/GoldProcessing").gameObject;
		Pack(1).OnClick();
		// A second tap while the first is still processing is ignored, so there is only one
		// billing call.
		Pack(2).OnClick();
		Assert.Single(AndroidJavaObject.calls);
		// Unpaid, the overlay is hidden and processing is cleared within 2 steps, with no gold
		// added.
		Step(2);
		Assert.False(overlay.activeSelf);
		Assert.False(PurchaseGold.processing);
		Assert.Equal(0, GameDataManger.GetCurrencyAmount());

		AndroidJavaObject.PayNextPurchase();
		Pack(1).OnClick();
		// Paid, the overlay shows for one step, then 5000 gold is added and the order is posted.
		Step();
		Assert.True(overlay.activeSelf);
		Step();
		Assert.False(overlay.activeSelf);
		Assert.Equal(5000, GameDataManger.GetCurrencyAmount());
		Assert.Contains("com.xmoto.gold5000 purchase OK.", Host.logs);
		Assert.Contains(Host.logs, l => l.StartsWith("TalkingData ChargeSuccess"));
		// The order post finishes later, so the test steps until its log line appears.
		Assert.True(Host.StepUntil(() => Host.logs.Any(l => l.StartsWith("Record order"))));
		GameServer.Request order = server.received.Single(r => r.path == "/order");
		Assert.Equal("5000 gold coins", order.form["name"]);
		Assert.StartsWith("GPA.", order.form["orderId"]);
		// The price sent is 6/6 − 0.01 as a float, turned into text with the current culture.
		Assert.Equal((6f / 6f - 0.01f).ToString(), order.form["price"]);
		Assert.Contains("Record order Success. ", Host.logs);
	}

	[Fact]
	public void PromoBundlesAreOfferedInTurnPricedByLanguageAndGrantedWhenPaid()
	{
		Menu();
		GameObject parent = Obj("BundleParent");
		PromoBtn promo = Obj("PromoBtn", null, typeof(UISprite), typeof(UIButton), typeof(PromoBtn)).GetComponent<PromoBtn>();
		promo.UIParentObj = parent;
		Step();
		// The button starts on bundle 02.
		Assert.Equal("promo_bundle_02", promo.GetComponent<UISprite>().spriteName);
		promo.SendMessage("OnClick");
		Step();
		PromoBundleUI bundle = parent.GetComponentInChildren<PromoBundleUI>();
		Assert.Equal("$1.99", bundle.discountPriceLabel.text);

		AndroidJavaObject.PayNextPurchase();
		// Paying for bundle 02 grants 3000 gold and 5 saves, sets PB2 and destroys its panel. The
		// button then moves on to bundle 03.
		bundle.SendMessage("OnPurchase");
		Step();
		Assert.True(bundle.processingUI.activeSelf);
		Step(2);
		Assert.Equal(3000, GameDataManger.GetCurrencyAmount());
		Assert.Equal(5, GameDataManger.GetFixedSaveCnt());
		Assert.True(PlayerGameStatusSys.GetBool("PB2"));
		Assert.False(bundle);
		Assert.Equal("promo_bundle_03", promo.GetComponent<UISprite>().spriteName);
		OrderRecorded();

		// In Chinese, the same panel shows the yuan price instead of $1.99.
		GameDataManger.SetLanguageStatus("Chinese");
		promo.SendMessage("OnClick");
		Step();
		Assert.Equal("￥30.00", parent.GetComponentInChildren<PromoBundleUI>().discountPriceLabel.text);
		// With PB3 and PB4 also bought and refreshFlag set, the offer wraps round to bundle 01.
		PlayerGameStatusSys.SetBool("PB3", true);
		PlayerGameStatusSys.SetBool("PB4", true);
		PromoBtn.refreshFlag = true;
		Step();
		Assert.Equal("promo_bundle_01", promo.GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void SavesForGoldShowTheirPricesAndAddSavesOrTurnOnUnlimited()
	{
		Menu();
		Transform saves = home.transform.FindChild("Store/Saves");
		string Text(string path) { return saves.FindChild(path).GetComponent<UILabel>().text; }
		// Row 1 sells 5 saves for 400 gold, down from 500. Row 2 sells unlimited saves for 5000.
		Assert.Equal(new[] { "x5", "500 gold", "400 gold", "Unlimited", "5000 gold" },
			new[] { Text("SaveRow1/Count"), Text("SaveRow1/OldPrice"), Text("SaveRow1/Price"), Text("SaveRow2/OldPrice"), Text("SaveRow2/Price") });

		// 5400 gold pays for both rows exactly, 400 then 5000, leaving 0.
		GameDataManger.IncreaseCurrencyAmount(5400);
		home.transform.localScale = Vector3.one;
		saves.FindChild("SaveRow1").SendMessage("OnClick");
		Assert.Equal(5, GameDataManger.GetFixedSaveCnt());
		// Buying saves sets SaveBtnToggle.refreshFlag and shows a success tip.
		Assert.True(SaveBtnToggle.refreshFlag);
		Assert.Equal("Purchase successful!", GameObject.Find("TipMessage").GetComponent<TipMessage>().msgLabel.text);
		saves.FindChild("SaveRow2").SendMessage("OnClick");
		Assert.True(GameDataManger.IsSaveUnlimited());
		Assert.Equal(0, GameDataManger.GetCurrencyAmount());
	}

	[Fact]
	public void RemovingAdsBuysOnceAtATimeAndHidesTheButtonWhenPaid()
	{
		Menu();
		SplashUI splash = GameObject.Find("Splash").GetComponent<SplashUI>();
		AndroidJavaObject.PayNextPurchase();
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// Under de-DE the price is logged with a decimal comma, so the charge request follows the
		// current culture. The previous culture is restored in finally.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try
		{
			splash.BuyRemoveAds();
			// The second call, made while the first is processing, makes no billing call.
			splash.BuyRemoveAds();
			Assert.Contains(Host.logs, l => l.StartsWith("TalkingData ChargeRequest") && l.Contains("Remove Banner 11,94"));
		}
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
		Assert.Single(AndroidJavaObject.calls);
		Step();
		Assert.False(SplashUI.processing);
		OrderRecorded();
		// Once paid, RemoveAd becomes 1 and the splash's RemoveAds button is hidden.
		Assert.Equal(1, GameDataManger.GetRemoveAd());
		Assert.False(splash.transform.FindChild("RemoveAds").gameObject.activeSelf);
	}

	[Fact]
	public void PurchaseRecordsNeedTheInterfaceAndLogAFailedPost()
	{
		// Without a PurchaseRecordToHZ object in the scene, the record is dropped and only a log
		// line is written.
		PurchaseRecordToHZ.SubmitPurchaseRecord("o1", "1.99", "item");
		Assert.Contains("Handle not found!", Host.logs);

		Obj("Interface", null, typeof(PurchaseRecordToHZ));
		Step();
		// Port 1 on loopback refuses the post, which drives the failure log. The finally block
		// points ORDER_URL back at this server.
		System.Environment.SetEnvironmentVariable("ORDER_URL", "http://127.0.0.1:1/order");
		try
		{
			PurchaseRecordToHZ.SubmitPurchaseRecord("o1", "1.99", "item");
			Assert.True(Host.StepUntil(() => Host.logs.Any(l => l.StartsWith("Record order Failed."))));
		}
		finally { System.Environment.SetEnvironmentVariable("ORDER_URL", server.url + "order"); }
	}
}
