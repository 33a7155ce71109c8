/*
 * Starts or unlocks a level when it is pressed in the level list. Play is refused with a prompt
 * until at least one bike is unlocked. An unlocked level sets the global level number and loads
 * GamePlay; a locked one starts a purchase whose callback unlocks it and redraws the list.
 */
using UnityEngine;

public class LevelLoad : MonoBehaviour {

    private GameObject Finger;
    public int unlockLevelPrice=200;
    void OnEnable()
    {
        // The hint object is found four parents up by its child name, so this component has to sit
        // at that depth below the object holding FingerConduct.
        Finger = transform.parent.parent.parent.parent.FindChild("FingerConduct").gameObject;
    }

    void LoadGameScene(GameObject level)
    {
        if(GameDataManger.GetUnLockMotoCount() < 1)
        {
            if (!PromptUI.promptInstanceFlag)
            {
                GameObject _go = Instantiate(Resources.Load("UI/PromptUI")) as GameObject;
                _go.transform.parent = transform;
                _go.transform.localPosition = Vector3.zero;
                _go.transform.localScale = Vector3.one;
                _go.GetComponent<PromptUI>().SetPromptText(Localization.Get("UnlockMotoPrompt"));
            }            
            return;
        }
        if(!level.transform.FindChild("Lock").GetComponent<UISprite>().enabled)
        {
            // Each chapter holds 8 levels, so chapter 2 with "Level5" gives level 13.
            GameConfig.currentLevel=(GameConfig.currentScene-1)*8+int.Parse(level.name.Replace("Level",string.Empty));
			// Collected quest items are reset unless this is the level recorded in
			// SceneManager.exitLevel.
			if(GameConfig.currentLevel!=SceneManager.exitLevel){
				SpawnQuestItem.ResetSpawnCollected();
			}
            if (Finger.GetComponent<FingerConduct>().CheckConductIsShow((int)FingerConduct.FingerConductType.SelectLevel))
            {
                Finger.GetComponent<FingerConduct>().CloseConduct((int)FingerConduct.FingerConductType.SelectLevel);
            }
            else
            {
                Finger.GetComponent<FingerConduct>().Close();
            }
			
            TalkingDataControl.TDMissionBengin("level"+GameConfig.currentLevel);
            Application.LoadLevel("GamePlay");
        }
        else{
            TalkingDataControl.unLockLevel =  (GameConfig.currentScene - 1) * 8 + int.Parse(level.name.Replace("Level", string.Empty));
            TalkingDataControl.NowUnLockType = TalkingDataControl.UnLockType.UnLockLevel;

			// The callback passed to UnlockItem unlocks the level in its chapter and redraws the
			// buttons through the LevelsUI on this same object.
			GameDataManger.UnlockItem(GameDataManger.GetVirtualGoodInfo("level"),delegate() {
        		GameDataManger.UnlockLevel(GameConfig.currentScene,int.Parse(level.name.Replace("Level",string.Empty)));
			    transform.GetComponent<LevelsUI>().InitLevelData();
			    GameDataManger.ShowTipMessageShow(TipMsgType.UnLock);
				});
        }
    }
}
