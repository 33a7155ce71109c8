// The host's part of the game: what the engine's scenes and prefabs hold. Each builder creates a
// scene's objects with the names, components and fields that the game's scripts look up.
using UnityEngine;

public static class Scenes
{
	/// <summary>A new object under a parent (or at the root), with the given components.</summary>
	public static GameObject Obj(string name, GameObject parent, params System.Type[] components)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		foreach (System.Type t in components) g.AddComponent(t);
		return g;
	}

	public static UILabel Label(string name, GameObject parent)
	{
		return Obj(name, parent, typeof(UILabel)).GetComponent<UILabel>();
	}

	/// <summary>The first scene: the "Init" object, with the game's sound effects.</summary>
	public static GameObject Init()
	{
		GameObject init = Obj("Init", null, typeof(Init), typeof(AudioClips));
		AudioClip[] clips = new AudioClip[4];
		string[] names = { "coin", "button", "unlock", "questItem" };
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
		Obj("Finger", finger).SetActive(false);
		return finger.GetComponent<FingerConduct>();
	}

	/// <summary>The daily bonus calendar: seven days of gold or saves.</summary>
	public static DailyBonus DailyBonus(GameObject root)
	{
		GameObject ui = Obj("DailyBonusUI", root, typeof(DailyBonusUI));
		ui.transform.localScale = Vector3.zero;
		DailyBonus bonus = Obj("Calendar", ui, typeof(DailyBonus)).GetComponent<DailyBonus>();
		bonus.UIObj = ui;
		bonus.retrieveBtn = Obj("RetrieveButton", bonus.gameObject);
		bonus.dayItems = new GameObject[7];
		int[] amounts = { 100, 200, 1, 300, 2, 500, 3 };
		for (int i = 0; i < 7; i++)
		{
			GameObject day = Obj("Day" + (i + 1), bonus.gameObject, typeof(UISprite), typeof(DailyBonusItem));
			Obj("Mark", day, typeof(UISprite));
			Label("Label", day);
			DailyBonusItem item = day.GetComponent<DailyBonusItem>();
			item.itemType = i % 2 == 0 && i > 0 ? DailyBonusItem.DailyBonusItems.FixedSave : DailyBonusItem.DailyBonusItems.GoldCoins;
			item.itemAmount = amounts[i];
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
		Finger(root);
		Tip(root);
		CurrencyLabelUI currency = Obj("Currency", root, typeof(CurrencyLabelUI)).GetComponent<CurrencyLabelUI>();
		currency.currencyLabel = Label("Amount", currency.gameObject);
		DailyBonus bonus = DailyBonus(root);

		HolidayGift gift = Obj("HolidayGift", root, typeof(HolidayGift)).GetComponent<HolidayGift>();
		gift.gold = 2000;
		gift.MXLable = Label("MX", gift.gameObject);
		gift.gameObject.SetActive(false);

		SplashUI splash = Obj("Splash", root, typeof(SplashUI)).GetComponent<SplashUI>();
		Obj("PromptLabel", splash.gameObject, typeof(UILabel), typeof(TweenColor));
		Obj("RemoveAds", splash.gameObject, typeof(UIButton));
		splash.dailyBonusUI = bonus.gameObject;
		splash.holidayGiftUI = gift.gameObject;
		splash.processingUI = Obj("Processing", root);
		splash.processingUI.SetActive(false);
	}

	/// <summary>
	/// The bike prefab "Motorbikes/motoN" and its tuning prefab "Motorbikes/motoNConfig": a body
	/// with its smoke and a head collider, forks, two wheels and the rider.
	/// </summary>
	public static void RegisterBike(int id, int price, params int[] upgradePrices)
	{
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
		controller.body = body.rigidbody;
		controller.frontFork = Obj("FrontFork", bike, typeof(Rigidbody)).transform;
		controller.rearFork = Obj("RearFork", bike, typeof(Rigidbody)).transform;
		controller.frontWheel = Obj("FrontWheel", bike, typeof(Rigidbody), typeof(Collider), typeof(WheelCollision)).transform;
		controller.rearWheel = Obj("RearWheel", bike, typeof(Rigidbody), typeof(Collider), typeof(WheelCollision)).transform;
		controller.frontWheel.localPosition = new Vector3(0, -0.5f, 1f);
		controller.rearWheel.localPosition = new Vector3(0, -0.5f, -1f);
		controller.rider = Obj("Rider", bike, typeof(Collider), typeof(Animation));
		controller.accSound = new AudioClip();
		Host.RegisterPrefab("Motorbikes/moto" + id, bike);

		GameObject config = Obj("moto" + id + "Config", null, typeof(MotoConfig));
		config.GetComponent<MotoConfig>().price = price;
		config.GetComponent<MotoConfig>().upgradePriceInc = upgradePrices;
		Host.RegisterPrefab("Motorbikes/moto" + id + "Config", config);
	}
}
