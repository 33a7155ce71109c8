/*
 * Opens the rating page and grants a one-time gold reward of twice GameConfig.saveCost; once that
 * reward is taken, each later call raises the rate-UI counter instead.
 */
using UnityEngine;
public class RateGame : MonoBehaviour
{
	
	public GameObject     bonusPrompt;
	
	public void    SetBonusPrompt(bool show)
	{
		bonusPrompt.SetActive(show);
	}	
		
	public void OpenRateURL()
	{    
		Debug.Log("Opening: " + GameConfig.rateURL);
		Application.OpenURL(GameConfig.rateURL);

		if(!GameDataManger.GetBonusReceivedFlag())
		{
			Debug.Log("TalkingData 评价奖励"+2*GameConfig.saveCost);
			TalkingDataControl.TDReward(2*GameConfig.saveCost,DailyBonusItem.DailyBonusItems.GoldCoins,"评价奖励");
			GameDataManger.SetBonusReceivedFlag();
			GameDataManger.IncreaseCurrencyAmount(2*GameConfig.saveCost);
		}
		else
		{
			//延迟弹出界面
			int times=GameDataManger.GetRateUICounter();
			// Integer division: a counter of 12 adds 10 + 12/5 = 12.
			GameDataManger.IncRateUICounter(10+times/5);   
		}
	}	
}
