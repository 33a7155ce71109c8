using UnityEngine;
using System;
using System.Collections;
using System.Globalization;
using System.Linq;

/// <summary>
/// Sets a level run going in the "GamePlay" scene: loads the level and the chosen bike, wires the
/// controls, the camera and the clock, and owns the in-level save and load and the ways out of the
/// level. Sits on "Scene Manager" beside GUIController and PlayTime.
/// </summary>
public class SceneManager : MonoBehaviour
{
	public static LevelMode levelMode = LevelMode.NormalMode;
	/// <summary>
	/// Runs started since the game started; the rate prompt compares it with its threshold.
	/// </summary>
	public static int playTimeCounter = 0;
	/// <summary>
	/// The level last left for the menu; going back into it keeps its quest pickups.
	/// </summary>
	public static int exitLevel = -1;

	private const string SavedLevelKey = "SceneManager_SavedLevelIndex";
	private const string SavedStateKey = "SceneManager_SavedState";

	public UILabel sceneLabel;
	private GameObject motoObj;
	private float runTime;

	void Awake()
	{
		Failed.failedFlag = false;
		Finished.finishFlag = false;
		levelMode = GameConfig.currentLevel >= 1000 ? LevelMode.ChallengeMode : LevelMode.NormalMode;
		GUIController.ctrlType = GameDataManger.GetControlStatus() ? GUIController.controllerType.Touch : GUIController.controllerType.Tilt;

		GameObject level = Instantiate(Resources.Load("Levels/Level" + GameConfig.currentLevel)) as GameObject;
		motoObj = Instantiate(Resources.Load("Motorbikes/moto" + GameConfig.motorbikeIndex)) as GameObject;
		Transform startPoint = level.transform.FindChild("StartPoint");
		if (startPoint != null)
		{
			motoObj.transform.position = startPoint.position;
		}

		GetComponent<GUIController>().SetControlledObj(motoObj);
		GameObject mainCam = GameObject.Find("Main Camera");
		Motorcycle_Controller controller = motoObj.GetComponent<Motorcycle_Controller>();
		controller.SetCamera(mainCam);
		controller.SetSceneManager(gameObject);
		mainCam.GetComponent<SmoothFollow>().target = controller.body.transform;

		ChallengeMode challenge = level.GetComponentInChildren<ChallengeMode>();
		if (challenge != null && challenge.isCountdown)
		{
			GetComponent<PlayTime>().SetCountdown(challenge.countdownTime);
		}
		PlayTime.ts = TimeSpan.Zero;
		playTimeCounter++;
	}

	/// <summary>
	/// Waits one frame, so that PlayTime and GUIController have started, then starts the clock and
	/// hands the bike to the player.
	/// </summary>
	IEnumerator Start()
	{
		yield return null;
		GetComponent<PlayTime>().SetCountTime(true);
		motoObj.GetComponent<Motorcycle_Controller>().isControllable = true;
	}

	void Update()
	{
		if (PlayTime.isCountingTime)
		{
			runTime += Time.deltaTime;
		}
	}

	void OnDestroy()
	{
		GameDataManger.AddGamePlayTime((int)runTime);
	}

	public GameObject GetMotoObj()
	{
		return motoObj;
	}

	/// <summary>
	/// Keeps the bike's place and the time for this level; it takes one save unless saves are
	/// unlimited, and none are left means no save.
	/// </summary>
	void Save()
	{
		if (levelMode != LevelMode.NormalMode)
		{
			return;
		}
		if (!GameDataManger.IsSaveUnlimited())
		{
			if (GameDataManger.GetFixedSaveCnt() <= 0)
			{
				return;
			}
			GameDataManger.IncFixedSaveCnt(-1);
		}
		Transform body = motoObj.GetComponent<Motorcycle_Controller>().body.transform;
		Vector3 p = body.position;
		Vector3 r = body.eulerAngles;
		PlayerGameStatusSys.SetInt(SavedLevelKey, GameConfig.currentLevel);
		PlayerGameStatusSys.SetString(SavedStateKey, string.Join("|", new float[] { p.x, p.y, p.z, r.x, r.y, r.z, (float)PlayTime.ts.TotalMilliseconds }
			.Select(v => v.ToString("R", CultureInfo.InvariantCulture))));
		GameDataManger.AddGameSaveTimes();
		SaveBtnToggle.refreshFlag = true;
		FlurryInterface.logEvent(FlurryInterface.FlurryEvent.GameSave.ToString());
	}

	/// <summary>
	/// Puts the bike and the time back where this level was saved.
	/// </summary>
	void Load()
	{
		if (PlayerGameStatusSys.GetInt(SavedLevelKey, -1) != GameConfig.currentLevel)
		{
			return;
		}
		float[] v = Array.ConvertAll(PlayerGameStatusSys.GetString(SavedStateKey).Split('|'), s => float.Parse(s, CultureInfo.InvariantCulture));
		Rigidbody body = motoObj.GetComponent<Motorcycle_Controller>().body;
		motoObj.transform.position += new Vector3(v[0], v[1], v[2]) - body.position;
		body.rotation = Quaternion.Euler(v[3], v[4], v[5]);
		body.velocity = Vector3.zero;
		body.angularVelocity = Vector3.zero;
		GetComponent<PlayTime>().SetPlayedTime(TimeSpan.FromMilliseconds(v[6]));
		FlurryInterface.logEvent(FlurryInterface.FlurryEvent.GameLoad.ToString());
	}

	public void LoadNextLevel()
	{
		GameConfig.currentLevel++;
		GameConfig.currentScene = (GameConfig.currentLevel - 1) / 8 + 1;
		SpawnQuestItem.ResetSpawnCollected();
		Application.LoadLevel("GamePlay");
	}

	void Replay()
	{
		Application.LoadLevel("GamePlay");
	}

	void BackToMenu()
	{
		exitLevel = GameConfig.currentLevel;
		Time.timeScale = 1f;
		Application.LoadLevel("GameMainScene");
	}
}
