using UnityEngine;

public class UnlockOutfit : MonoBehaviour
{
    public static OutfitStatus outfitStatus;
    void OnClick()
    {
      
        if (GameDataManger.GetUnLockMotoCount() < 1)
        {
            if (!PromptUI.promptInstanceFlag)
            {
                
                GameObject go = Instantiate(Resources.Load("UI/PromptUI")) as GameObject;
                go.transform.parent = transform.parent.parent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.GetComponent<PromptUI>().SetPromptText(Localization.Get("UnlockMotoPrompt"));
            }
            return;
        }

        if (outfitStatus != null && !outfitStatus.isUnlocked)
        {
            TalkingDataControl.NowUnLockType = TalkingDataControl.UnLockType.UnLockOutfit;
            GameDataManger.UnlockItem(GameDataManger.GetVirtualGoodInfo("outfit" + outfitStatus.OutfitId),
                delegate()
                {
                    GameDataManger.UnlockPerson(outfitStatus.OutfitId);
                    outfitStatus.SetLockStatus();
                    GameDataManger.ShowTipMessageShow(TipMsgType.UnLock);
                    GameConfig.riderOutfitIndex = outfitStatus.OutfitId - 1;
                    GameDataManger.SetRiderOutfitIndex(GameConfig.riderOutfitIndex);
                }
            );
            

        }
    }

}
