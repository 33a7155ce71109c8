/*
 * Holds one day's reward. Start picks the reward action and the sprite from itemType. GetBonus,
 * sent by DailyBonus through BroadcastMessage, then applies itemAmount through that action.
 */
using UnityEngine;

public class DailyBonusItem : MonoBehaviour 
{
    public enum DailyBonusItems
    {
        GoldCoins,
        FixedSave,
    }

    public DailyBonusItems itemType;
    public int itemAmount;
    public UILabel amountLabel;

    private delegate void addBonusHandle(int amount);
    /// <summary>
    /// It is assigned only in Start, so GetBonus depends on Start having run first.
    /// </summary>
    private addBonusHandle AddBonusHandle;

	void Start()
	{
		amountLabel.text = string.Format("x{0}", itemAmount);

        switch (itemType)
        {
            case DailyBonusItems.GoldCoins:
                AddBonusHandle = AddGoldCoins;
                GetComponent<UISprite>().spriteName = "landing_gold";
                break;
            case DailyBonusItems.FixedSave:
                AddBonusHandle = AddFixedSaveTimes;
                GetComponent<UISprite>().spriteName = "landing_save";
                break;
            default:
                // Any other value only logs, so GetBonus still has a handler to call.
                AddBonusHandle = NullBonus;
                break;
        }

		
	}

	void AddGoldCoins(int amount)
	{
        // The reward type is offset by DayLogCnt, which DailyBonus sets to the claimed day index
        // just before it broadcasts GetBonus.
        TalkingDataControl.TDReward(amount, DailyBonusItems.GoldCoins, TalkingDataControl.RewardType.DayLogin + TalkingDataControl.DayLogCnt);
        GameDataManger.IncreaseCurrencyAmount(amount); 

	}

    void AddFixedSaveTimes(int amount)
    {
        TalkingDataControl.TDReward(amount, DailyBonusItems.FixedSave, TalkingDataControl.RewardType.DayLogin + TalkingDataControl.DayLogCnt);
        GameDataManger.IncFixedSaveCnt(amount);

    }

    void NullBonus(int amount)
    {
        Debug.Log("Null bonus");
    }

    void GetBonus()
    {
        AddBonusHandle(itemAmount);
    }
}
