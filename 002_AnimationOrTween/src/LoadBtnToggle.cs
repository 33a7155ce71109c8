/*
 * Hides itself in challenge mode; otherwise it enables the load button only when the saved level
 * index (-1 when none is stored) equals the current level.
 */
using UnityEngine;

public class LoadBtnToggle : MonoBehaviour {

	public UIButton LoadBtn;
	
	// Use this for initialization
	void Start () {
		RefreshLoadBtn ();
	}
	
	void RefreshLoadBtn () {
		if (SceneManager.levelMode == LevelMode.ChallengeMode) {
			this.gameObject.SetActive (false);
		} else {
		if (PlayerGameStatusSys.GetInt("SceneManager_SavedLevelIndex",-1) == GameConfig.currentLevel){
			GUIConfig.SetBtnEnabled(LoadBtn ,true);
		}else
			GUIConfig.SetBtnEnabled(LoadBtn ,false);
		}
	}
}
