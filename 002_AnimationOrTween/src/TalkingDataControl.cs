using UnityEngine;
using System;
using TalkingData;

/// <summary>
/// The game's analytics, sent through the TalkingData SDK.
/// </summary>
public class TalkingDataControl
{
	public enum UnLockType
	{
		Null,
		UnLockLevel,
		UnLockScene,
		UnLockOutfit,
		UnLockBuyMoto
	}

	/// <summary>
	/// Reward reasons and purchase names; a number is appended to each.
	/// </summary>
	public class RewardType
	{
		public const string DayLogin = "每日登录";
	}

	public class TDConsumerType
	{
		public const string unLockLevel = "解锁关卡";
		public const string unLockScene = "解锁场景";
	}

	/// <summary>
	/// What the next gold unlock pays for, and its level or bike, for UnlockBehaviour's report.
	/// </summary>
	public static UnLockType NowUnLockType = UnLockType.Null;
	public static int unLockLevel = -1;
	public static int BuyMotoIndex = -1;
	public static int DayLogCnt = 0;

	public static string appId = "YOUR_TALKINGDATA_APP_ID";

	public static void TDStart()
	{
		TalkingDataGA.OnStart(appId, FlurryInterface.channelID);
	}

	public static void TDEnd()
	{
		TalkingDataGA.OnEnd();
	}

	public static void TDReward(int amount, DailyBonusItem.DailyBonusItems itemType, string reason)
	{
		TDGAVirtualCurrency.OnReward(amount, itemType + " " + reason);
	}

	public static void TDMissionBengin(string missionId)
	{
		TDGAMission.OnBegin(missionId);
	}

	public static void TDVirtualCurrencyPurchase(string item, int number, int price)
	{
		TDGAItem.OnPurchase(item, number, price);
	}

	/// <summary>
	/// A store payment: Request when it starts, Success when the store confirms it.
	/// </summary>
	public class payment
	{
		private static string orderId;

		public static void Request(string name, string price, int amount)
		{
			orderId = Guid.NewGuid().ToString();
			TDGAVirtualCurrency.OnChargeRequest(orderId, name, double.Parse(price), "CNY", amount, FlurryInterface.channelID);
		}

		public static void Success()
		{
			if (orderId != null)
			{
				TDGAVirtualCurrency.OnChargeSuccess(orderId);
				orderId = null;
			}
		}
	}
}
