// The jobs that end in GameDataManger and GameConfig: daily bonus, novice and holiday gifts,
// currency and tips, settings, statistics and rating.
using UnityEngine;
using Xunit;

public class PlayerDataTests : GameTest
{
	/// <summary>
	/// Builds a UI root holding the finger hint and the tip object that the bonus flow writes to,
	/// and hands back the finger so its hint can be checked.
	/// </summary>
	static GameObject Root(out FingerConduct finger)
	{
		GameObject root = Obj("UI Root");
		finger = Scenes.Finger(root);
		Scenes.Tip(root);
		return root;
	}

	[Fact]
	public void DailyBonusGrantsTheStreakDayOnceAndRestartsAfterAWeekOrAGap()
	{
		DailyBonus bonus = null;
		FingerConduct finger = null;
		Host.Build(delegate { bonus = Scenes.DailyBonus(Root(out finger)); });
		Step();
		// On a fresh profile the bonus panel opens at full scale. The claim button is still hidden
		// right away and only shows after 55 steps.
		bonus.ProcessDailyBonus();
		Assert.Equal(Vector3.one, bonus.UIObj.transform.localScale);
		Assert.False(bonus.retrieveBtn.activeSelf);
		Step(55);
		Assert.True(bonus.retrieveBtn.activeSelf);
		// Claiming twice pays once: day one adds 100 and the balance stays 100.
		bonus.RetrieveBonus();
		bonus.RetrieveBonus();
		Assert.Equal(100, GameDataManger.GetCurrencyAmount());
		Assert.Equal("Received!", GameObject.Find("TipMessage").GetComponent<TipMessage>().msgLabel.text);

		bonus.UIObj.transform.localScale = Vector3.zero;
		// With the novice gift marked received and today's bonus already taken, the next
		// ProcessDailyBonus keeps the panel closed and shows the finger hint instead.
		PlayerGameStatusSys.SetBool(GameKey.NoviceSpreeReceived.ToString(), true);
		bonus.ProcessDailyBonus();
		Assert.Equal(Vector3.zero, bonus.UIObj.transform.localScale);
		Assert.True(finger.transform.FindChild("Finger").gameObject.activeSelf);

		// A last claim 1.5 days ago counts as the next day. The streak moves to day 2, and that
		// claim adds 200, taking the balance from 100 to 300.
		PlayerGameStatusSys.SetString(GameKey.LastBonusDate.ToString(), System.DateTime.Now.AddDays(-1.5).ToString());
		bonus.ProcessDailyBonus();
		Assert.Equal(2, PlayerGameStatusSys.GetInt(GameKey.BonusDayCnt.ToString()));
		bonus.RetrieveBonus();
		Assert.Equal(300, GameDataManger.GetCurrencyAmount());

		PlayerGameStatusSys.SetInt(GameKey.BonusDayCnt.ToString(), 4);
		// Day 4 followed by a 3-day gap breaks the streak, so it restarts at 1.
		PlayerGameStatusSys.SetString(GameKey.LastBonusDate.ToString(), System.DateTime.Now.AddDays(-3).ToString());
		bonus.ProcessDailyBonus();
		Assert.Equal(1, PlayerGameStatusSys.GetInt(GameKey.BonusDayCnt.ToString()));

		PlayerGameStatusSys.SetInt(GameKey.BonusDayCnt.ToString(), 7);
		// After day 7 the streak restarts at 1, even though the gap is only 1.5 days.
		PlayerGameStatusSys.SetString(GameKey.LastBonusDate.ToString(), System.DateTime.Now.AddDays(-1.5).ToString());
		bonus.ProcessDailyBonus();
		Assert.Equal(1, PlayerGameStatusSys.GetInt(GameKey.BonusDayCnt.ToString()));
	}

	[Fact]
	public void NoviceGiftIsOfferedUntilClaimedAndPaysOnce()
	{
		NoviceSpree spree = null;
		Host.Build(delegate
		{
			// NoviceSpree looks up these children by path: Center/GoldCount, Center/SaveFileCount
			// and RetrieveBonusButton.
			spree = Obj("NoviceSpree", null, typeof(NoviceSpree)).GetComponent<NoviceSpree>();
			GameObject center = Obj("Center", spree.gameObject);
			Label("GoldCount", center);
			Label("SaveFileCount", center);
			Obj("RetrieveBonusButton", spree.gameObject);
		});
		Step();
		Assert.Equal("x1000", spree.transform.FindChild("Center/GoldCount").GetComponent<UILabel>().text);
		spree.ShowUI();
		Step(10);
		// While the gift is unclaimed, ShowUI scales it up to 1.15.
		Assert.Equal(new Vector3(1.15f, 1.15f, 1.15f), spree.transform.localScale);

		// Clicking the claim button pays initGold and initFixedSave and closes the panel to zero
		// scale. ShowUI afterwards leaves it closed.
		spree.transform.FindChild("RetrieveBonusButton").SendMessage("OnClick");
		Step(10);
		Assert.Equal(Vector3.zero, spree.transform.localScale);
		Assert.Equal(GameConfig.initGold, GameDataManger.GetCurrencyAmount());
		Assert.Equal(GameConfig.initFixedSave, GameDataManger.GetFixedSaveCnt());
		spree.ShowUI();
		Step(10);
		Assert.Equal(Vector3.zero, spree.transform.localScale);
	}

	[Fact]
	public void HolidayGiftIsOfferedOnlyBetweenItsDatesAndPaysOnce()
	{
		Host.Build(Scenes.MainMenu);
		Step();
		GameObject gift = GameObject.Find("UI Root").transform.FindChild("HolidayGift").gameObject;
		SplashUI splash = GameObject.Find("Splash").GetComponent<SplashUI>();
		splash.SendMessage("GameStart");
		// With the gift's own dates, the first GameStart leaves it hidden.
		Assert.False(gift.activeSelf);

		// Dates are compared as yyyyMMdd integers. Setting both from and to to today still shows
		// the gift, so both bounds are inclusive.
		int today = int.Parse(System.DateTime.Now.ToString("yyyyMMdd"));
		HolidayGift.from = today;
		HolidayGift.to = today;
		// BackToSplash followed by GameStart checks the date range again.
		splash.BackToSplash();
		splash.SendMessage("GameStart");
		Assert.True(gift.activeSelf);
		Step();
		Assert.Equal("Merry Christmas!", gift.GetComponent<HolidayGift>().MXLable.text);
		gift.GetComponent<HolidayGift>().GetGift();
		// Claiming adds 2000 to an empty balance and hides the gift.
		Assert.Equal(2000, GameDataManger.GetCurrencyAmount());
		Assert.False(gift.activeSelf);

		// After NewProcess the claim is still remembered, so the same dates no longer show the
		// gift.
		NewProcess();
		HolidayGift.from = HolidayGift.to = today;
		splash.BackToSplash();
		splash.SendMessage("GameStart");
		Assert.False(gift.activeSelf);
	}

	[Fact]
	public void CoinsAddGoldWithTheirSoundAndTheLabelFollows()
	{
		Host.Build(delegate { Scenes.Init().GetComponent<Init>().enabled = false; });
		CurrencyLabelUI currency = null;
		Host.Build(delegate
		{
			currency = Obj("Currency", null, typeof(CurrencyLabelUI)).GetComponent<CurrencyLabelUI>();
			currency.currencyLabel = Label("Amount", currency.gameObject);
		});
		// The label follows the stored amount and shows 50 after one step.
		GameDataManger.IncreaseCurrencyAmount(50);
		Step();
		Assert.Equal("50", currency.currencyLabel.text);

		// Pickups react only to a collider tagged Player.
		Collider player = Obj("Player", null, typeof(Collider)).collider;
		player.tag = "Player";
		foreach (System.Type coin in new[] { typeof(GoldcoinObject), typeof(CM_GoldCoin) })
		{
			// Each coin needs a MeshRenderer child named GameObject and an inactive Glow child.
			// Touching the coin hides the mesh and turns the glow on.
			GameObject c = Obj("Coin", null, coin);
			Obj("GameObject", c, typeof(MeshRenderer));
			Obj("Glow", c).SetActive(false);
			c.SendMessage("OnTriggerEnter", player);
			Assert.True(c.transform.FindChild("Glow").gameObject.activeSelf);
			Assert.False(c.transform.FindChild("GameObject").renderer.enabled);
		}
		// The two pickups add 20 in total, taking the balance from 50 to 70, and each plays one
		// coin sound. Only one of the two types raises C3Rule.getItemCnt.
		Assert.Equal("70", currency.currencyLabel.text);
		Assert.Equal(1, C3Rule.getItemCnt);
		Assert.Equal(2, Host.logs.Count(l => l == "PlayOneShot coin"));
		// After 40 steps no object named Coin remains, so both coins remove themselves after
		// pickup.
		Step(40);
		Assert.Null(GameObject.Find("Coin"));
	}

	[Fact]
	public void CoinSpawnersPlaceCoinsThatExpireAndComeBack()
	{
		Host.Build(delegate
		{
			GameObject coin = Obj("CM_Goldcoin", null, typeof(CM_GoldCoin));
			// Registered under the path the spawner loads, so Unity names its instance
			// CM_Goldcoin(Clone).
			Host.RegisterPrefab("QuestItems/CM_Goldcoin", coin);
		});
		CMItemSpawn spawner = Obj("Spawner", null, typeof(CMItemSpawn)).GetComponent<CMItemSpawn>();
		// With isStatic set, the coin is placed exactly at the spawner's position and becomes its
		// child.
		spawner.isStatic = true;
		spawner.transform.position = new Vector3(1, 2, 3);
		Step();
		Assert.Equal(1, spawner.transform.childCount);
		Assert.Equal(new Vector3(1, 2, 3), spawner.transform.GetChild(0).position);
		// After 200 steps with the 0.1 argument, the spawner again holds exactly one coin.
		Step(200, 0.1f);
		Assert.Equal(1, spawner.transform.childCount);
		Assert.True(GameObject.Find("CM_Goldcoin(Clone)") != null);
	}

	[Fact]
	public void TipsShowForASecondPromptsRemoveThemselvesAndFailTipsNeverRepeat()
	{
		TipMessage tip = null;
		Host.Build(delegate { tip = Scenes.Tip(null); });
		// UnLock shows Unlocked! at once. The tip is still up after 40 steps and gone by 55.
		GameDataManger.ShowTipMessageShow(TipMsgType.UnLock);
		Assert.True(tip.tip.activeSelf);
		Assert.Equal("Unlocked!", tip.msgLabel.text);
		Step(40);
		Assert.True(tip.tip.activeSelf);
		Step(15);
		Assert.False(tip.tip.activeSelf);
		tip.enabled = false;
		tip.enabled = true;
		GameDataManger.ShowTipMessageShow(TipMsgType.Buy);
		Assert.True(tip.tip.activeSelf);

		PromptUI prompt = Obj("Prompt", null, typeof(PromptUI)).GetComponent<PromptUI>();
		prompt.label = Label("Label", prompt.gameObject);
		// A prompt sets promptInstanceFlag while it lives. After 160 steps the flag is cleared and
		// the object is destroyed, which Unity's bool conversion reports as false.
		prompt.SetPromptText("hi");
		Step();
		Assert.True(PromptUI.promptInstanceFlag);
		Step(160);
		Assert.False(PromptUI.promptInstanceFlag);
		Assert.False(prompt);

		string last = null;
		// Twenty draws check that GenerateTip never returns the same tip twice in a row and never
		// a FailedTip entry.
		for (int i = 0; i < 20; i++)
		{
			string next = Tips.GenerateTip();
			Assert.NotEqual(last, next);
			Assert.DoesNotContain("FailedTip", next);
			last = next;
		}
	}

	/// <summary>
	/// Builds the main menu and returns the SettingUI found under Hompage/Setting.
	/// </summary>
	static SettingUI Settings()
	{
		Host.Build(Scenes.MainMenu);
		return GameObject.Find("Hompage").transform.FindChild("Setting").GetComponent<SettingUI>();
	}

	static string Sprite(SettingUI s, string path) { return s.transform.FindChild(path).GetComponent<UISprite>().spriteName; }

	[Fact]
	public void SettingsChangeTheButtonsStoreTheChoiceAndReachTheLabels()
	{
		ChallengeUI challenge = null;
		Host.Build(delegate
		{
			// The level 1 challenge labels show how a language switch reaches labels outside the
			// settings panel.
			challenge = Obj("Challenge1", null, typeof(ChallengeUI)).GetComponent<ChallengeUI>();
			challenge.level = 1;
			challenge.challengeInfo = Label("Info", challenge.gameObject);
			challenge.challengeTitle = Label("Title", challenge.gameObject);
			challenge.BtnEnterLow = Label("Low", challenge.gameObject);
			challenge.BtnEnterHigh = Label("High", challenge.gameObject);
		});
		SettingUI settings = Settings();
		DailyBonus bonus = GameObject.Find("Calendar").GetComponent<DailyBonus>();
		Step();
		// By default, screen control and English are the selected buttons.
		Assert.Equal("setting_manipulation_screen_on", Sprite(settings, "Control/KeyControl"));
		Assert.Equal("setting_language_english_on", Sprite(settings, "Language/English"));
		Assert.Equal("Challenge 1", challenge.challengeTitle.text);

		// ButtonStatus takes the pressed button object. Gravity control, Chinese and the sound
		// button are each switched this way.
		settings.SendMessage("ButtonStatus", settings.transform.FindChild("Control/GravityControl").gameObject);
		settings.SendMessage("ButtonStatus", settings.transform.FindChild("Language/Chinese").gameObject);
		settings.SendMessage("ButtonStatus", settings.transform.FindChild("Sound/SoundButton").gameObject);
		Assert.Equal("setting_manipulation_gravity_on", Sprite(settings, "Control/GravityControl"));
		// Turning the sound off also sets AudioListener.volume to 0.
		Assert.Equal("setting_btn_music_off", Sprite(settings, "Sound/SoundButton"));
		Assert.Equal(0f, AudioListener.volume);
		// Chinese reaches the challenge labels and the daily bonus day labels as well.
		Assert.Equal("挑战 1", challenge.challengeTitle.text);
		Assert.Equal("在滚筒上骑行10圈。", challenge.challengeInfo.text);
		Assert.Equal("第1天", bonus.dayItems[0].transform.FindChild("Label").GetComponent<UILabel>().text);

		// After NewProcess and Host.Reset, a newly built menu shows the stored control, language
		// and sound choices.
		NewProcess();
		Host.Reset();
		settings = Settings();
		Assert.Equal("Chinese", Localization.language);
		Assert.Equal("setting_manipulation_gravity_on", Sprite(settings, "Control/GravityControl"));
		Assert.Equal("setting_language_chinese_on", Sprite(settings, "Language/Chinese"));
		Assert.Equal("setting_btn_music_off", Sprite(settings, "Sound/SoundButton"));
	}

	[Fact]
	public void StatisticsShowTheStoredCounts()
	{
		// Counts start at 1 death, 3725 s of play, 1 save, 2 bikes unlocked and 3 riders unlocked.
		GameDataManger.AddDeadTimes();
		GameDataManger.AddGamePlayTime(3725);
		GameDataManger.AddGameSaveTimes();
		GameDataManger.UnlockMoto(2);
		GameDataManger.UnlockPerson(3);
		UILabel[] labels = new UILabel[5];
		System.Type[] kinds = { typeof(DeadTimes), typeof(GamePlayTime), typeof(GameSaveTimes), typeof(UnLockMotoCount), typeof(UnLockPersonCount) };
		for (int i = 0; i < kinds.Length; i++) labels[i] = Obj(kinds[i].Name, null, typeof(UILabel), kinds[i]).GetComponent<UILabel>();
		Step();
		// 3725 s is 1 h 2 min 5 s, shown as 01:02:05. Unlock counts are shown as percentages with
		// one decimal place.
		Assert.Equal(new[] { "1", "01:02:05", "1", "20.0%", "66.7%" }, labels.Select(l => l.text));
	}

	[Fact]
	public void RatingPaysOnceThenPutsThePromptOff()
	{
		RateGame rate = Obj("RateGame", null, typeof(RateGame)).GetComponent<RateGame>();
		rate.bonusPrompt = Obj("Bonus");
		RateGameBtn button = Obj("RateButton", null, typeof(RateGameBtn)).GetComponent<RateGameBtn>();
		button.rateGameUI = rate.gameObject;
		rate.transform.localScale = Vector3.zero;
		button.SendMessage("OnClick");
		// Starting from zero scale, the rate panel reaches full scale within 20 steps of the
		// click.
		Step(20);
		Assert.Equal(Vector3.one, rate.transform.localScale);

		rate.OpenRateURL();
		Assert.Equal(GameConfig.rateURL, Application.openedURLs.Last());
		// The first rating pays 2 × saveCost and the second pays nothing.
		Assert.Equal(2 * GameConfig.saveCost, GameDataManger.GetCurrencyAmount());
		rate.OpenRateURL();
		Assert.Equal(2 * GameConfig.saveCost, GameDataManger.GetCurrencyAmount());
		// The counter becomes initRateUICounter + 10 + initRateUICounter / 5, with integer
		// division in the last term.
		Assert.Equal(GameConfig.initRateUICounter + 10 + GameConfig.initRateUICounter / 5, GameDataManger.GetRateUICounter());
	}
}
