// Stand-in for the TalkingData analytics SDK: the calls TalkingDataControl makes. Plain: each call
// is logged, nothing is sent.
using UnityEngine;

namespace TalkingData
{
	/// <summary>
	/// Each call below only writes a Debug.Log line; unlike the TalkingData SDK, nothing is
	/// reported to its service.
	/// </summary>
	public static class TalkingDataGA
	{
		public static void OnStart(string appId, string channelId) { Debug.Log("TalkingData OnStart " + appId + " " + channelId); }
		public static void OnEnd() { Debug.Log("TalkingData OnEnd"); }
	}

	public static class TDGAMission
	{
		public static void OnBegin(string missionId) { Debug.Log("TalkingData Mission " + missionId); }
	}

	public static class TDGAItem
	{
		public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency) { Debug.Log("TalkingData Purchase " + item + " x" + itemNumber + " " + priceInVirtualCurrency); }
	}

	public static class TDGAVirtualCurrency
	{
		public static void OnReward(double virtualCurrencyAmount, string reason) { Debug.Log("TalkingData Reward " + virtualCurrencyAmount + " " + reason); }
		public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
		{
			Debug.Log("TalkingData ChargeRequest " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType + " " + virtualCurrencyAmount + " " + paymentType);
		}
		public static void OnChargeSuccess(string orderId) { Debug.Log("TalkingData ChargeSuccess " + orderId); }
	}
}
