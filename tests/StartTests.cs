// The start, the splash screen, the update check, quit and promotion, analytics and ad bridges.
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	/// <summary>
	/// Registers the main scene builder so Init can load it, then builds Init and steps twice so
	/// the load completes.
	/// </summary>
	static void Start()
	{
		Host.RegisterScene("GameMainScene", Scenes.MainMenu);
		Host.Build(delegate { Scenes.Init(); });
		Step(2);
	}

	[Fact]
	public void InitPicksTheLanguageStartsAnalyticsAndLoadsTheMainMenuKeepingItself()
	{
		// With no stored choice, a Chinese system language selects Chinese and stores it.
		Application.systemLanguage = SystemLanguage.Chinese;
		// When Init starts it keeps the current gravity as originalGravitySetting. Gravity is set
		// back to -9.81 after the check.
		Physics.gravity = new Vector3(0, -20, 0);
		Start();
		// Init is kept across the load into GameMainScene, next to the splash.
		Assert.Equal("GameMainScene", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Init"));
		Assert.NotNull(GameObject.Find("Splash"));
		Assert.Equal("Chinese", Localization.language);
		Assert.Equal("Chinese", GameDataManger.GetLanguageStatus());
		Assert.Contains(Host.logs, l => l.StartsWith("TalkingData OnStart"));
		Assert.Equal(new Vector3(0, -20, 0), ChangeGravity.originalGravitySetting);
		Physics.gravity = new Vector3(0, -9.81f, 0);

		// A stored English choice wins over the system language on the next start.
		GameDataManger.SetLanguageStatus("English");
		Application.systemLanguage = SystemLanguage.Chinese;
		NewProcess();
		Host.Reset();
		Start();
		Assert.Equal("English", Localization.language);
	}

	[Fact]
	public void TheFirstTouchOpensTheMenuAndTheDailyBonusAndRemovingAdsHidesItsButton()
	{
		Start();
		SplashUI splash = GameObject.Find("Splash").GetComponent<SplashUI>();
		GameObject removeAds = splash.transform.FindChild("RemoveAds").gameObject;
		// GameStart, then MainUIActive on Hompage, switch to the menu: the splash hides and the
		// daily bonus and novice gift panels open.
		splash.SendMessage("GameStart");
		GameObject.Find("Hompage").SendMessage("MainUIActive");
		Step(10);
		Assert.Equal(SceneMode.MainMenu, GameConfig.currentMode);
		Assert.False(splash.gameObject.activeSelf);
		Assert.True(GameConfig.firstTouch);
		Assert.Equal(Vector3.one, GameObject.Find("DailyBonusUI").transform.localScale);
		Assert.True(GameObject.Find("Scenes").activeSelf);
		Assert.Equal(new Vector3(1.15f, 1.15f, 1.15f), GameObject.Find("NoviceSpree").transform.localScale);

		// BackToSplash sets the mode back to Splash and shows the splash again.
		splash.BackToSplash();
		Assert.True(splash.gameObject.activeSelf);
		Assert.Equal(SceneMode.Splash, GameConfig.currentMode);
		Assert.True(GameConfig.gameFirstLoad);

		Assert.True(removeAds.activeSelf);
		// SetRemoveAd(1) hides the RemoveAds button at once while the splash is showing.
		GameDataManger.SetRemoveAd(1);
		Assert.False(removeAds.activeSelf);

		// Back to the menu after the first touch: chapter and level status are kept, and the
		// splash, hidden on this load, hides the RemoveAds button when it shows again.
		splash.SendMessage("GameStart");
		PlayerGameStatusSys.SetString("Scene1", "4#4#4#4#1#0#0#0");
		PlayerGameStatusSys.SetString("Scene2", "3#1#0#0#0#0#0#0");
		Application.LoadLevel("GameMainScene");
		Step(2);
		// With these stored statuses Scene2 shows no lock.
		Assert.False(GameObject.Find("Scene2").transform.FindChild("Lock").gameObject.activeSelf);
		Assert.Equal("3#1#0#0#0#0#0#0", PlayerGameStatusSys.GetString("Scene2"));
		splash = GameObject.Find("UI Root").transform.FindChild("Splash").GetComponent<SplashUI>();
		splash.BackToSplash();
		Step();
		Assert.False(splash.transform.FindChild("RemoveAds").gameObject.activeSelf);
		GameDataManger.SetRemoveAd(1);
	}

	/// <summary>
	/// UpdateUI starts at zero scale and is scaled to one only when there is a newer version to
	/// show.
	/// </summary>
	static UpdateUI Updater()
	{
		UpdateUI ui = null;
		Host.Build(delegate
		{
			ui = Obj("UpdateUI", null, typeof(UpdateUI)).GetComponent<UpdateUI>();
			ui.titleLabel = Label("Title", ui.gameObject);
			ui.versionLabel = Label("Version", ui.gameObject);
			ui.descLabel = Label("Desc", ui.gameObject);
			ui.transform.localScale = Vector3.zero;
		});
		return ui;
	}

	/// <summary>
	/// desc_en holds a backslash followed by n, not a line break.
	/// </summary>
	static string Xml(string version)
	{
		return "<updates><google_iab version=\"" + version + "\" link=\"market://details?id=new\" title_en=\"New bikes\" desc_en=\"Faster\\nBetter\" title_cn=\"新车\" desc_cn=\"更快\"/></updates>";
	}

	[Fact]
	public void UpdateCheckShowsANewerVersionOnceADayAndOpensItsLink()
	{
		server.Serve("/update.xml", Xml("1.2.0"));
		UpdateUI ui = Updater();
		// The check finishes later, so the test steps until the panel opens.
		Assert.True(Host.StepUntil(() => ui.transform.localScale == Vector3.one));
		Assert.Equal("New bikes", ui.titleLabel.text);
		Assert.Equal("v1.2.0", ui.versionLabel.text);
		// The backslash-n in desc_en becomes a real line break on the label.
		Assert.Equal("Faster\nBetter", ui.descLabel.text);
		// DoUpdate opens the entry's link.
		ui.DoUpdate();
		Assert.Equal("market://details?id=new", Application.openedURLs.Last());

		// After a reset, a second UpdateUI makes no new request, so the feed is fetched at most
		// once per stored date.
		Host.Reset();
		Updater();
		Step(5);
		Assert.Single(server.received, r => r.path == "/update.xml");
	}

	[Fact]
	public void UpdateCheckShowsNothingForAnOlderVersionOrBadXml()
	{
		foreach (string xml in new[] { Xml("0.9"), "<updates><google_iab" })
		{
			server.Serve("/update.xml", xml);
			// Clearing the stored update date lets the check run again on each pass.
			PlayerGameStatusSys.SetString(GameKey.UpdateDate.ToString(), string.Empty);
			int asked = server.received.Count;
			UpdateUI ui = Updater();
			// Waits until the feed was requested and a date was stored, so an older version or
			// unparsable XML still counts as the day's check.
			Assert.True(Host.StepUntil(() => server.received.Count > asked && PlayerGameStatusSys.GetString(GameKey.UpdateDate.ToString()) != string.Empty));
			Step(10);
			// Neither case opens the panel.
			Assert.Equal(Vector3.zero, ui.transform.localScale);
		}
	}

	/// <summary>
	/// Width goes into bytes 18–19 and height into 22–23, high byte first, so only the low 16 bits
	/// of each are kept.
	/// </summary>
	static byte[] Png(int width, int height)
	{
		byte[] png = new byte[33];
		new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 }.CopyTo(png, 0);
		png[18] = (byte)(width >> 8); png[19] = (byte)width;
		png[22] = (byte)(height >> 8); png[23] = (byte)height;
		return png;
	}

	/// <summary>
	/// Builds the quit and promotion panels, waits until RecommendModel is gone, then presses
	/// Escape to open them.
	/// </summary>
	static Recommendation Promotion()
	{
		Recommendation rec = null;
		Host.Build(delegate
		{
			rec = Obj("Recommendation", null, typeof(Recommendation)).GetComponent<Recommendation>();
			rec.quitUI = Obj("QuitUI", rec.gameObject, typeof(GameQuit));
			Obj("ButtonYes", rec.quitUI);
			Obj("ButtonNo", rec.quitUI);
			rec.quitUINoNetWork = Obj("QuitUINoNetwork", rec.gameObject);
			rec.OnQuitIcon = Obj("QuitIcon", rec.gameObject, typeof(UITexture), typeof(Collider)).GetComponent<UITexture>();
			rec.buttonObj = Obj("Promotion", rec.gameObject);
		});
		Step();
		Host.StepUntil(() => GameObject.Find("RecommendModel") == null);
		Host.PressKey(KeyCode.Escape);
		Step();
		return rec;
	}

	[Fact]
	public void EscapeShowsTheQuitPanelAndThePromotionButtonOpensItsLink()
	{
		Recommendation rec = Promotion();
		// With no promotion images served, quitUINoNetWork sits at (0, 400, 0) and quitUI at the
		// origin.
		Assert.Equal(new Vector3(0, 400, 0), rec.quitUINoNetWork.transform.localPosition);
		Assert.Equal(Vector3.zero, rec.quitUI.transform.localPosition);

		Host.Reset();
		// With images served, the icon takes the second image's size (64 × 32, collider depth 1),
		// and the two panels swap positions.
		server.files["/recommend/recommend1.png"] = Png(120, 40);
		server.files["/recommend/recommend2.png"] = Png(64, 32);
		rec = Promotion();
		Assert.Equal(64, rec.OnQuitIcon.width);
		Assert.Equal(new Vector3(64, 32, 1), rec.OnQuitIcon.collider.size);
		Assert.Equal(new Vector3(0, 400, 0), rec.quitUI.transform.localPosition);
		Assert.Equal(Vector3.zero, rec.quitUINoNetWork.transform.localPosition);

		// A tap at (100, 10) lands on the icon and opens the promoted link.
		GUI.tap = new Vector2(100, 10);
		Step();
		Assert.Equal("market://details?id=promoted", Application.openedURLs.Last());

		GameQuit quit = rec.quitUI.GetComponent<GameQuit>();
		// No slides the quit panel down to y −800. Yes asks the application to quit, and DoQuit
		// logs an OnEnd event.
		quit.transform.FindChild("ButtonNo").SendMessage("OnClick");
		Assert.Equal(new Vector3(0, -800, 0), rec.quitUI.transform.localPosition);
		quit.transform.FindChild("ButtonYes").SendMessage("OnClick");
		Assert.True(Application.quitRequested);
		rec.SendMessage("DoQuit");
		Assert.Contains("TalkingData OnEnd", Host.logs);
	}

	[Fact]
	public void FlurryAndAdBridgesReachAndroidOnlyOnAndroidAndAeEventsReachTheirListeners()
	{
		Dictionary<string, string> parameters = new Dictionary<string, string> { { "level", "3" } };
		FlurryInterface.logEvent("GameWin", parameters);
		AdMobInterface.RemoveBanner();
		// On other platforms the bridges make no Android calls.
		Assert.Empty(AndroidJavaObject.calls);
		Application.platform = RuntimePlatform.Android;
		FlurryInterface.logEvent("GameWin", parameters);
		AdMobInterface.RemoveBanner();
		// On Android each call is forwarded in order: first the event with its parameters, then
		// RemoveBanner.
		Assert.Equal("logEventWithPara", AndroidJavaObject.calls[0][0]);
		Assert.Equal("RemoveBanner", AndroidJavaObject.calls[1][0]);

		FlurryEventArgs flurry = null;
		AdEventArgs ad = null;
		bool fullScreen = false;
		AEFlurryControl.FlurryEventArgs += (s, e) => flurry = e;
		AEAdControl.ShowAdEventArgs += (s, e) => ad = e;
		AEAdControl.RequestFullScreenADEventArgs += (s, e) => fullScreen = true;
		string name = "GameWin";
		// The AE controls pass their arguments on to subscribed handlers: the event name, the show
		// flag and the full-screen request.
		AEFlurryControl.logEvent(ref name, ref parameters);
		AEAdControl.ShowAd(true);
		AEAdControl.RequestFullScreenAD();
		Assert.Equal("GameWin", flurry.eventName);
		Assert.True(ad.Show);
		Assert.True(fullScreen);
	}
}
