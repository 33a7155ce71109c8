// Choosing and paying for a challenge, the four challenge rules and the prize wheel. The challenge
// levels' objects are the host's part, built here as the levels hold them.
using UnityEngine;
using Xunit;

public class ChallengeTests : GameTest
{
	/// <summary>
	/// Shared by the helpers and the tests: `Play` sets these once the "GamePlay" scene has
	/// stepped, and each test starts from a fresh game state through the `GameTest` constructor.
	/// </summary>
	static GameObject sm;
	static Motorcycle_Controller controller;
	static Collider player;

	/// <summary>
	/// Starts challenge level 1000 + `challenge` (for example 1003 for `challenge` 3). The
	/// countdown is turned on only when `countdown` is above zero, and `content` adds that level's
	/// own rule objects after the `ChallengeMode` component.
	/// </summary>
	static void Play(int challenge, System.Action<GameObject> content, float countdown = 0)
	{
		Scenes.RegisterBike(1, 1000, 500);
		Scenes.RegisterLevel(1000 + challenge, delegate (GameObject level)
		{
			ChallengeMode mode = level.AddComponent<ChallengeMode>();
			mode.isCountdown = countdown > 0;
			mode.countdownTime = countdown;
			content(level);
		});
		Host.RegisterScene("GamePlay", Scenes.GamePlay);
		GameDataManger.UnlockMoto(1);
		GameConfig.motorbikeIndex = 1;
		GameConfig.currentLevel = 1000 + challenge;
		Application.LoadLevel("GamePlay");
		// The three frames let the loaded scene create its scene manager and bike before they are
		// looked up below. `Step` also fails the test on any script error logged during those
		// frames.
		Step(3);
		sm = GameObject.Find("Scene Manager");
		controller = sm.GetComponent<SceneManager>().GetMotoObj().GetComponent<Motorcycle_Controller>();
		player = controller.body.collider;
		// The skill tip test in LevelRunTests shows a trigger ignoring the body until it carries
		// this tag, so the body is tagged before any trigger message is sent with it.
		player.tag = "Player";
	}

	static string SceneLabel() { return GameObject.Find("SceneLabel").GetComponent<UILabel>().text; }
	/// <summary>
	/// Goes through `Transform.FindChild` under "UI Root" because `GameObject.Find` returns only
	/// active objects, and panels such as "Failed" are checked while inactive.
	/// </summary>
	static GameObject Ui(string path) { return GameObject.Find("UI Root").transform.FindChild(path).gameObject; }

	[Fact]
	public void ChoosingAChallengeNeedsABikeAndPaysItsEntryBeforeLoadingIt()
	{
		// "GamePlay" is registered empty, so a successful choice only switches the loaded level
		// name without building a run.
		Host.RegisterScene("GamePlay", delegate { });
		Host.Build(Scenes.MainMenu);
		ChallengeBtnScript button = null;
		Host.Build(delegate
		{
			button = Obj("EnterHigh", Obj("Panel", GameObject.Find("Hompage")), typeof(ChallengeBtnScript)).GetComponent<ChallengeBtnScript>();
			button.challengeLevelId = 2;
			button.difficulty = 2;
		});
		Step();
		button.SendMessage("OnClick");
		Step();
		// Two clicks with no bike owned must still leave a single `PromptUI`, so a repeated click
		// does not stack prompts.
		button.SendMessage("OnClick");
		Step();
		Assert.Single(GameObject.FindObjectsOfType(typeof(PromptUI)));
		Assert.Equal("Unlock a motorbike in the garage first.", button.transform.parent.GetComponentInChildren<PromptUI>().label.text);

		GameDataManger.UnlockMoto(1);
		// 350 gold against the 300 entry fee for difficulty 2 leaves the 50 asserted below.
		// Difficulty 2 also sets a finish bonus of 800, and level 1000 + 2 = 1002.
		GameDataManger.IncreaseCurrencyAmount(350);
		button.SendMessage("OnClick");
		Step();
		Assert.Equal(50, GameDataManger.GetCurrencyAmount());
		Assert.Equal(300, ChallengeMode.costGold);
		Assert.Equal(2, ChallengeMode.challengeModeDifficulty);
		Assert.Equal(800, ChallengeMode.finishBonusAmount);
		Assert.Equal(1002, GameConfig.currentLevel);
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void RollerRoundsDropBoardsLeavingFailsAndTheTargetEndsTheChallengeWithItsBestScore()
	{
		GameObject[] boards = new GameObject[6];
		Play(1, delegate (GameObject level)
		{
			C1Counter counter = Obj("Counter", level, typeof(Collider), typeof(C1Counter)).GetComponent<C1Counter>();
			counter.roller = Obj("Roller", level, typeof(Rigidbody), typeof(Collider), typeof(C1Roller));
			for (int i = 0; i < boards.Length; i++) boards[i] = Obj("Board" + i, level, typeof(MeshRenderer));
			counter.part1 = new[] { boards[0], boards[1] };
			counter.part2 = new[] { boards[2], boards[3] };
			counter.part3 = new[] { boards[4], boards[5] };
			counter.crane2 = new Material();
			Obj("Rule", level, typeof(C1Rule));
		});
		GameObject counterObj = GameObject.Find("Counter");
		// Each trigger entry by the player counts one roller round; after the first the label
		// reads "1 / 10" and no board has been tagged "Hurtless" yet.
		counterObj.SendMessage("OnTriggerEnter", player);
		Step();
		Assert.Equal("1 / 10", SceneLabel());
		Assert.Equal(0, GameObject.FindObjectsOfType(typeof(MeshRenderer)).Count(r => ((Component)r).tag == "Hurtless"));
		counterObj.SendMessage("OnTriggerEnter", player);
		// 60 frames at 0.02 s give 1.2 s after the second round, which is enough for one board to
		// be tagged "Hurtless" and for one board to gain a `Rigidbody`.
		Step(60);
		Assert.Equal(1, GameObject.FindObjectsOfType(typeof(MeshRenderer)).Count(r => ((Component)r).tag == "Hurtless"));
		Assert.Equal(1, GameObject.FindObjectsOfType(typeof(Rigidbody)).Count(r => ((Component)r).name.StartsWith("Board")));
		// Eight more entries bring the count to 10, the target, so the challenge ends with a score
		// of "10.00".
		for (int i = 0; i < 8; i++) counterObj.SendMessage("OnTriggerEnter", player);
		Step();
		Assert.True(ChallengeOver.challengeOverFlag);
		Assert.Equal("10.00", Ui("ChallengeOver/Window/Score").GetComponent<UILabel>().text);
		Assert.Equal("10.00", Ui("ChallengeOver/Window/Highest").GetComponent<UILabel>().text);
		Assert.True(Ui("ChallengeOver/Window/WheelLow").activeSelf);
		Assert.False(Ui("ChallengeOver/Window/WheelHigh").activeSelf);
		// Saving a lower score of 3 returns 10, so the stored best is kept rather than
		// overwritten.
		Assert.Equal(10f, GameDataManger.SaveChallangeScore(1001, 3f));

		Host.Reset();
		// A second run whose roller has no `Rigidbody`; the player leaving the roller's trigger
		// must fail the challenge.
		Play(1, delegate (GameObject level) { Obj("Roller", level, typeof(Collider), typeof(C1Roller)); });
		GameObject.Find("Roller").SendMessage("OnTriggerExit", player);
		Assert.True(Ui("Failed").activeSelf);
	}

	[Fact]
	public void MovingBoardsRoadCoinsAndStoppingRulesFinishOrFailByTheirTargets()
	{
		Play(2, delegate (GameObject level)
		{
			GameObject point = Obj("Point", level);
			// The point sits 40 units along z from the start, so the label reads "40.00m /
			// 50.00m", the distance against a target of 50.
			point.transform.position = new Vector3(0, 0, 40);
			Obj("Distance", level, typeof(C2Distance)).GetComponent<C2Distance>().point = point;
			GameObject slice = Obj("Slice", level);
			Obj("Board", slice, typeof(Rigidbody), typeof(C2SetBoardMove));
			C2MoveTrigger move = Obj("MoveTrigger", slice, typeof(Collider), typeof(C2MoveTrigger)).GetComponent<C2MoveTrigger>();
			move.slice = slice;
			move.trigger = move.collider;
			Obj("Road", level, typeof(Collider), typeof(C2Road));
			Obj("Rule", level, typeof(C2Rule));
		});
		Step();
		Assert.Equal("40.00m / 50.00m", SceneLabel());
		GameObject.Find("MoveTrigger").SendMessage("OnTriggerEnter", player);
		// Entering the move trigger shifts its parent slice to z ≈ -168.46 and disables the
		// trigger's collider, so the shift happens only once.
		Assert.Equal(-168.46f, GameObject.Find("Slice").transform.position.z, 2);
		Assert.False(GameObject.Find("MoveTrigger").collider.enabled);
		TweenPosition tween = GameObject.Find("Board").GetComponent<TweenPosition>();
		// The coin prefab is registered before the board moves, which are run here ten times.
		Host.RegisterPrefab("QuestItems/CM_Goldcoin", Obj("CM_Goldcoin"));
		for (int i = 0; i < 10; i++)
		{
			tween.GetComponent<C2SetBoardMove>().SetBoardsMove();
			// Each generated tween moves the board along one axis only: either its y or its z
			// stays the same from start to end.
			Assert.True(tween.from.y == tween.to.y || tween.from.z == tween.to.z);
		}
		GameObject.Find("Road").SendMessage("OnTriggerEnter", player);
		Assert.True(Ui("Failed").activeSelf);
		// Touching the road fails the challenge and also stops the distance measurement.
		Assert.False(C2Distance.measureFlag);

		Host.Reset();
		Play(3, delegate (GameObject level) { Obj("Rule", level, typeof(C3Rule)); });
		// The coin is built with "GameObject" and "Glow" children before the player touches it.
		GameObject coin = Obj("Coin", null, typeof(CM_GoldCoin));
		Obj("GameObject", coin, typeof(MeshRenderer));
		Obj("Glow", coin);
		coin.SendMessage("OnTriggerEnter", player);
		Step();
		Assert.Equal("1 / 10", SceneLabel());
		// Setting the pickup count straight to the target of 10 ends the challenge on the next
		// frame.
		C3Rule.getItemCnt = 10;
		Step();
		Assert.True(ChallengeOver.challengeOverFlag);

		// A gap of 20 lies beyond the threshold and finishes; a gap of 5 falls short and fails.
		// The assertions split at 12, so exactly 12 would fail.
		foreach (float gap in new[] { 20f, 5f })
		{
			Host.Reset();
			Play(4, delegate (GameObject level)
			{
				GameObject point = Obj("Edge", level);
				point.transform.position = new Vector3(0, 0, gap);
				C4Distance d = Obj("Stop", level, typeof(Collider), typeof(C4Distance)).GetComponent<C4Distance>();
				d.point = point;
				Obj("Rule", level, typeof(C4Rule));
			});
			GameObject.Find("Stop").SendMessage("OnTriggerEnter", player);
			Step();
			// The label shows the gap to two decimals plus "m", for example "20.00m".
			Assert.Equal(gap.ToString("f2") + "m", SceneLabel());
			Assert.Equal(gap > 12, ChallengeOver.challengeOverFlag);
			Assert.Equal(gap <= 12, Ui("Failed").activeSelf);
		}
	}

	[Fact]
	public void TheCountdownFailsAChallengeAtZero()
	{
		Play(3, delegate (GameObject level) { }, 1f);
		// `Play` already stepped 3 frames, so after 40 more about 0.86 s of the 1 s countdown have
		// passed and nothing has failed yet.
		Step(40);
		Assert.False(Ui("Failed").activeSelf);
		// 15 more frames bring the total to about 1.16 s; the run fails and the clock shows zero
		// rather than a negative time.
		Step(15);
		Assert.True(Ui("Failed").activeSelf);
		Assert.Equal("00:00:00.000", Ui("Time").GetComponent<UILabel>().text);
	}

	[Fact]
	public void TheWheelGivesItem2FreeThenDrawsAPaidSpinAndNoMore()
	{
		// A cost of 100 and difficulty 1 select the low wheel, and the spin button's price label
		// shows that same 100.
		ChallengeMode.costGold = 100;
		ChallengeMode.challengeModeDifficulty = 1;
		Play(3, delegate (GameObject level) { Obj("Rule", level, typeof(C3Rule)); });
		C3Rule.getItemCnt = 10;
		Step(2);
		GameObject wheel = Ui("ChallengeOver/Window/WheelLow");
		WheelSpinButton spin = wheel.transform.FindChild("Spin").GetComponent<WheelSpinButton>();
		Assert.Equal("Free spin", spin.buttonLabel.text);
		Assert.Equal("100", spin.goldCoinAmountLabel.text);

		spin.SendMessage("OnClick");
		// The button's collider stays disabled while the wheel turns and is enabled again when it
		// stops, within the 5 s limit.
		Assert.False(spin.collider.enabled);
		Assert.True(Host.StepUntil(() => spin.collider.enabled, 5f));
		Step(60);
		// `Random.seed` is set to 1 in the `GameTest` constructor, so the free spin always lands
		// on "Item2", which is worth one fixed save.
		Assert.Equal("Item2", WheelArrowScript.chosenGo.name);
		Assert.Equal(1, GameDataManger.GetFixedSaveCnt());
		ChallengeBonusPrompt prompt = wheel.transform.FindChild("ChallangeBonusPrompt").GetComponent<ChallengeBonusPrompt>();
		Assert.True(prompt.tip.activeSelf);
		Assert.Equal("You won:", prompt.msgLabel.text);
		Assert.Equal("Item2(Clone)", prompt.icon.GetChild(0).name);
		Assert.Equal("Spin again", spin.buttonLabel.text);

		GameDataManger.IncreaseCurrencyAmount(150);
		spin.SendMessage("OnClick");
		// The paid spin costs 100 of the 150 given, leaving 50, and the button then reports that
		// no spins remain.
		Assert.Equal(50, GameDataManger.GetCurrencyAmount());
		Assert.Equal("No spins left", spin.buttonLabel.text);
		// Waits until "Stop" has been logged twice, once for each spin.
		Assert.True(Host.StepUntil(() => Host.logs.Count(l => l == "Stop") == 2, 8f));
		Step(60);
		Assert.Equal(1, prompt.icon.childCount);
		WheelItem won = WheelArrowScript.chosenGo.GetComponent<WheelItem>();
		// Indexed by `wheelItemType`: 0 is gold above the 50 left after paying, 1 is saves above
		// the one won before, and 2 is blueprints for bike 5. Whatever was won must match its
		// quantity.
		int[] have = { GameDataManger.GetCurrencyAmount() - 50, GameDataManger.GetFixedSaveCnt() - 1, PlayerGameStatusSys.GetInt(GameKey.MotoBlueprint.ToString() + 5) };
		Assert.Equal(won.quantity, have[(int)won.wheelItemType]);
		Assert.False(spin.collider.enabled);

		WheelControl empty = Obj("EmptyWheel", null, typeof(Rigidbody), typeof(WheelControl)).GetComponent<WheelControl>();
		Step();
		// The `Task` with a 2 s wait checks that a wheel with no items returns null instead of
		// looping forever.
		Assert.True(System.Threading.Tasks.Task.Run(() => Assert.Null(empty.GenerateGambleResult())).Wait(2000));
	}
}
