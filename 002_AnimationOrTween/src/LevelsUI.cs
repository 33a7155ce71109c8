/*
 * Draws the eight level buttons of the current chapter from a progress string. InitLevelData sets
 * the localized chapter title and reads GameDataManger.GetCurrentLevel, and LevelStatus turns each
 * character into a button look: a lock or passed sprite, the number, the lock icon and three
 * stars.
 */
using UnityEngine;

public class LevelsUI : MonoBehaviour {

    private char[] level;

    public GameObject[] levels;
	public UILabel sceneName;

	public void InitLevelData()
    {
		string sceneNameKey = "Scene"+GameConfig.currentScene.ToString()+"Name";
		sceneName.text = Localization.Get(sceneNameKey);
        // The '#' separators are stripped and one character is read per level. The string needs at
        // least 8 characters and levels needs at least 8 entries; any character other than '0' to
        // '4' leaves that button unchanged.
        level = GameDataManger.GetCurrentLevel().Replace("#",string.Empty).ToCharArray();
        for (int i = 0; i < 8; i++)
        {
            switch (level[i])
            {
                case '0':
                    LevelStatus(levels[i], true, false, true, false, false, false);
                    break;
                case '1':
                    LevelStatus(levels[i], false, true, false, false, false, false);
                    break;
                case '2':
                    LevelStatus(levels[i], false, true, false, true, false, false);
                    break;
                case '3':
                    LevelStatus(levels[i], false, true, false, true, true, false);
                    break;
                case '4':
                    LevelStatus(levels[i], false, true, false, true, true, true);
                    break;
            }
        }
	}

	void LevelStatus(GameObject level, bool isBlack, bool isNum, bool isLock, bool isStar1, bool isStar2, bool isStar3)
    {
		level.GetComponent<UIButton>().normalSprite = isBlack ? "event_checkpoint_lock" : "event_checkpoint_passpng";
		level.GetComponent<UIButton>().hoverSprite = isBlack ?  "event_checkpoint_lock" : "event_checkpoint_passpng";
		level.transform.FindChild("Label").GetComponent<UILabel>().enabled = isNum ? true : false;
		level.transform.FindChild("Lock").GetComponent<UISprite>().enabled = isLock ? true : false;
	    
	    // A locked level hides all three stars; an open one shows all three, each lit or unlit.
	    if (isLock)
	    {
            level.transform.FindChild("Star1").gameObject.SetActive(false);
            level.transform.FindChild("Star2").gameObject.SetActive(false);
            level.transform.FindChild("Star3").gameObject.SetActive(false);
	    }
	    else
	    {
	        level.transform.FindChild("Star1").gameObject.SetActive(true);
	        level.transform.FindChild("Star2").gameObject.SetActive(true);
	        level.transform.FindChild("Star3").gameObject.SetActive(true);
			level.transform.FindChild("Star1").GetComponent<UISprite>().spriteName=isStar1 ? "common_star_1" : "common_star_2";
			level.transform.FindChild("Star2").GetComponent<UISprite>().spriteName=isStar2 ? "common_star_1" : "common_star_2";
			level.transform.FindChild("Star3").GetComponent<UISprite>().spriteName=isStar3 ? "common_star_1" : "common_star_2";
	    }
	}

}
