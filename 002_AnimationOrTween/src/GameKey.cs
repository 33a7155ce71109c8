/*
 * Declares thirty named keys with implicit values running from 0 (GameSound) to 29 (HolidayGift).
 */
using UnityEngine;

public enum GameKey
{
	GameSound,
	GameControl,
	GameLanguage,
	GameDeadTimes,
	GamePlayTime,
	GameSaveTimes,
	MotorIndex,
	RiderOutfitIndex,
	GameCurrency,
	HideButtonTips,
	RateUICounter,
	BonuseReceived,
	UpdateDate,
	FixedSaveCnt,
	BonusDayCnt,
	LastBonusDate,
	QuestDate,
	QuestStatus,
	FirstSaveBundle,
	FingerConduct,
	UnlimitedSaveMode,
	NoviceSpreeReceived,
	PlayerScore,
	GameNetTime,
	PlayerRanking,
	MotoBlueprint,
	FirstSpin,
	RemoveAd,
	LastWatchAdTime,
	/// <summary>
	/// Inserting or reordering members shifts the numeric value of every key after that point.
	/// </summary>
	HolidayGift
}
