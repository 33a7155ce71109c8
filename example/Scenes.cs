// The host's part of the game: what the engine's scenes and prefabs hold. Each builder creates a
// scene's objects with the names, components and fields that the game's scripts look up.
using UnityEngine;

/// <summary>
/// Builds the objects each scene and prefab holds. Names and parent paths matter, because the
/// scripts and Program find objects by them; Program reads "UI Root/Currency/Amount", for example,
/// so renaming "Currency" or "Amount" breaks that lookup.
/// </summary>
public static class Scenes
{
	/// <summary>A new object under a parent (or at the root), with the given components.</summary>
	public static GameObject Obj(string name, GameObject parent, params System.Type[] components)
	{
		// With a null parent the object is left at the scene root, as "UI Root", "Init" and every
		// prefab root are. Components are added in the order they are listed.
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		foreach (System.Type t in components) g.AddComponent(t);
		return g;
	}

	public static UILabel Label(string name, GameObject parent)
	{
		// A label is an object holding only a UILabel. Its name is the key that lookups such as
		// FindChild("Amount") use.
		return Obj(name, parent, typeof(UILabel)).GetComponent<UILabel>();
	}

	/// <summary>The first scene: the "Init" object, with the game's sound effects.</summary>
	public static GameObject Init()
	{
		GameObject init = Obj("Init", null, typeof(Init), typeof(AudioClips));
		AudioClip[] clips = new AudioClip[4];
		string[] names = { "coin", "button", "unlock", "questItem" };
		// The loop runs to clips.Length, so names needs at least as many entries as clips.
		// clips[i] takes names[i], which makes clips[1] the "button" sound.
		for (int i = 0; i < clips.Length; i++)
		{
			clips[i] = new AudioClip();
			clips[i].name = names[i];
		}
		init.GetComponent<AudioClips>().clips = clips;
		return init;
	}

	/// <summary>The finger hint, as the main menu holds it.</summary>
	public static FingerConduct Finger(GameObject parent)
	{
		GameObject finger = Obj("FingerConduct", parent, typeof(FingerConduct));
		// The "Finger" child starts inactive, so the hint stays hidden until something activates
		// it.
		Obj("Finger", finger).SetActive(false);
		return finger.GetComponent<FingerConduct>();
	}

	/// <summary>The daily bonus calendar: seven days of gold or saves.</summary>
	public static DailyBonus DailyBonus(GameObject root)
	{
		GameObject ui = Obj("DailyBonusUI", root, typeof(DailyBonusUI));
		// The calendar starts at zero scale. Program claims the bonus only when it finds
		// "DailyBonusUI" at scale Vector3.one, so the calendar counts as shown only once something
		// scales it up.
		ui.transform.localScale = Vector3.zero;
		DailyBonus bonus = Obj("Calendar", ui, typeof(DailyBonus)).GetComponent<DailyBonus>();
		bonus.UIObj = ui;
		// The retrieve button and the seven days are children of the "Calendar" object, which
		// holds DailyBonus. UIObj points back up to the scaled "DailyBonusUI" parent.
		bonus.retrieveBtn = Obj("RetrieveButton", bonus.gameObject);
		bonus.dayItems = new GameObject[7];
		// Day i gets amounts[i]; the table and the loop both assume exactly seven days.
		int[] amounts = { 100, 200, 1, 300, 2, 500, 3 };
		for (int i = 0; i < 7; i++)
		{
			GameObject day = Obj("Day" + (i + 1), bonus.gameObject, typeof(UISprite), typeof(DailyBonusItem));
			// Program reads these children by name: the "Label" text names the day, and an active
			// "Mark" shows that the day has been claimed.
			Obj("Mark", day, typeof(UISprite));
			Label("Label", day);
			DailyBonusItem item = day.GetComponent<DailyBonusItem>();
			// Even indexes after the first are saves. i = 2, 4 and 6 (days 3, 5 and 7) give
			// FixedSave with amounts 1, 2 and 3. Days 1, 2, 4 and 6 give 100, 200, 300 and 500
			// gold.
			item.itemType = i % 2 == 0 && i > 0 ? DailyBonusItem.DailyBonusItems.FixedSave : DailyBonusItem.DailyBonusItems.GoldCoins;
			item.itemAmount = amounts[i];
			// The "Amount" label is a second child of the day. Program prints it through
			// DailyBonusItem.amountLabel.
			item.amountLabel = Label("Amount", day);
			bonus.dayItems[i] = day;
		}
		return bonus;
	}

	/// <summary>The tip toast that GameDataManger.ShowTipMessageShow raises.</summary>
	public static TipMessage Tip(GameObject root)
	{
		TipMessage tip = Obj("TipMessage", root, typeof(TipMessage)).GetComponent<TipMessage>();
		tip.tip = Obj("Tip", tip.gameObject);
		// msgLabel sits under the "Tip" child, which gives the path "UI
		// Root/TipMessage/Tip/Message" that Program prints.
		tip.msgLabel = Label("Message", tip.tip);
		tip.icon = Obj("Icon", tip.tip).transform;
		return tip;
	}

	/// <summary>
	/// The main menu scene as far as the start needs it: the splash screen, the gold label, the
	/// daily bonus, the holiday gift, the finger hint and the tip toast.
	/// </summary>
	public static void MainMenu()
	{
		GameObject root = Obj("UI Root", null);
		Prefabs();
		HomePage(root);
		Tip(root);
		CurrencyLabelUI currency = Obj("Currency", root, typeof(CurrencyLabelUI)).GetComponent<CurrencyLabelUI>();
		currency.currencyLabel = Label("Amount", currency.gameObject);
		// The calendar goes under "Hompage", so HomePage must already have built that child of
		// root before this FindChild runs.
		DailyBonus bonus = DailyBonus(root.transform.FindChild("Hompage").gameObject);

		HolidayGift gift = Obj("HolidayGift", root, typeof(HolidayGift)).GetComponent<HolidayGift>();
		gift.gold = 2000;
		gift.MXLable = Label("MX", gift.gameObject);
		// The holiday gift starts inactive with 2000 gold. The splash only holds a reference to
		// it, in holidayGiftUI.
		gift.gameObject.SetActive(false);

		SplashUI splash = Obj("Splash", root, typeof(SplashUI)).GetComponent<SplashUI>();
		Obj("PromptLabel", splash.gameObject, typeof(UILabel), typeof(TweenColor));
		Obj("RemoveAds", splash.gameObject, typeof(UIButton));
		// dailyBonusUI is the "Calendar" object holding DailyBonus, not its scaled "DailyBonusUI"
		// parent.
		splash.dailyBonusUI = bonus.gameObject;
		splash.holidayGiftUI = gift.gameObject;
		// The processing overlay is a direct child of "UI Root" and starts inactive.
		splash.processingUI = Obj("Processing", root);
		splash.processingUI.SetActive(false);
	}

	/// <summary>
	/// The bike prefab "Motorbikes/motoN" and its tuning prefab "Motorbikes/motoNConfig": a body
	/// with its smoke and a head collider, forks, two wheels and the rider.
	/// </summary>
	public static void RegisterBike(int id, int price, params int[] upgradePrices)
	{
		// The delegate captures id, price and upgradePrices. upgradePrices is passed on as given
		// and becomes MotoConfig.upgradePriceInc.
		Host.Build(delegate { Bike(id, price, upgradePrices); });
	}

	static void Bike(int id, int price, int[] upgradePrices)
	{
		GameObject bike = Obj("moto" + id, null, typeof(Motorcycle_Controller), typeof(AudioSource));
		GameObject body = Obj("moto" + id + "Body", bike, typeof(Rigidbody), typeof(Collider));
		Obj("SmokeSystemL", body, typeof(ParticleSystem));
		Obj("SmokeSystemR", body, typeof(ParticleSystem));
		Obj("Head", body, typeof(Collider), typeof(BodyCollision));
		Motorcycle_Controller controller = bike.GetComponent<Motorcycle_Controller>();
		// body.rigidbody relies on the Rigidbody added to the body a few lines above.
		controller.body = body.rigidbody;
		controller.frontFork = Obj("FrontFork", bike, typeof(Rigidbody)).transform;
		controller.rearFork = Obj("RearFork", bike, typeof(Rigidbody)).transform;
		controller.frontWheel = Obj("FrontWheel", bike, typeof(Rigidbody), typeof(Collider), typeof(WheelCollision)).transform;
		controller.rearWheel = Obj("RearWheel", bike, typeof(Rigidbody), typeof(Collider), typeof(WheelCollision)).transform;
		// Each wheel sits half a unit below the bike's origin, one unit ahead or behind it, which
		// gives a wheelbase of 2 units.
		controller.frontWheel.localPosition = new Vector3(0, -0.5f, 1f);
		controller.rearWheel.localPosition = new Vector3(0, -0.5f, -1f);
		controller.rider = Obj("Rider", bike, typeof(Collider), typeof(Animation));
		controller.accSound = new AudioClip();
		// For id 3 the bike is registered as "Motorbikes/moto3" and its tuning object as
		// "Motorbikes/moto3Config". The config is a separate root object, not a child of the bike.
		Host.RegisterPrefab("Motorbikes/moto" + id, bike);

		GameObject config = Obj("moto" + id + "Config", null, typeof(MotoConfig));
		config.GetComponent<MotoConfig>().price = price;
		config.GetComponent<MotoConfig>().upgradePriceInc = upgradePrices;
		Host.RegisterPrefab("Motorbikes/moto" + id + "Config", config);
	}

	/// <summary>The prefabs the menus load: bikes, the prompt, the promotion bundles, the refit effect.</summary>
	public static void Prefabs()
	{
		// Bikes 1 to 4 cost 1000·id and bike 5 costs 20; HomePage marks bike 5 as unlocked by
		// Blueprint. Each bike gets two upgrade prices, 500·id and 1000·id: bike 3 costs 3000 and
		// upgrades for 1500 and 3000.
		for (int id = 1; id <= 5; id++) RegisterBike(id, id == 5 ? 20 : 1000 * id, 500 * id, 1000 * id);
		Host.Build(delegate
		{
			PromptUI prompt = Obj("PromptUI", null, typeof(PromptUI)).GetComponent<PromptUI>();
			prompt.label = Label("Label", prompt.gameObject);
			Host.RegisterPrefab("UI/PromptUI", prompt.gameObject);
			// The refit effect is registered as an empty object with no components.
			Host.RegisterPrefab("QuestItems/MotoRefitEffect", Obj("MotoRefitEffect", null));
			for (int i = 1; i <= 4; i++)
			{
				PromoBundleUI bundle = Obj("PromoBundle" + i, null, typeof(PromoBundleUI)).GetComponent<PromoBundleUI>();
				// Bundle i gets the item id "com.xmoto.promobundle" followed by i, from 1 to 4.
				// Each bundle has its own inactive "Processing" child.
				bundle.itemId = "com.xmoto.promobundle" + i;
				bundle.processingUI = Obj("Processing", bundle.gameObject);
				bundle.processingUI.SetActive(false);
				bundle.originalPriceLabel = Label("OriginalPrice", bundle.gameObject);
				bundle.discountPriceLabel = Label("Price", bundle.gameObject);
				Host.RegisterPrefab("UI/PromoBundle" + i, bundle.gameObject);
			}
		});
	}

	static GameObject Button(string name, GameObject parent, params System.Type[] more)
	{
		// Every button gets a sprite, a UIButton and a Collider. The NGUI UIButton's isEnabled
		// reads and sets that collider.
		GameObject b = Obj(name, parent, typeof(UISprite), typeof(UIButton), typeof(Collider));
		foreach (System.Type t in more) b.AddComponent(t);
		return b;
	}

	/// <summary>The settings panel: the control, language and sound buttons.</summary>
	public static SettingUI Settings(GameObject parent)
	{
		GameObject settings = Obj("Setting", parent, typeof(SettingUI));
		// Each group string is a parent followed by its buttons. "Language/Chinese/English" gives
		// a "Language" object with the buttons "Chinese" and "English"; "Sound/SoundButton" gives
		// a single button.
		foreach (string group in new[] { "Control/KeyControl/GravityControl", "Language/Chinese/English", "Sound/SoundButton" })
		{
			string[] names = group.Split('/');
			GameObject g = Obj(names[0], settings);
			for (int i = 1; i < names.Length; i++) Button(names[i], g);
		}
		return settings.GetComponent<SettingUI>();
	}

	/// <summary>The button's message in the scene: a click sends function(the button) to target.</summary>
	static void Message(GameObject button, GameObject target, string function)
	{
		// The target must be set, because UIButtonMessage's OnClick sends functionName straight to
		// target with the button as its argument.
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
	}

	/// <summary>
	/// The home menu: tabs, chapters and their levels, the garage with upgrades, rider outfits, the
	/// store (gold packs, saves for gold, the billing interface), the unlock dialogue and the
	/// selection triggers, named as the scripts look them up.
	/// </summary>
	public static void HomePage(GameObject root)
	{
		GameObject home = Obj("Hompage", root, typeof(HomePageUIManager));
		HomePageUIManager m = home.GetComponent<HomePageUIManager>();
		Finger(home);
		GameObject spree = Obj("NoviceSpree", home, typeof(NoviceSpree));
		// The novice gift starts at zero scale. Program prints its gold and saves only once that
		// scale is no longer zero.
		spree.transform.localScale = Vector3.zero;
		Label("GoldCount", Obj("Center", spree));
		// "Center" was created on the line above; both counts sit under it, at
		// "Hompage/NoviceSpree/Center/…".
		Label("SaveFileCount", spree.transform.FindChild("Center").gameObject);
		Obj("RetrieveBonusButton", spree);

		GameObject tabs = Obj("Tabs", home, typeof(HomePageUI));
		foreach (string tab in new[] { "Play", "Motor", "Player", "Staticts", "Setting", "Quest", "Challenge", "Deposit" })
		{
			GameObject t = Button(tab, tabs);
			// All eight tabs share the "MenuButton" tag. Each has an animated "Background" and an
			// inactive "bg" child.
			t.tag = "MenuButton";
			Obj("Background", t, typeof(Animation));
			Obj("bg", t).SetActive(false);
		}
		// The "Deposit" tab sends "OpenStore" to the home object. The store's "Close" button
		// further down sends "CloseStore".
		Message(tabs.transform.FindChild("Deposit").gameObject, home, "OpenStore");

		m.topInfo = Obj("TopInfo", home);
		m.bottomInfo = Obj("BottomInfo", home);
		// A single "SelectTrigger" is shared: every bike's UpgradeUICtrl gets it as
		// statusChangeObj.
		GameObject trigger = Obj("SelectTrigger", home, typeof(StatusChangeTigger));
		m.points = Obj("Points", home);
		m.scenes = Obj("Scenes", Obj("ScrollScenes", home, typeof(UIScrollView)));
		for (int i = 1; i <= 6; i++)
		{
			// There is one "ScenePoint" marker for each of the six chapters.
			Obj("Point" + i, m.points, typeof(UISprite)).tag = "ScenePoint";
			// Program lists the children of "Scenes" through GetComponent<SceneStatusManager> and
			// looks up each child's name plus "Name" (such as "Scene1Name") in Localization. Any
			// other kind of child added under "Scenes" would break that list.
			GameObject scene = Button("Scene" + i, m.scenes, typeof(SceneStatusManager));
			scene.tag = "SelectButton";
			SceneStatusManager status = scene.GetComponent<SceneStatusManager>();
			status.lockSprite = Obj("Lock", scene);
			status.starCountLabel = Label("Count", Obj("Stars", scene));
			status.unlockRequirement = Obj("Requirement", scene);
			Label("LabelStar", status.unlockRequirement);
			Label("LabelCoins", status.unlockRequirement);
			// Chapter i needs (i−1)·12 stars and 500·i gold: Scene1 needs 0 stars and 500 gold,
			// Scene4 needs 36 stars and 2000 gold.
			status.unlockRequiredStarsCount = (i - 1) * 12;
			status.unlockPrice = 500 * i;
		}

		m.detailsBG = Obj("DetailsBG", home, typeof(UISprite));
		// The path is Hompage/Details/Panel/Anchor/Levels, with LevelsUI and LevelLoad on the same
		// object.
		m.Levels = Obj("Levels", Obj("Anchor", Obj("Panel", Obj("Details", home))), typeof(LevelsUI), typeof(LevelLoad));
		LevelsUI levels = m.Levels.GetComponent<LevelsUI>();
		levels.sceneName = Label("SceneName", m.Levels);
		// The eight level buttons match the eight level prefabs that Program registers. Each has a
		// "Label", a "Lock" and three star sprites.
		levels.levels = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			GameObject level = levels.levels[i] = Button("Level" + (i + 1), m.Levels);
			Label("Label", level);
			Obj("Lock", level, typeof(UISprite));
			for (int s = 1; s <= 3; s++) Obj("Star" + s, level, typeof(UISprite));
		}

		m.motoAttribute = Obj("MotoAttribute", home);
		m.motoAttribute.tag = "MotoAttribute";
		foreach (string bar in new[] { "Speed", "Jump", "Weight" }) Obj(bar, m.motoAttribute, typeof(UISlider));
		// The bike buttons sit in a UIGrid under a scrollable "ScrollMotos" object.
		m.motos = Obj("Motos", Obj("ScrollMotos", home, typeof(UIScrollView)), typeof(UIGrid));
		for (int id = 1; id <= 5; id++)
		{
			GameObject moto = Button("Moto" + id, m.motos, typeof(MotorStatus));
			moto.tag = "SelectButton";
			MotorStatus status = moto.GetComponent<MotorStatus>();
			status.motorId = id;
			// Only bike 5 is unlocked with a Blueprint; bikes 1 to 4 use gold.
			status.unlockTokenType = id == 5 ? MotorStatus.UnlockTokenType.Blueprint : MotorStatus.UnlockTokenType.Goldcoin;
			status.lockSprite = Obj("Lock", moto, typeof(UISprite)).GetComponent<UISprite>();
			status.unlockUI = Obj("Unlock", moto);
			status.priceLabel = Label("Price", status.unlockUI);
			status.unlockTokenIcon = Obj("Token", status.unlockUI, typeof(UISprite)).GetComponent<UISprite>();
			Obj("MotoPic", moto, typeof(UISprite), typeof(Animation));
			GameObject upgrade = status.upgradeUI = Obj("Upgrade", moto, typeof(UpgradeUICtrl));
			UpgradeUICtrl ctrl = upgrade.GetComponent<UpgradeUICtrl>();
			// rootObj points back to the bike button that holds this upgrade panel.
			ctrl.rootObj = moto;
			ctrl.statusChangeObj = trigger;
			ctrl.maxUI = Obj("Max", upgrade);
			ctrl.upgradeUI = Obj("UpgradeUI", upgrade, typeof(UpgradeUI));
			UpgradeUI ui = ctrl.upgradeUI.GetComponent<UpgradeUI>();
			ui.priceValue = Label("Price", ctrl.upgradeUI);
			ui.curLv = Label("CurLv", ctrl.upgradeUI);
			ui.targetLv = Label("TargetLv", ctrl.upgradeUI);
		}

		GameObject personTrigger = Obj("PersonTrigger", home, typeof(PlayerTriggerMove));
		m.persons = personTrigger;
		m.person = Obj("Person", home, typeof(UISprite));
		GameObject outfitTrigger = Obj("OutfitTrigger", home, typeof(PlayerStatusChangeTigger));
		outfitTrigger.GetComponent<PlayerStatusChangeTigger>().person = m.person;
		// The chain runs from "PersonTrigger" through "OutfitTrigger" to the "Person" sprite;
		// m.persons is the first of these.
		personTrigger.GetComponent<PlayerTriggerMove>().trigger = outfitTrigger;
		m.suits = Obj("Suits", home);
		GameObject unlockOutfit = Button("UnlockOutfit", Obj("OutfitPanel", home), typeof(UnlockOutfit));
		for (int id = 1; id <= 3; id++)
		{
			GameObject suit = Button("Suit" + id, m.suits, typeof(OutfitStatus));
			suit.tag = "RiderOutfit";
			// The suits are spaced 200 units apart, at x = 200, 400 and 600.
			suit.transform.localPosition = new Vector3(200 * id, 0, 0);
			Obj("Background", suit, typeof(Animation));
			OutfitStatus outfit = suit.GetComponent<OutfitStatus>();
			outfit.OutfitId = id;
			// Suit 1 costs 0, suit 2 costs 1000 and suit 3 costs 2000.
			outfit.price = 1000 * (id - 1);
			outfit.priceLabel = Label("Price", suit);
			outfit.unlockButton = Obj("Unlock", suit);
		}

		foreach (string panel in new[] { "Setting", "AchieveBg", "AchieveList", "QuestBg", "ChallengeBg", "QuestList", "Challenge", "Rank", "VideoAd", "PromoBtn", "Spree" })
		{
			GameObject p = panel == "Setting" ? Settings(home).gameObject : Obj(panel, home);
			// The field name comes from the panel name: "Setting" becomes "setting", "Challenge"
			// stays as it is, and the rest lower their first letter ("VideoAd" becomes "videoAd").
			// GetField finds only public fields; with no match it returns null, and SetValue then
			// throws.
			typeof(HomePageUIManager).GetField(panel == "Setting" ? "setting" : panel == "Challenge" ? "Challenge" : panel.Substring(0, 1).ToLower() + panel.Substring(1)).SetValue(m, p);
		}
		m.rateGame = Obj("RateGame", home, typeof(RateGame));
		m.rateGame.GetComponent<RateGame>().bonusPrompt = Obj("Bonus", m.rateGame);
		// The rate prompt starts at zero scale, with its "Bonus" child as bonusPrompt.
		m.rateGame.transform.localScale = Vector3.zero;

		UnlockBehaviour unlock = Obj("UnlockDialogue", home, typeof(UnlockBehaviour)).GetComponent<UnlockBehaviour>();
		unlock.buttonOk = Button("Ok", unlock.gameObject).GetComponent<UIButton>();
		unlock.promptLabel = Label("Prompt", unlock.gameObject);

		m.store = Obj("Store", home);
		// The store starts at zero scale with an inactive "ProcessingPrompt" child.
		m.store.transform.localScale = Vector3.zero;
		Obj("ProcessingPrompt", m.store).SetActive(false);
		Message(Button("Close", m.store), home, "CloseStore");
		// The billing "Interface" object goes under "UI Root", while its gold packs go inside the
		// store.
		m.interfaceObj = Interface(root, m.store);
		GameObject saves = Obj("Saves", m.store);
		int[] counts = { 5, 999999 };
		for (int i = 0; i < counts.Length; i++)
		{
			GameObject row = Obj("SaveRow" + (i + 1), saves);
			Label("Count", row);
			Label("Price", row);
			Label("OldPrice", row);
			SaveStoreGold pack = row.AddComponent<SaveStoreGold>();
			pack.proId = "com.xmoto.save" + counts[i];
			pack.saveCount = counts[i];
			// The price follows the row index, not the save count. Row 1 sells 5 saves for 400 as
			// "com.xmoto.save5", and row 2 sells 999999 saves for 5000. A third row would also be
			// priced 5000.
			pack.price = i == 0 ? 400 : 5000;
		}
	}

	/// <summary>
	/// The billing "Interface" (IABInterface, PurchaseRecordToHZ) and its gold packs in the store.
	/// </summary>
	public static GameObject Interface(GameObject root, GameObject store)
	{
		GameObject processing = Obj("GoldProcessing", store);
		// A single inactive "GoldProcessing" overlay is shared by all three gold packs.
		processing.SetActive(false);
		GameObject interfaceObj = Obj("Interface", root, typeof(IABInterface), typeof(PurchaseRecordToHZ));
		IABInterface iab = interfaceObj.GetComponent<IABInterface>();
		iab.itemsRoot = Obj("GoldPacks", store).transform;
		int[] packs = { 5000, 12000, 30000 };
		for (int i = 0; i < packs.Length; i++)
		{
			// The path is GoldPacks/ItemN/Pack, with PurchaseGold on the "Pack" button itself.
			PurchaseGold pack = Button("Pack", Obj("Item" + (i + 1), iab.itemsRoot.gameObject), typeof(PurchaseGold)).GetComponent<PurchaseGold>();
			pack.amount = packs[i];
			pack.itemId = "com.xmoto.gold" + packs[i];
			// The price is 6·(2i+1), which prices the 5000, 12000 and 30000 gold packs at 6, 18
			// and 30. Their ids are "com.xmoto.gold" followed by the amount.
			pack.price = 6f * (i * 2 + 1);
			pack.priceLabel = Label("Price", pack.gameObject);
			pack.processingUI = processing;
		}
		return interfaceObj;
	}

	/// <summary>
	/// A level prefab "Levels/LevelN": its start point and ground, and what else the level holds.
	/// </summary>
	public static GameObject RegisterLevel(int level, System.Action<GameObject> content = null)
	{
		// root is assigned only inside the delegate, so the method returns whatever the delegate
		// has set by the time Build returns. That is null if the delegate has not run yet.
		GameObject root = null;
		Host.Build(delegate
		{
			root = Obj("Level" + level, null);
			// The start point is one unit above the level origin, and the ground carries the
			// "Ground" tag.
			Obj("StartPoint", root).transform.localPosition = new Vector3(0, 1, 0);
			Obj("Ground", root, typeof(Collider)).tag = "Ground";
			// content runs after the start point and the ground exist, and before the level is
			// registered as "Levels/LevelN", so it can reach them through root.
			if (content != null) content(root);
			Host.RegisterPrefab("Levels/Level" + level, root);
		});
		return root;
	}

	/// <summary>
	/// The "GamePlay" scene: the camera, "Scene Manager" with the controls and the clock, and the
	/// run's screens (pause, finish, fail, challenge over with the prize wheels, save and load).
	/// </summary>
	public static void GamePlay()
	{
		// The camera's Blur starts disabled.
		Obj("Main Camera", null, typeof(SmoothFollow), typeof(Blur)).GetComponent<Blur>().enabled = false;
		GameObject sm = Obj("Scene Manager", null, typeof(GUIController), typeof(PlayTime), typeof(SceneManager));
		GameObject ui = Obj("UI Root", null);
		Obj("Anchor", ui);
		GUIController gui = sm.GetComponent<GUIController>();
		gui.tiltSensitivity = 0.2f;
		gui.leftBtn = Obj("LeftBtn", ui);
		gui.rightBtn = Obj("RightBtn", ui);
		// timeInterface is the "Scene Manager" object itself, which also holds PlayTime.
		gui.timeInterface = sm;
		PlayTime time = sm.GetComponent<PlayTime>();
		time.timeLabel = Label("Time", ui);
		time.pauseInterface = Obj("Pause", ui);
		sm.GetComponent<SceneManager>().sceneLabel = Label("SceneLabel", ui);

		gui.finishInterface = Obj("Finish", ui, typeof(Finished));
		Finished finished = gui.finishInterface.GetComponent<Finished>();
		finished.stars = new UISprite[3];
		for (int i = 0; i < 3; i++) finished.stars[i] = Obj("Star" + (i + 1), gui.finishInterface, typeof(UISprite)).GetComponent<UISprite>();
		finished.timeLabel = Label("Time", gui.finishInterface);
		Button("SkipLevel", gui.finishInterface, typeof(SkipLevelBtn));
		// The finish and fail screens start inactive. The finish screen has three star sprites, a
		// time label and a skip button.
		gui.finishInterface.SetActive(false);
		gui.failedInterface = Obj("Failed", ui, typeof(Failed));
		gui.failedInterface.GetComponent<Failed>().tipLabel = Label("Tip", gui.failedInterface);
		gui.failedInterface.SetActive(false);

		// The challenge-over screen has two prize wheels built by Wheel, one low and one high.
		GameObject over = gui.challengeOverInterface = Obj("ChallengeOver", ui, typeof(ChallengeOver), typeof(AudioSource));
		ChallengeOver co = over.GetComponent<ChallengeOver>();
		GameObject window = Obj("Window", over);
		co.highestScore = Label("Highest", window);
		co.score = Label("Score", window);
		co.WheelObjLow = Wheel("WheelLow", window);
		co.WheelObjHigh = Wheel("WheelHigh", window);

		UnlockBehaviour unlock = Obj("UnlockDialogue", ui, typeof(UnlockBehaviour)).GetComponent<UnlockBehaviour>();
		unlock.buttonOk = Button("Ok", unlock.gameObject).GetComponent<UIButton>();
		unlock.promptLabel = Label("Prompt", unlock.gameObject);
		SaveBtnToggle save = Button("SaveBtn", ui, typeof(SaveBtnToggle)).GetComponent<SaveBtnToggle>();
		// The save and load buttons use the UIButton that Button added to their own object.
		save.saveBtn = save.GetComponent<UIButton>();
		save.counter = Label("Counter", save.gameObject);
		LoadBtnToggle load = Button("LoadBtn", ui, typeof(LoadBtnToggle)).GetComponent<LoadBtnToggle>();
		load.LoadBtn = load.GetComponent<UIButton>();
		GameObject store = Obj("Store", ui);
		store.transform.localScale = Vector3.zero;
		// This scene gets its own store at zero scale and its own "Interface" under its "UI Root".
		Interface(ui, store);
		// The interface lies apart from the level, as its own camera shows it.
		ui.transform.position = new Vector3(1000, 0, 0);
	}

	/// <summary>
	/// A prize wheel: items around a turning wheel, the arrow above its centre, and the spin
	/// button; the "ChallangeBonusPrompt" shows what was won.
	/// </summary>
	static GameObject Wheel(string name, GameObject parent)
	{
		GameObject panel = Obj(name, parent);
		GameObject wheel = Obj("Wheel", panel, typeof(WheelControl));
		string[] items = { "Item1", "Item2", "Item3", "Item4" };
		for (int i = 0; i < items.Length; i++)
		{
			GameObject item = Obj(items[i], wheel, typeof(Collider), typeof(WheelItem));
			// The four items sit a quarter turn apart on a circle of radius 3. i = 0 is at (0, 3),
			// i = 1 at (3, 0), i = 2 at (0, −3) and i = 3 at (−3, 0), up to float rounding.
			float angle = i * (float)System.Math.PI / 2f;
			item.transform.localPosition = new Vector3((float)System.Math.Sin(angle) * 3f, (float)System.Math.Cos(angle) * 3f, 0f);
			WheelItem w = item.GetComponent<WheelItem>();
			w.quantityLabel = Label("Quantity", item);
			w.dropRate = i + 1;
			// The type is i % 3, so items 1 and 4 share the same type.
			w.wheelItemType = (WheelItem.WheelItemType)(i % 3);
			// The quantities run 500, 1, 10 and 1, the drop rates run 1 to 4, and every item has
			// itemId 5.
			w.quantity = i == 0 ? 500 : i == 2 ? 10 : 1;
			w.itemId = 5;
		}
		WheelArrowScript arrow = Obj("Arrow", panel, typeof(WheelArrowScript)).GetComponent<WheelArrowScript>();
		// The arrow sits one unit above the wheel's centre.
		arrow.transform.localPosition = new Vector3(0, 1f, 0);
		WheelSpinButton spin = Button("Spin", panel, typeof(WheelSpinButton)).GetComponent<WheelSpinButton>();
		spin.wheelCtrl = wheel.GetComponent<WheelControl>();
		spin.wheelArrowScript = arrow;
		spin.buttonLabel = Label("Label", spin.gameObject);
		spin.goldCoinPrompt = Obj("GoldPrompt", panel);
		spin.goldCoinAmountLabel = Label("Amount", spin.goldCoinPrompt);
		spin.replayBtn = Obj("Replay", panel);
		spin.menuBtn = Obj("Menu", panel);
		ChallengeBonusPrompt prompt = Obj("ChallangeBonusPrompt", panel, typeof(ChallengeBonusPrompt)).GetComponent<ChallengeBonusPrompt>();
		prompt.tip = Obj("Tip", prompt.gameObject);
		prompt.msgLabel = Label("Message", prompt.tip);
		prompt.icon = Obj("Icon", prompt.tip).transform;
		// The whole wheel panel starts inactive.
		panel.SetActive(false);
		return panel;
	}
}
