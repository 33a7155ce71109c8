/*
 * Starts the game: it keeps its object alive across scene loads, starts analytics, settles the UI
 * language, keeps the screen awake, saves the original gravity and then loads GameMainScene.
 */
using UnityEngine;

public class Init : MonoBehaviour {

	// Use this for initialization
	void Start () {
  	Debug.Log(Application.persistentDataPath+ "/PlayerGameStatus.txt");
		DontDestroyOnLoad(this.transform.gameObject);
		TalkingDataControl.TDStart ();
		string language = GameDataManger.GetLanguageStatus();
		// A stored "Default" is resolved from the system language (Chinese, otherwise English) and
		// written back, so later launches reuse it.
		if(language == "Default")
		{
			if(Application.systemLanguage.ToString() == "Chinese")
			{
				language = "Chinese";
			}
			else
			{
				language = "English";
			}
		}
		Localization.language = language;
		GameDataManger.SetLanguageStatus(language);


        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		ChangeGravity.originalGravitySetting = Physics.gravity;
		Application.LoadLevel("GameMainScene");
	}

	void callback(bool isOk){
		GameConfig.isNetWork = isOk;
		if(isOk){
			Debug.Log("网络连接正常");
		}else{
			Debug.Log("您的网络未链接，请稍候再试。");
		}
	}
}
