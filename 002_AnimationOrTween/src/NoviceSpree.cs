/*
 * Shows the one-time starter gift, labels it with GameConfig's starting gold and save counts, and
 * grants them when the retrieve button is pressed. ShowUI pops it up only while bike 1 is locked
 * and the gift flag is unset. Claiming sets that flag and flushes it, so later ShowUI calls close
 * the gift instead.
 */
using UnityEngine;

public class NoviceSpree : MonoBehaviour {

    private GameObject btnRetrieve;
    private int currency = -1;
	// Use this for initialization
	void Start () {

        transform.FindChild("Center/GoldCount").GetComponent<UILabel>().text = "x" + GameConfig.initGold;
        transform.FindChild("Center/SaveFileCount").GetComponent<UILabel>().text = "x" + GameConfig.initFixedSave;

        btnRetrieve = transform.FindChild("RetrieveBonusButton").gameObject;

        UIEventListener.Get(btnRetrieve).onClick = onClickRetrieve;
	}

    public void ShowUI()
    {
        if (!GameDataManger.GetMotoStatus(1) && !PlayerGameStatusSys.GetBool(GameKey.NoviceSpreeReceived.ToString(), false))
        {
            TweenScale.Begin(gameObject, 0.1f, new Vector3(1.15f, 1.15f, 1.15f));
        }
        else
        {
            CloseUI();
        }
    }

    public void CloseUI()
    {
        TweenScale.Begin(gameObject, 0.1f, Vector3.zero);
    }

    private void onClickRetrieve(GameObject obj)
    { 
        GameDataManger.IncFixedSaveCnt(GameConfig.initFixedSave);
        GameDataManger.IncreaseCurrencyAmount(GameConfig.initGold);
        PlayerGameStatusSys.SetBool(GameKey.NoviceSpreeReceived.ToString(), true);
        GameDataManger.ShowTipMessageShow(TipMsgType.Receive);
        PlayerGameStatusSys.Flush();
		// The reported value counts each save at GameConfig.saveCost plus the gold: 3 saves at 100
		// and 500 gold report 800.
		TalkingDataControl.TDReward (GameConfig.initFixedSave*GameConfig.saveCost+GameConfig.initGold, DailyBonusItem.DailyBonusItems.GoldCoins, "新手礼包");
        CloseUI();
    }
}
