// The level run, in-level save and load and the skill tip, in the "GamePlay" scene as the host
// builds it.
using UnityEngine;
using Xunit;

public class LevelRunTests : GameTest
{
	static GameObject sm, bike;
	static Motorcycle_Controller controller;

	/// <summary>
	/// `content` may be null for a level with nothing added. "GameMainScene" is registered empty so
	/// that going back to the menu has a scene to load.
	/// </summary>
	static void Play(int level, System.Action<GameObject> content = null)
	{
		Scenes.RegisterBike(1, 1000, 500);
		Scenes.RegisterLevel(level, content);
		Host.RegisterScene("GamePlay", Scenes.GamePlay);
		Host.RegisterScene("GameMainScene", delegate { });
		GameDataManger.UnlockMoto(1);
		GameConfig.motorbikeIndex = 1;
		GameConfig.currentLevel = level;
		Application.LoadLevel("GamePlay");
		Step(3);
		sm = GameObject.Find("Scene Manager");
		bike = sm.GetComponent<SceneManager>().GetMotoObj();
		controller = bike.GetComponent<Motorcycle_Controller>();
	}

	static GameObject Ui(string path) { return GameObject.Find("UI Root").transform.FindChild(path).gameObject; }
	static GameObject Part(string path) { return bike.transform.FindChild(path).gameObject; }

	[Fact]
	public void TheRunStartsWithTheBikeTheCameraAndTheClockAndTheControlsDriveIt()
	{
		// Raising bike 1's level changes the wheel speed reached below, about -60.6 after 10
		// frames of throttle.
		GameDataManger.IncMotoLv(1, 2);
		Play(3);
		Assert.Equal(LevelMode.NormalMode, SceneManager.levelMode);
		Assert.Equal(1, SceneManager.playTimeCounter);
		Assert.Equal(new Vector3(0, 1, 0), bike.transform.position);
		Assert.Same(controller.body.transform, GameObject.Find("Main Camera").GetComponent<SmoothFollow>().target);
		Assert.True(controller.isControllable);
		Assert.True(PlayTime.isCountingTime);

		sm.SendMessage("AccBtnOnPress");
		Step(10);
		Assert.Equal(-60.6f, controller.rearWheel.rigidbody.angularVelocity.x, 1);
		Assert.True(Part("moto1Body/SmokeSystemL").GetComponent<ParticleSystem>().enableEmission);
		Assert.True(bike.audio.isPlaying);
		Assert.Contains(Host.logs, l => l.StartsWith("PlayOneShot"));
		sm.SendMessage("AccBtnOnRelease");
		// Braking stops the exhaust smoke and freezes the front wheel's rotation.
		sm.SendMessage("BreakBtnOnPress");
		Step();
		Assert.False(Part("moto1Body/SmokeSystemL").GetComponent<ParticleSystem>().enableEmission);
		Assert.True(controller.frontWheel.rigidbody.freezeRotation);
		sm.SendMessage("BreakBtnOnRelease");

		sm.SendMessage("JumpBtnOnPress");
		Step();
		Assert.True(controller.rider.animation.IsPlaying("JumpEnter"));
		sm.SendMessage("LeftBtnOnPress");
		Step();
		sm.SendMessage("LeftBtnOnRelease");
		// Leaning left while in the air plays the back flip and spins the body with a positive x
		// angular velocity.
		Assert.True(controller.rider.animation.IsPlaying("BackLeap"));
		Assert.True(controller.body.angularVelocity.x > 0);
		sm.SendMessage("JumpBtnOnPress");
		Step();
		// A second jump press while airborne does not restart the jump; only the rear wheel
		// touching the ground makes jumping possible again.
		Assert.True(controller.rider.animation.IsPlaying("BackLeap"));
		controller.rearWheel.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Ground").collider, Vector3.zero));
		sm.SendMessage("JumpBtnOnPress");
		Step();
		Assert.True(controller.rider.animation.IsPlaying("JumpEnter"));

		GUIController.ctrlType = GUIController.controllerType.Tilt;
		// In tilt mode the lean buttons are hidden, and a forward tilt of 0.5 plays the forward
		// flip.
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Step(2);
		Assert.False(Ui("LeftBtn").activeSelf);
		Assert.True(controller.rider.animation.IsPlaying("ForwardLeap"));
	}

	[Fact]
	public void TheClockCountsPausesOnEscapeAndWhenTheAppIsPaused()
	{
		Play(3);
		// Together with the 3 frames from `Play`, the clock label reads exactly one second here.
		Step(49);
		Assert.Equal("00:00:01.000", Ui("Time").GetComponent<UILabel>().text);
		Host.PressKey(KeyCode.Escape);
		Step();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Ui("Pause").activeSelf);
		Host.PressKey(KeyCode.Escape);
		Step();
		Assert.Equal(1f, Time.timeScale);
		// Pausing the app opens the pause panel and stops the clock, as the Escape key does.
		sm.SendMessage("OnApplicationPause", true);
		Assert.True(Ui("Pause").activeSelf);
		Assert.False(PlayTime.isCountingTime);
	}

	[Fact]
	public void AHardCrashFailsTheRunOnceAndLeavingAddsThePlayTime()
	{
		Play(3);
		Step(100);
		GameObject head = Part("moto1Body/Head");
		// A head hit at 5 units of relative speed is survived; the 50-unit hits fail the run, and
		// the second one adds no further death.
		head.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Ground").collider, new Vector3(0, 5, 0)));
		Assert.False(Ui("Failed").activeSelf);
		head.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Ground").collider, new Vector3(0, 50, 0)));
		head.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Ground").collider, new Vector3(0, 50, 0)));
		Assert.Equal(1, GameDataManger.GetDeadTimes());
		Assert.True(Ui("Failed").activeSelf);
		Assert.True(Failed.failedFlag);
		Assert.False(controller.isControllable);
		// The tip label no longer contains the raw key "FailedTip".
		Assert.DoesNotContain("FailedTip", Ui("Failed/Tip").GetComponent<UILabel>().text);
		Assert.True(GameObject.Find("Main Camera").GetComponent<Blur>().enabled);

		int before = GameDataManger.GetGamePlayTime();
		sm.SendMessage("BackToMenu");
		Step();
		Assert.Equal(3, SceneManager.exitLevel);
		Assert.Equal("GameMainScene", Application.loadedLevelName);
		// More than 100 frames, over 2 s, were played, so leaving adds at least one second to the
		// total play time.
		Assert.True(GameDataManger.GetGamePlayTime() >= before + 1);
	}

	[Fact]
	public void AFastFinishScoresThreeStarsOpensTheNextLevelAndRaisesTheRanking()
	{
		// Finishing after about 2 s gives level 3 the value 4, which means three stars, opens
		// level 4 with 1, and sets the score and a ranking below 25000.
		Play(3);
		Step(100);
		sm.SendMessage("Finish");
		Assert.Equal(LevelMode.CompleteCurrentLevel, SceneManager.levelMode);
		Assert.Equal(4, GameDataManger.GetLevelStarNum(3));
		Assert.Equal(1, GameDataManger.GetLevelStarNum(4));
		Assert.Equal("common_star_1", Ui("Finish/Star3").GetComponent<UISprite>().spriteName);
		Assert.Equal(GameConfig.defaultStarForScore[0], GameDataManger.GetPlayerScore());
		Assert.True(GameDataManger.GetPlayRanking() < 25000);
		Assert.False(controller.isControllable);
		Step();
		Assert.Equal(Vector3.zero, Ui("Finish/SkipLevel").transform.localScale);

		// A fail message after the finish is ignored.
		sm.SendMessage("Failed");
		Assert.False(Ui("Failed").activeSelf);
	}

	[Fact]
	public void ASlowFinishLeavesTheRankAndTheNextLevelForTheSkipButtonToBuyWithGoldFromBilling()
	{
		GameDataManger.IncreaseCurrencyAmount(100);
		GameDataManger.SetPlayRanking(1300);
		GameDataManger.SetNetWorkDateTime(System.DateTime.Now.ToString());
		// Level 4 is registered so that the skip button can load it.
		Scenes.RegisterLevel(4);
		Play(3);
		// A 70 s run gives no stars (value 1) and leaves the ranking at 1300, so the skip button
		// is shown.
		PlayTime.ts = System.TimeSpan.FromSeconds(70);
		sm.SendMessage("Finish");
		Step();
		Assert.Equal(1, GameDataManger.GetLevelStarNum(3));
		Assert.Equal(1300, GameDataManger.GetPlayRanking());
		Assert.Equal(Vector3.one, Ui("Finish/SkipLevel").transform.localScale);

		Ui("Finish/SkipLevel").SendMessage("OnClick");
		// 100 gold is short of the skip price, so the 5000-gold pack is requested; the unpaid
		// request clears `processing` and leaves level 4 locked.
		Assert.Equal(new object[] { "callPurchase", "com.xmoto.gold5000" }, AndroidJavaObject.calls.Last());
		Step();
		Assert.False(PurchaseGold.processing);
		Assert.Equal(0, GameDataManger.GetLevelStarNum(4));

		SpawnQuestItem.SetSpawnCollected(5);
		AndroidJavaObject.PayNextPurchase();
		Ui("Finish/SkipLevel").SendMessage("OnClick");
		Step();
		// The paid pack gives 100 + 5000 - 200 = 4900 after the 200 skip price, opens level 4 and
		// makes it the current level.
		Assert.Equal(100 + 5000 - 200, GameDataManger.GetCurrencyAmount());
		Assert.Equal(1, GameDataManger.GetLevelStarNum(4));
		Assert.Equal(4, GameConfig.currentLevel);
		OrderRecorded();
		SpawnQuestItem.SetSpawnCollected(5);
		Step();
		Assert.Equal(LevelMode.NormalMode, SceneManager.levelMode);
	}

	[Fact]
	public void SavingUsesASaveAndLoadingPutsTheBikeAndTimeBack()
	{
		GameDataManger.IncFixedSaveCnt(1);
		Play(3);
		UILabel counter = Ui("SaveBtn/Counter").GetComponent<UILabel>();
		Assert.Equal("1", counter.text);
		Assert.False(Ui("LoadBtn").collider.enabled);

		controller.body.position = new Vector3(0, 2, 7);
		PlayTime.ts = System.TimeSpan.FromSeconds(12);
		// The one save is used: the counter drops to "0" and turns red, and a second save with
		// none left is not counted.
		sm.SendMessage("Save");
		Step();
		Assert.Equal("0", counter.text);
		Assert.Equal(Color.red, counter.color);
		Assert.Equal(1, GameDataManger.GetGameSaveTimes());
		sm.SendMessage("Save");
		Assert.Equal(1, GameDataManger.GetGameSaveTimes());

		// Reloading the scene creates a new scene manager and bike, so both are looked up again
		// before the load.
		Application.LoadLevel("GamePlay");
		Step(3);
		sm = GameObject.Find("Scene Manager");
		controller = sm.GetComponent<SceneManager>().GetMotoObj().GetComponent<Motorcycle_Controller>();
		Assert.True(Ui("LoadBtn").collider.enabled);
		sm.SendMessage("Load");
		Assert.Equal(7f, controller.body.position.z, 3);
		Assert.Equal(2f, controller.body.position.y, 3);
		Assert.Equal(12.0, PlayTime.ts.TotalSeconds, 2);

		// Save mode shows an endless counter, "∞", once `refreshFlag` asks the counter to redraw.
		GameDataManger.SetSaveMode(true);
		SaveBtnToggle.refreshFlag = true;
		Step();
		Assert.Equal("∞", Ui("SaveBtn/Counter").GetComponent<UILabel>().text);
	}

	[Fact]
	public void ASkillTipPausesTheRunUntilTapped()
	{
		GameObject tipPrefab = null;
		Play(3, delegate (GameObject level)
		{
			tipPrefab = Obj("SkillTip", null, typeof(SkillTip));
			Host.RegisterPrefab("Tips/SkillTip", tipPrefab);
			Obj("TipTrigger", level, typeof(Collider), typeof(DisplaySkillTipTrigger)).GetComponent<DisplaySkillTipTrigger>().skillTipObj = tipPrefab;
		});
		GameObject trigger = GameObject.Find("TipTrigger");
		// The untagged body produces no tip; the same collider is sent again once it is tagged
		// "Player".
		trigger.SendMessage("OnTriggerEnter", Part("moto1Body").collider);
		Assert.Null(GameObject.Find("SkillTip(Clone)"));
		Part("moto1Body").tag = "Player";
		trigger.SendMessage("OnTriggerEnter", Part("moto1Body").collider);
		Step();
		GameObject tip = GameObject.Find("SkillTip(Clone)");
		Assert.Same(GameObject.Find("Anchor").transform, tip.transform.parent);
		// The tip is placed under "Anchor" at y = 400, the trigger switches itself off, and time
		// stops until the tip is clicked, which restores the time scale and removes the tip.
		Assert.Equal(new Vector3(0, 400, 0), tip.transform.localPosition);
		Assert.False(trigger.collider.enabled);
		Assert.Equal(0f, Time.timeScale);
		tip.SendMessage("OnClick");
		Step();
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("SkillTip(Clone)"));
	}
}
