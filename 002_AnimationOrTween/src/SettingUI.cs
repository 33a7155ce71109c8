/*
 * Settings panel for control mode, language and sound. Awake reads the stored settings, resolves
 * the Default language from the device language, applies the language and volume, finds the five
 * buttons by child path and sets each sprite to match. ButtonStatus switches on the clicked
 * object's name, updates the sprites and stores the new choice.
 */
using UnityEngine;
	
public class SettingUI : MonoBehaviour
{
	
	private UIButton keyControl;
	private UIButton gravityControl;
	private UIButton languageChinese;
	private UIButton languageEnglish;
	private UIButton sound;
	
	bool isSound = true;
	bool isControl = true;
	
	string language = "Default";
	bool isChinese = true;
	
	void Awake()
	{
		isControl = GameDataManger.GetControlStatus ();
		
		language = GameDataManger.GetLanguageStatus ();
		
		// Default becomes Chinese only when the system language is Chinese, and English otherwise;
		// the resolved value is not stored back here.
		if (language == "Default") {
			if (Application.systemLanguage.ToString () == "Chinese") {
				language = "Chinese";
			} else {
				language = "English";
			}
		}
		
		Localization.language = language;
		
		isChinese = language.Equals ("Chinese") ? true : false;
		
		isSound = GameDataManger.GetSoundStatus ();
		AudioListener.volume = isSound ? 1 : 0;
		
		// Each lookup throws if the Control, Language or Sound child path is missing.
		keyControl = gameObject.transform.FindChild ("Control").FindChild ("KeyControl").GetComponent<UIButton> ();
		gravityControl = gameObject.transform.FindChild ("Control").FindChild ("GravityControl").GetComponent<UIButton> ();
		
		languageChinese = gameObject.transform.FindChild ("Language").FindChild ("Chinese").GetComponent<UIButton> ();
		languageEnglish = gameObject.transform.FindChild ("Language").FindChild ("English").GetComponent<UIButton> ();
		
		sound = gameObject.transform.FindChild ("Sound").FindChild ("SoundButton").GetComponent<UIButton> ();
		
		
		
		// The key and gravity sprites are set as a pair, so exactly one shows the on state; the
		// language pair works the same way.
		GUIConfig.SetButtonSprite (keyControl, isControl ? "setting_manipulation_screen_on" : "setting_manipulation_screen");
		GUIConfig.SetButtonSprite (gravityControl, isControl ? "setting_manipulation_gravity" : "setting_manipulation_gravity_on");
		
		GUIConfig.SetButtonSprite (languageChinese, isChinese ? "setting_language_chinese_on" : "setting_language_chinese");
		GUIConfig.SetButtonSprite (languageEnglish, isChinese ? "setting_language_english" : "setting_language_english_on");
		
		GUIConfig.SetButtonSprite (sound, isSound ? "setting_btn_music_on" : "setting_btn_music_off");
		
		
		
	}

	// Use this for initialization
	void Start ()
	{	

	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
	
	void ButtonStatus (GameObject button)
	{
		string name = button.name;
		
		
		// Cases must match the button object names exactly; any other name changes nothing.
		switch (name) {		
		case "KeyControl":
			GUIConfig.SetButtonSprite (keyControl, "setting_manipulation_screen_on");
			GUIConfig.SetButtonSprite (gravityControl, "setting_manipulation_gravity");		
			isControl = true; 
			GameDataManger.SetControlStatus (isControl);			
			break;
		case "GravityControl":
			GUIConfig.SetButtonSprite (keyControl, "setting_manipulation_screen");
			GUIConfig.SetButtonSprite (gravityControl, "setting_manipulation_gravity_on");			
			isControl = false; 
			GameDataManger.SetControlStatus (isControl);			
			break;
		case "Chinese":
			GUIConfig.SetButtonSprite (languageChinese, "setting_language_chinese_on");
			GUIConfig.SetButtonSprite (languageEnglish, "setting_language_english");			
			isChinese = true;
			
			GameDataManger.SetLanguageStatus ("Chinese");
			Localization.language = "Chinese";
			// Called only after the language is both stored and applied to Localization.
			GameDataManger.OnChangeLanguage ();
			
			break;
		case "English":
			GUIConfig.SetButtonSprite (languageEnglish, "setting_language_english_on");
			GUIConfig.SetButtonSprite (languageChinese, "setting_language_chinese");			
			isChinese = false;
			
			GameDataManger.SetLanguageStatus ("English");
			Localization.language = "English";
			GameDataManger.OnChangeLanguage ();
			break;
		case "SoundButton":
			// Sound flips on each click, while the other cases set a fixed choice; volume is only
			// ever 1 or 0.
			isSound = !isSound;
			GUIConfig.SetButtonSprite (sound, isSound ? "setting_btn_music_on" : "setting_btn_music_off");					
			
			GameDataManger.SetSoundStatus (isSound);
			
			AudioListener.volume = isSound ? 1 : 0;
			break;
		}
	}
}
