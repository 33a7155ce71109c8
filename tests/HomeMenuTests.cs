// The home menu, chapters, levels, garage, upgrades, rider outfits and unlocking with gold, in the
// main menu scene as the host builds it.
using UnityEngine;
using Xunit;

public class HomeMenuTests : GameTest
{
	static GameObject home;

	static void Menu()
	{
		// "GamePlay" is registered empty, so starting a level from the menu only changes the
		// loaded level name.
		Host.RegisterScene("GamePlay", delegate { });
		Host.Build(Scenes.MainMenu);
		home = GameObject.Find("Hompage");
		Step();
	}

	/// <summary>
	/// Searches under "Hompage" through its transform so that hidden panels and locked items can
	/// still be reached.
	/// </summary>
	static GameObject Find(string path) { return home.transform.FindChild(path).gameObject; }
	static GameObject Hand() { return Find("FingerConduct/Finger"); }

	[Fact]
	public void TabsSetTheModeAndShowExactlyTheirPanel()
	{
		// The play counter is set to the rate threshold and the novice gift is marked received, so
		// the rate window opens within 20 frames. Closing it raises the counter by 5.
		SceneManager.playTimeCounter = GameConfig.initRateUICounter;
		PlayerGameStatusSys.SetBool(GameKey.NoviceSpreeReceived.ToString(), true);
		Menu();
		Step(20);
		Assert.Equal(Vector3.one, Find("RateGame").transform.localScale);
		home.SendMessage("CloseRateUI");
		Assert.Equal(GameConfig.initRateUICounter + 5, GameDataManger.GetRateUICounter());

		Find("Tabs/Motor").SendMessage("OnClick");
		Assert.Equal(SceneMode.MotoConfig, GameConfig.currentMode);
		Assert.True(Find("Tabs/Motor/bg").activeSelf);
		Assert.False(Find("Tabs/Play/bg").activeSelf);
		Find("Tabs/Deposit").SendMessage("OnClick");
		Step(10);
		Assert.Equal(Vector3.one, Find("Store").transform.localScale);
		Find("Tabs/Play").SendMessage("OnClick");
		// Pressing the Play tab while the store is open leaves the mode at `Store`; closing the
		// store then restores `MotoConfig`, the mode that was active before the store opened.
		Assert.Equal(SceneMode.Store, GameConfig.currentMode);
		Find("Store/Close").SendMessage("OnClick");
		Step(10);
		Assert.Equal(Vector3.zero, Find("Store").transform.localScale);
		Assert.Equal(SceneMode.MotoConfig, GameConfig.currentMode);

		home.SendMessage("UIUnActive", Find("Tabs/Motor"));
		Step(30);
		// After 30 frames the Motor tab has moved the bike list to y = -95 and the chapter list up
		// to y = 600, hidden the settings and moved the finger hint to (180, 138).
		Assert.Equal(new Vector3(0, -95, 0), Find("ScrollMotos/Motos").transform.localPosition);
		Assert.Equal(new Vector3(0, 600, 0), Find("ScrollScenes/Scenes").transform.localPosition);
		Assert.Equal(Vector3.zero, Find("Setting").transform.localScale);
		Assert.Equal(new Vector3(180f, 138f, 0f), Hand().transform.localPosition);

		home.SendMessage("UIUnActive", Find("Tabs/Staticts"));
		Step(30);
		Assert.Equal(Vector3.one, Find("AchieveList").transform.localScale);

		home.SendMessage("UIUnActive", Find("Tabs/Setting"));
		Step(30);
		Assert.Equal(Vector3.one, Find("Setting").transform.localScale);
		Assert.Equal(Vector3.zero, Find("AchieveList").transform.localScale);
		// Opening the settings hides the achievements and sends the bike list down to y = -700.
		Assert.Equal(new Vector3(0, -700, 0), Find("ScrollMotos/Motos").transform.localPosition);
		Assert.Equal(new Vector3(78.92f, 39.11f, 0f), Hand().transform.localPosition);

		home.GetComponent<HomePageUIManager>().ClickChallenge();
		Step(30);
		Assert.Equal(SceneMode.Challenge, GameConfig.currentMode);
		Assert.Equal(Vector3.one, Find("Challenge").transform.localScale);
		Assert.Equal(Vector3.zero, Find("Setting").transform.localScale);
	}

	[Fact]
	public void ChaptersShowTheirLockStarsAndPriceAndOpenByStarsOrGold()
	{
		// Judging by these assertions, each "#" field holds one level's value: 0 is locked, 1 is
		// open with no star, and n above 1 means n - 1 stars. So four 4s give 4 × 3 = 12 of the 8
		// × 3 = 24 possible stars.
		PlayerGameStatusSys.SetString("Scene1", "4#4#4#4#1#0#0#0");
		GameConfig.gameFirstLoad = false;
		Menu();
		GameConfig.currentMode = SceneMode.MainMenu;
		GameObject scene2 = Find("ScrollScenes/Scenes/Scene2"), scene3 = Find("ScrollScenes/Scenes/Scene3");
		Assert.Equal("12 / 24", Find("ScrollScenes/Scenes/Scene1/Stars/Count").GetComponent<UILabel>().text);
		Assert.True(GameDataManger.IsSceneUnlocked(2));
		Assert.False(scene2.transform.FindChild("Lock").gameObject.activeSelf);
		Assert.True(scene3.transform.FindChild("Lock").gameObject.activeSelf);
		// Chapter 3 is still locked: it reports that 12 more stars are needed, or 1925 gold
		// instead.
		Assert.Equal("12 more stars to unlock", scene3.transform.FindChild("Requirement/LabelStar").GetComponent<UILabel>().text);
		Assert.Equal("or unlock for 1925 gold", scene3.transform.FindChild("Requirement/LabelCoins").GetComponent<UILabel>().text);

		// Sending the chapter's collider to the selection trigger makes it the current chapter,
		// which lights its page dot and enables its button without unlocking it.
		Find("SelectTrigger").SendMessage("OnTriggerEnter", scene3.collider);
		Assert.Equal(3, GameConfig.currentScene);
		Assert.Equal("event_point_1", GameObject.Find("Point3").GetComponent<UISprite>().spriteName);
		Assert.True(scene3.GetComponent<UIButton>().enabled);
		Assert.Equal(1925, GameDataManger.GetVirtualGoodInfo("scene3"));

		GameDataManger.IncreaseCurrencyAmount(2000);
		home.SendMessage("UIActive", scene3);
		Assert.True(GameDataManger.IsSceneUnlocked(3));
		// 2000 gold minus the 1925 price leaves 75, and the purchase is logged.
		Assert.Equal(2000 - 1925, GameDataManger.GetCurrencyAmount());
		Assert.False(scene3.transform.FindChild("Lock").gameObject.activeSelf);
		Assert.Contains("TalkingData Purchase 解锁场景3 x1 1925", Host.logs);

		// Once the chapter is unlocked, activating it again opens the level details with that
		// chapter's map.
		home.SendMessage("UIActive", scene3);
		Assert.Equal(SceneMode.LevelDetails, GameConfig.currentMode);
		Assert.True(Find("DetailsBG").activeSelf);
		Assert.Equal("event_map_3", Find("DetailsBG").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void LevelsShowTheirStatusStartWithABikeAndBuyWhenLocked()
	{
		// Level 1 has three stars, level 2 one star, level 3 is open with no stars and level 4 is
		// locked.
		PlayerGameStatusSys.SetString("Scene1", "4#2#1#0#0#0#0#0");
		Menu();
		LevelsUI levels = Find("Details/Panel/Anchor/Levels").GetComponent<LevelsUI>();
		home.SendMessage("UIActive", Find("ScrollScenes/Scenes/Scene1"));
		// Reads the sprite name of a level's StarN child: "common_star_1" is a lit star,
		// "common_star_2" an unlit one.
		string Star(int level, int star) { return levels.levels[level].transform.FindChild("Star" + star).GetComponent<UISprite>().spriteName; }
		Assert.Equal("Construction Site", levels.sceneName.text);
		Assert.Equal("common_star_1", Star(0, 3));
		Assert.Equal("common_star_1", Star(1, 1));
		Assert.Equal("common_star_2", Star(1, 2));
		Assert.False(levels.levels[2].transform.FindChild("Lock").GetComponent<UISprite>().enabled);
		Assert.True(levels.levels[3].transform.FindChild("Lock").GetComponent<UISprite>().enabled);
		Assert.False(levels.levels[3].transform.FindChild("Star1").gameObject.activeSelf);

		// With no bike owned, an open level shows a prompt instead of loading.
		levels.SendMessage("LoadGameScene", levels.levels[2]);
		Step();
		Assert.Equal("Unlock a motorbike in the garage first.", levels.GetComponentInChildren<PromptUI>().label.text);
		Assert.True(PromptUI.promptInstanceFlag);

		GameDataManger.UnlockMoto(1);
		GameDataManger.IncreaseCurrencyAmount(300);
		// Pressing a locked level with a bike and 300 gold buys it for 200, leaving 100 and
		// setting its value to 1, which means open with no stars.
		levels.SendMessage("LoadGameScene", levels.levels[3]);
		Assert.Equal(1, GameDataManger.GetLevelStarNum(4));
		Assert.False(levels.levels[3].transform.FindChild("Lock").GetComponent<UISprite>().enabled);
		Assert.Equal(100, GameDataManger.GetCurrencyAmount());

		SpawnQuestItem.SetSpawnCollected(5);
		// Starting open level 3 switches `currentLevel` to 3 and loads "GamePlay"; the mission
		// start is logged.
		levels.SendMessage("LoadGameScene", levels.levels[2]);
		SpawnQuestItem.SetSpawnCollected(5);
		Step();
		Assert.Equal(3, GameConfig.currentLevel);
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Assert.Contains("TalkingData Mission level3", Host.logs);
	}

	[Fact]
	public void GarageUnlocksBikesByGoldOrBlueprintsAndSelectsOwnedOnes()
	{
		Menu();
		MotorStatus moto2 = Find("ScrollMotos/Motos/Moto2").GetComponent<MotorStatus>();
		MotorStatus moto5 = Find("ScrollMotos/Motos/Moto5").GetComponent<MotorStatus>();
		// Bike 2 is sold for 2000 gold, while bike 5 shows a badge icon because it is unlocked
		// with blueprints instead.
		Assert.Equal("2000", moto2.priceLabel.text);
		Assert.True(moto2.lockSprite.gameObject.activeSelf);
		Assert.Equal("badge", moto5.unlockTokenIcon.spriteName);

		GameDataManger.IncreaseCurrencyAmount(2500);
		// 2500 gold minus the 2000 price leaves 500; the bike is unlocked, its upgrade panel is
		// shown and it becomes the selected bike.
		moto2.SendMessage("Unlock");
		Assert.True(GameDataManger.GetMotoStatus(2));
		Assert.False(moto2.lockSprite.gameObject.activeSelf);
		Assert.True(moto2.upgradeUI.activeSelf);
		Assert.Equal(2, GameDataManger.GetMotoIndex());
		Assert.Equal(500, GameDataManger.GetCurrencyAmount());
		Assert.Contains("TalkingData Purchase 购买蓝魔摩托 x1 2000", Host.logs);

		GameDataManger.IncMotoBlueprint(5, 15);
		// 15 blueprints are not enough to unlock bike 5; the attempt switches the mode to
		// `Challenge` instead. With 10 more, making 25, it unlocks.
		moto5.SendMessage("Unlock");
		Assert.False(GameDataManger.GetMotoStatus(5));
		Assert.Equal(SceneMode.Challenge, GameConfig.currentMode);
		GameDataManger.IncMotoBlueprint(5, 10);
		moto5.SendMessage("Unlock");
		Assert.True(GameDataManger.GetMotoStatus(5));
		// A decrease of 6 in bike 5's blueprints after the unlock returns false.
		Assert.False(GameDataManger.IncMotoBlueprint(5, -6));

		GameConfig.currentMode = SceneMode.MotoConfig;
		GameDataManger.IncMotoLv(2, 1);
		Find("SelectTrigger").SendMessage("OnTriggerEnter", moto2.collider);
		Assert.Equal(2, GameConfig.motorbikeIndex);
		// Bike 2 at level 2 shows a speed bar of 0.2 + 0.3 / 25 = 0.212.
		Assert.Equal(0.2f + 0.3f / 25f, GameObject.Find("Speed").GetComponent<UISlider>().value, 4);
		Find("SelectTrigger").SendMessage("OnTriggerEnter", Find("ScrollMotos/Motos/Moto3").collider);
		// Sending the unowned bike 3 to the selection trigger keeps bike 2 selected and shows no
		// upgrade panel for bike 3.
		Assert.Equal(2, GameDataManger.GetMotoIndex());
		Assert.False(Find("ScrollMotos/Motos/Moto3/Upgrade").activeSelf);
	}

	[Fact]
	public void UpgradesPayRaiseTheLevelAndStopAtTheTop()
	{
		GameDataManger.UnlockMoto(1);
		GameDataManger.IncreaseCurrencyAmount(1600);
		Menu();
		UpgradeUI ui = Find("ScrollMotos/Motos/Moto1/Upgrade/UpgradeUI").GetComponent<UpgradeUI>();
		// Starting from 1600 gold, level 1 to 2 costs 500, leaving 1100, and level 2 to 3 costs
		// 1000, leaving the 100 asserted at the end.
		Assert.Equal(new[] { "Lv.1", "Lv.2", "500" }, new[] { ui.curLv.text, ui.targetLv.text, ui.priceValue.text });

		ui.transform.parent.SendMessage("DoUpgrade");
		Assert.Equal(2, GameDataManger.GetMotoLv(1));
		Assert.Equal(new[] { "Lv.2", "Lv.3", "1000" }, new[] { ui.curLv.text, ui.targetLv.text, ui.priceValue.text });
		Assert.Contains("TalkingData Purchase 升级烈火摩托_Lv2 x1 500", Host.logs);
		Step(40);
		// The refit animation is still playing after 40 frames and its effect clone exists; 80
		// frames later the clone is gone.
		Assert.True(Find("ScrollMotos/Motos/Moto1/MotoPic").GetComponent<Animation>().IsPlaying("MotoRefitAnim"));
		Assert.NotNull(GameObject.Find("MotoRefitEffect(Clone)"));
		Step(80);
		Assert.Null(GameObject.Find("MotoRefitEffect(Clone)"));

		ui.transform.parent.SendMessage("DoUpgrade");
		Assert.Equal(3, GameDataManger.GetMotoLv(1));
		// Level 3 is the top: the "Max" marker replaces the upgrade panel.
		Assert.True(Find("ScrollMotos/Motos/Moto1/Upgrade/Max").activeSelf);
		Assert.False(ui.gameObject.activeSelf);
		Assert.Equal(100, GameDataManger.GetCurrencyAmount());
	}

	[Fact]
	public void OutfitsPreviewInTheTriggerAndOnlyOwnedOrBoughtOnesAreWorn()
	{
		Menu();
		GameConfig.currentMode = SceneMode.PersonConfig;
		OutfitStatus suit2 = Find("Suits/Suit2").GetComponent<OutfitStatus>();
		// The first outfit has no price label showing, while outfit 2 is drawn grey with a price
		// of 1000.
		Assert.False(Find("Suits/Suit1").GetComponent<OutfitStatus>().priceLabel.gameObject.activeSelf);
		Assert.Equal(new Color(0.49411765f, 0.49411765f, 0.49411765f), suit2.GetComponent<UISprite>().color);
		Assert.Equal("1000", suit2.priceLabel.text);

		// The trigger only previews outfit 2: the rider sprite changes, but the worn index stays 0
		// and the outfit is kept as the one to buy.
		Find("OutfitTrigger").SendMessage("OnTriggerEnter", suit2.collider);
		Assert.Equal("driver_people_2", Find("Person").GetComponent<UISprite>().spriteName);
		Assert.Equal(0, GameDataManger.GetRiderOutfitIndex());
		Assert.Same(suit2, UnlockOutfit.outfitStatus);

		GameObject buy = Find("OutfitPanel/UnlockOutfit");
		buy.SendMessage("OnClick");
		// The first buy attempt, with no bike and no gold, leaves the outfit locked.
		Assert.False(GameDataManger.GetPersonStatus(2));
		GameDataManger.UnlockMoto(1);
		GameDataManger.IncreaseCurrencyAmount(1000);
		buy.SendMessage("OnClick");
		Assert.True(GameDataManger.GetPersonStatus(2));
		Assert.True(suit2.isUnlocked);
		Assert.Equal(Color.white, suit2.GetComponent<UISprite>().color);
		Assert.Equal(1, GameDataManger.GetRiderOutfitIndex());
		Assert.Contains("TalkingData Purchase 初级赛服 x1 1000", Host.logs);
		// Two of three outfits owned gives 2 / 3 × 100 = 66.7%.
		Assert.Equal("66.7%", (GameDataManger.GetUnLockPersonCount() / 3f * 100).ToString("0.0") + "%");
	}
}
