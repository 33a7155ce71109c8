// The finger hints and the level objects that need no game data.
using UnityEngine;
using Xunit;

/// <summary>
/// Hint state is kept in PlayerGameStatusSys under GameKey.FingerConduct as six '#'-separated
/// flags, and these tests read that string directly.
/// </summary>
public class FingerConductTests : GameTest
{
	FingerConduct Make()
	{
		FingerConduct f = null;
		Host.Build(delegate { f = Scenes.Finger(null); });
		return f;
	}

	[Fact]
	public void HintsShowOnlyAfterTheNoviceGiftAndClosingOneIsStored()
	{
		FingerConduct finger = Make();
		GameObject hand = finger.transform.FindChild("Finger").gameObject;
		Assert.Equal("0#0#0#0#0#0", PlayerGameStatusSys.GetString(GameKey.FingerConduct.ToString()));

		// Before NoviceSpreeReceived is set, asking for a hint leaves the hand inactive.
		finger.ShowConduct(FingerConduct.FingerConductType.UpgradeMoto);
		Assert.False(hand.activeSelf);

		PlayerGameStatusSys.SetBool(GameKey.NoviceSpreeReceived.ToString(), true);
		finger.ShowConduct(FingerConduct.FingerConductType.UpgradeMoto);
		Assert.True(hand.activeSelf);
		Assert.Equal(new Vector3(295.4f, 126.4f, 0f), hand.transform.localPosition);

		// Closing hint 2 hides the hand and marks only that hint, so hint 3 can still show.
		finger.CloseConduct(2);
		Assert.False(hand.activeSelf);
		Assert.False(finger.CheckConductIsShow(2));
		Assert.True(finger.CheckConductIsShow(3));

		// After NewProcess the third stored field, index 2, is 1, so a closed hint outlives the
		// process.
		NewProcess();
		Assert.Equal("0#0#1#0#0#0", PlayerGameStatusSys.GetString(GameKey.FingerConduct.ToString()));
		finger.ShowConduct(FingerConduct.FingerConductType.SelectLevel);
		finger.Close();
		Assert.False(hand.activeSelf);
	}

	[Fact]
	public void AwardRefreshSavesAnythingButZeroAsOne()
	{
		// Only the text "0" is saved as 0; "x" and "1" both become 1.
		Assert.Equal("0#1#1", FingerConduct.AwardRefresh(new[] { "0", "x", "1" }));
	}
}

public class LevelObjectTests : GameTest
{
	/// <summary>
	/// Each call makes a new Player-tagged object and returns its Collider, the form in which
	/// OnTriggerEnter receives it.
	/// </summary>
	static Collider Player()
	{
		GameObject p = new GameObject("Player", typeof(Collider));
		p.tag = "Player";
		return p.collider;
	}

	[Fact]
	public void ActiveOnEnterShowsItsObjectsWhenThePlayerEnters()
	{
		GameObject hidden = Obj("Hidden");
		ActiveOnEnter trigger = Obj("Trigger", null, typeof(ActiveOnEnter)).GetComponent<ActiveOnEnter>();
		trigger.objects = new[] { hidden };
		// After one frame the listed object must already be hidden.
		Step();
		Assert.False(hidden.activeSelf);
		GameObject other = Obj("Rock", null, typeof(Collider));
		trigger.SendMessage("OnTriggerEnter", other.collider);
		Assert.False(hidden.activeSelf);
		trigger.SendMessage("OnTriggerEnter", Player());
		Assert.True(hidden.activeSelf);
	}

	[Fact]
	public void DropOnEnterAndDropOnHitLetTheirObjectsFall()
	{
		// The board has gravity off, and the rock must stay at 0 despite its default gravity, so
		// only the trigger and the hit may start their fall.
		GameObject board = Obj("Board", null, typeof(Rigidbody));
		board.rigidbody.useGravity = false;
		DropOnEnter trigger = Obj("Trigger", null, typeof(DropOnEnter)).GetComponent<DropOnEnter>();
		trigger.objects = new[] { board };
		GameObject rock = Obj("Rock", null, typeof(Rigidbody), typeof(DropOnHit));
		Step(10);
		Assert.Equal(0f, board.transform.position.y);
		Assert.Equal(0f, rock.transform.position.y);

		trigger.SendMessage("OnTriggerEnter", Player());
		rock.SendMessage("OnCollisionEnter", new Collision(Player(), Vector3.one));
		Step(10);
		Assert.True(board.transform.position.y < -0.1f);
		Assert.True(rock.transform.position.y < -0.1f);
	}

	[Fact]
	public void ExplodeGrowsItsBombOnceThenRemovesIt()
	{
		GameObject bomb = Obj("Bomb");
		Explode explode = Obj("Mine", null, typeof(Explode)).GetComponent<Explode>();
		explode.bombObject = bomb.transform;
		explode.pow = 3f;
		Step();
		Assert.True(Physics.GetIgnoreLayerCollision(8, 9));

		explode.SendMessage("OnTriggerEnter", Player());
		// The first entry scales the bomb to pow on each axis before any frame runs.
		Assert.Equal(new Vector3(3, 3, 3), bomb.transform.localScale);
		explode.SendMessage("OnTriggerEnter", Player());
		Step();
		// A second entry followed by one frame destroys the bomb, and a destroyed Object tests
		// false.
		Assert.False(bomb);
	}

	[Fact]
	public void CraneMovesBackOnceWhenThePlayerEnters()
	{
		CraneMove crane = Obj("Crane", null, typeof(CraneMove)).GetComponent<CraneMove>();
		crane.moveDistance = 5f;
		crane.moveTime = 0.5f;
		crane.SendMessage("OnTriggerEnter", Player());
		Step(30);
		crane.SendMessage("OnTriggerEnter", Player());
		Step(30);
		// Both entries end at z = -5, one moveDistance back rather than -10, which shows the
		// second entry moves nothing.
		Assert.Equal(new Vector3(0, 0, -5), crane.transform.localPosition);
	}

	[Fact]
	public void CollisionsReachTheBikeThroughBodyFallDownAndWheels()
	{
		GameConfig.motorbikeIndex = 1;
		Scenes.RegisterBike(1, 1000, 500);
		GameObject bike = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Motorbikes/moto1"));
		Motorcycle_Controller controller = bike.GetComponent<Motorcycle_Controller>();
		controller.isControllable = true;
		controller.SetSceneManager(Obj("Scene Manager"));
		GameObject ground = Obj("Ground", null, typeof(Collider));
		ground.tag = "Ground";
		GameObject hurtless = Obj("Board", null, typeof(Collider));
		hurtless.tag = "Hurtless";

		GameObject head = bike.transform.FindChild("moto1Body/Head").gameObject;
		// A Hurtless-tagged hit on the head counts no death, even at relative speed 50.
		head.SendMessage("OnCollisionEnter", new Collision(hurtless.collider, new Vector3(0, 50, 0)));
		Assert.Equal(0, GameDataManger.GetDeadTimes());

		GameObject tree = Obj("Tree", null, typeof(Rigidbody), typeof(Collider));
		FallDown fall = Obj("Stump", null, typeof(FallDown)).GetComponent<FallDown>();
		fall.Tree = tree;
		tree.rigidbody.isKinematic = true;
		// Entering the trigger must make the tree non-kinematic.
		fall.SendMessage("OnTriggerEnter", Player());
		Assert.False(tree.rigidbody.isKinematic);
		fall.SendMessage("OnCollisionEnter", new Collision(bike.transform.FindChild("Rider").collider, new Vector3(0, 5, 0)));
		// A rider hit at relative speed 5 is harmless.
		Assert.Equal(0, GameDataManger.GetDeadTimes());
		fall.SendMessage("OnCollisionEnter", new Collision(bike.transform.FindChild("Rider").collider, new Vector3(0, 50, 0)));
		// The rider hit at 50 and a head hit on Ground together count exactly one death.
		head.SendMessage("OnCollisionEnter", new Collision(ground.collider, new Vector3(0, 50, 0)));
		Assert.Equal(1, GameDataManger.GetDeadTimes());
	}

	[Fact]
	public void C3BoardsMoveWhileTheClockRunsAndTriggersTurnThem()
	{
		C3Move board = Obj("Board", null, typeof(C3Move)).GetComponent<C3Move>();
		board.speed = 2f;
		C3SetMove turn = Obj("Turn", null, typeof(Collider), typeof(C3SetMove)).GetComponent<C3SetMove>();
		turn.moveObj = board;
		turn.moveDirection = C3Move.MoveDirection.Backward;
		// With the clock stopped the board stays put, and the turn collider is off after ten 0.1
		// steps and on again after eleven more.
		PlayTime.isCountingTime = false;
		Step(10, 0.1f);
		Assert.Equal(0f, board.transform.position.y);
		Assert.False(turn.collider.enabled);
		Step(11, 0.1f);
		Assert.True(turn.collider.enabled);

		PlayTime.isCountingTime = true;
		// With the clock running, ten 0.1 steps at speed 2 give 2 × 1.0 = 2 on y.
		Step(10, 0.1f);
		Assert.Equal(2f, board.transform.position.y, 3);
		turn.SendMessage("OnTriggerEnter", Player());
		Assert.Equal(C3Move.MoveDirection.Backward, board.direction);
		Assert.InRange(board.speed, 1f, 3f);
	}

	[Fact]
	public void SpriteBlinksAndTvAnimationStepsThroughItsCells()
	{
		SpriteBlink blink = Obj("Light", null, typeof(UISprite), typeof(SpriteBlink)).GetComponent<SpriteBlink>();
		blink.interval = 1f;
		Tv_Anim tv = Obj("Tv", null, typeof(MeshRenderer), typeof(Tv_Anim)).GetComponent<Tv_Anim>();
		// In 0.5 steps: at 0.5 the TV offset is (0, 0.5); at 1.5 the sprite is off and the offset
		// is (0.5, 0.5) at half scale; at 2.5 the sprite is on and the offset is (0, 0).
		Step(1, 0.5f);
		Assert.Equal(new Vector2(0f, 0.5f), tv.renderer.material.GetTextureOffset("_MainTex"));
		Step(2, 0.5f);
		Assert.False(blink.GetComponent<UISprite>().enabled);
		Assert.Equal(new Vector2(0.5f, 0.5f), tv.renderer.material.GetTextureOffset("_MainTex"));
		Assert.Equal(new Vector2(0.5f, 0.5f), tv.renderer.material.GetTextureScale("_MainTex"));
		Step(2, 0.5f);
		Assert.True(blink.GetComponent<UISprite>().enabled);
		Assert.Equal(new Vector2(0f, 0f), tv.renderer.material.GetTextureOffset("_MainTex"));
	}

	[Fact]
	public void MouseLookTurnsTheCameraAndClampsItsPitch()
	{
		MainCameraController look = Obj("Camera", null, typeof(Rigidbody), typeof(MainCameraController)).GetComponent<MainCameraController>();
		// One frame with Mouse X at 1 yaws the camera 15 degrees, and Mouse Y at 10 ends at 300, a
		// pitch of -60 degrees wrapped into 0 to 360.
		Input.axes["Mouse X"] = 1f;
		Input.axes["Mouse Y"] = 10f;
		Step();
		Assert.True(look.rigidbody.freezeRotation);
		Assert.Equal(15f, look.transform.localEulerAngles.y, 2);
		Assert.Equal(300f, look.transform.localEulerAngles.x, 2);
	}
}
