/*
 * Gives typed reads and writes over PlayerGameStatusSys for gold, saves, bikes, outfits, level
 * stars, settings, statistics, ranking and challenge scores, and raises static events so the
 * interface can react. Every private setter writes one value and then flushes the whole store to
 * disk, so each change is persisted at once. Chapter progress lives in one string per scene of
 * eight '#'-joined status digits. A global level number maps to its scene by (level - 1) / 8 + 1
 * and to its slot by (level - 1) % 8.
 */
using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// The player's progress and settings, stored through PlayerGameStatusSys, and the events that
/// tell the interface of changes.
/// </summary>
public class GameDataManger
{
	public delegate void PurchaseDoneHandler();
	public delegate void PurchaseEventHandler(int price, PurchaseDoneHandler h);
	public delegate void CurrencyChangeEventHandler(int amount);
	public delegate void TipMessageEventHandler(TipMsgType type);
	public delegate void RankingChangeEventHandler(int ranking);
	public delegate void ChangeLanguageHandler();

	/// <summary>
	/// These events are static, so a subscriber stays registered across scene loads until it
	/// removes itself; every raiser below checks for null first.
	/// </summary>
	public static event PurchaseEventHandler PurchaseEvent;
	public static event CurrencyChangeEventHandler CurrencyChangeEvent;
	public static event TipMessageEventHandler TipMessageEvent;
	public static event RankingChangeEventHandler RankingChangeEvent;
	public static event ChangeLanguageHandler ChangeLanguage;
	public static event EventHandler HideEventArgs;

	/// <summary>
	/// Uses the enum member's name as the key; a missing or unparsable value yields defaultValue.
	/// </summary>
	private static int GetInt(GameKey key, int defaultValue) { return PlayerGameStatusSys.GetInt(key.ToString(), defaultValue); }

	private static void SetInt(string key, int value)
	{
		// Each write is followed by a flush, so every change rewrites the whole save file.
		PlayerGameStatusSys.SetInt(key, value);
		PlayerGameStatusSys.Flush();
	}

	private static void SetBool(string key, bool value)
	{
		PlayerGameStatusSys.SetBool(key, value);
		PlayerGameStatusSys.Flush();
	}

	private static void SetString(string key, string value)
	{
		PlayerGameStatusSys.SetString(key, value);
		PlayerGameStatusSys.Flush();
	}

	//金币
	public static int GetCurrencyAmount() { return GetInt(GameKey.GameCurrency, 0); }

	/// <summary>
	/// A negative amount spends gold; this method does not check the balance, Purchase does.
	/// </summary>
	public static void IncreaseCurrencyAmount(int amount)
	{
		int total = GetCurrencyAmount() + amount;
		SetInt(GameKey.GameCurrency.ToString(), total);
		// Listeners receive the new total, not the change: 1000 gold plus 200 sends 1200.
		if (CurrencyChangeEvent != null) CurrencyChangeEvent(total);
	}

	public static void IncreaseCurrencyAmountSFX(int amount)
	{
		IncreaseCurrencyAmount(amount);
		// Clip 0 plays only when an object named "Init" exists in the loaded scene; the gold is
		// added either way.
		GameObject init = GameObject.Find("Init");
		if (init != null)
		{
			init.GetComponent<AudioClips>().playAudioClip(0);
		}
	}

	/// <summary>
	/// Takes the price when there is enough gold.
	/// </summary>
	public static bool Purchase(int price)
	{
		// Equal gold is enough: with 200 gold a price of 200 passes and leaves 0.
		if (GetCurrencyAmount() < price) return false;
		IncreaseCurrencyAmount(-price);
		return true;
	}

	/// <summary>
	/// Asks the unlock dialogue (UnlockBehaviour) to take the price; h runs once it is paid.
	/// </summary>
	public static void UnlockItem(int price, PurchaseDoneHandler h)
	{
		// With no subscriber nothing happens and h is never called.
		if (PurchaseEvent != null) PurchaseEvent(price, h);
	}

	/// <summary>
	/// Gold bought in the store arrives here, then the unlock that waited for it goes on.
	/// </summary>
	public static void AfterPurchaseCurrency(int amount)
	{
		IncreaseCurrencyAmount(amount);
		UnlockBehaviour.ProceedUnfinishedUnlockBehaviour();
	}

	/// <summary>
	/// The gold price of a named good: "sceneN", "motoN", "motoNlvM" (upgrading bike N to level M),
	/// "outfitN", "level", or a save pack's proId; 0 for an unknown name.
	/// </summary>
	public static int GetVirtualGoodInfo(string name)
	{
		// Checks run in this order, and any name starting with "scene" returns the same price
		// whatever its number.
		if (name.StartsWith("scene")) return StatusChangeTigger.unlockPrice;
		if (name == "level") return GameConfig.levelPrice;
		if (name.StartsWith("outfit")) return UnlockOutfit.outfitStatus.price;
		if (name.StartsWith("moto"))
		{
			// Substring(4) drops "moto", and splitting on "lv" gives ["3"] for "moto3" or ["3",
			// "4"] for "moto3lv4".
			string[] parts = name.Substring(4).Split(new string[] { "lv" }, StringSplitOptions.None);
			MotoConfig config = ((GameObject)Resources.Load("Motorbikes/moto" + parts[0] + "Config")).GetComponent<MotoConfig>();
			// For "moto3lv4" this reads upgradePriceInc[2], since level 2 sits at index 0; a plain
			// "motoN" returns the bike's purchase price.
			return parts.Length == 1 ? config.price : config.upgradePriceInc[int.Parse(parts[1]) - 2];
		}
		// Falls back to the save-pack components present in the scene, matching proId exactly.
		foreach (SaveStoreGold pack in UnityEngine.Object.FindObjectsOfType(typeof(SaveStoreGold)))
		{
			if (pack.proId == name) return pack.price;
		}
		return 0;
	}

	//存档
	public static void IncFixedSaveCnt(int count) { SetInt(GameKey.FixedSaveCnt.ToString(), GetFixedSaveCnt() + count); }
	public static int GetFixedSaveCnt() { return GetInt(GameKey.FixedSaveCnt, 0); }
	/// <summary>
	/// Reads false when the key was never stored.
	/// </summary>
	public static bool IsSaveUnlimited() { return PlayerGameStatusSys.GetBool(GameKey.UnlimitedSaveMode.ToString()); }
	public static void SetSaveMode(bool unlimited) { SetBool(GameKey.UnlimitedSaveMode.ToString(), unlimited); }
	public static int GetGameSaveTimes() { return GetInt(GameKey.GameSaveTimes, 0); }
	public static void AddGameSaveTimes() { SetInt(GameKey.GameSaveTimes.ToString(), GetGameSaveTimes() + 1); }

	//摩托车
	public static bool GetMotoStatus(int id) { return PlayerGameStatusSys.GetBool("Moto" + id); }
	/// <summary>
	/// Ownership is keyed "Moto" plus the id, with ids counted from 1.
	/// </summary>
	public static void UnlockMoto(int id) { SetBool("Moto" + id, true); }
	public static int GetUnLockMotoCount() { return CountOwned(GameConfig.motoCount, GetMotoStatus); }

	private static int CountOwned(int count, Func<int, bool> owned)
	{
		int n = 0;
		// Ids run from 1 to count inclusive, so id 0 is never checked.
		for (int i = 1; i <= count; i++) if (owned(i)) n++;
		return n;
	}
	public static int GetMotoIndex() { return GetInt(GameKey.MotorIndex, 0); }
	public static void SetMotoIndex(int index) { SetInt(GameKey.MotorIndex.ToString(), index); }
	/// <summary>
	/// A bike with no stored level reads as level 1, and IncMotoLv adds delta to that.
	/// </summary>
	public static int GetMotoLv(int id) { return PlayerGameStatusSys.GetInt("MotoLv" + id, 1); }
	public static void IncMotoLv(int id, int delta) { SetInt("MotoLv" + id, GetMotoLv(id) + delta); }

	/// <summary>
	/// Adds blueprints of a bike; false, with nothing changed, when there are too few to take.
	/// </summary>
	public static bool IncMotoBlueprint(int id, int delta)
	{
		string key = GameKey.MotoBlueprint.ToString() + id;
		// A missing count reads as 0; with 2 stored and delta -3 the sum is -1, so it returns
		// false and 2 stays.
		int count = PlayerGameStatusSys.GetInt(key) + delta;
		if (count < 0) return false;
		SetInt(key, count);
		return true;
	}

	//赛服 (the first outfit is worn from the start)
	public static bool GetPersonStatus(int id) { return PlayerGameStatusSys.GetBool("Person" + id, id == 1); }
	public static void UnlockPerson(int id) { SetBool("Person" + id, true); }
	/// <summary>
	/// Outfit 1 counts as owned even when nothing is stored for it.
	/// </summary>
	public static int GetUnLockPersonCount() { return CountOwned(GameConfig.outfitCount, GetPersonStatus); }
	public static int GetRiderOutfitIndex() { return GetInt(GameKey.RiderOutfitIndex, 0); }
	public static void SetRiderOutfitIndex(int index) { SetInt(GameKey.RiderOutfitIndex.ToString(), index); }

	//场景与关卡: "SceneN" holds eight digits joined by '#': '0' locked, '1' open, '2' to '4' one to three stars
	public static void SetInitSceneStatus()
	{
		// Opens scene 1 only while its status string is absent or empty, so existing progress is
		// never reset.
		if (!IsSceneUnlocked(1)) UnlockScene(1);
	}
	/// <summary>
	/// A scene counts as unlocked as soon as its string is non-empty, whatever its digits.
	/// </summary>
	public static bool IsSceneUnlocked(int scene) { return !string.IsNullOrEmpty(PlayerGameStatusSys.GetString("Scene" + scene)); }
	public static void UnlockScene(int scene)
	{
		if (!IsSceneUnlocked(scene)) SetString("Scene" + scene, GameConfig.initSceneStatus);
	}
	public static string GetCurrentLevel() { return SceneStatus(GameConfig.currentScene); }

	/// <summary>
	/// An unopened scene reads as eight locked slots, so level lookups on it still find a digit.
	/// </summary>
	private static string SceneStatus(int scene) { return PlayerGameStatusSys.GetString("Scene" + scene, "0#0#0#0#0#0#0#0"); }

	public static void UnlockLevel(int scene, int level)
	{
		// Only a locked slot (0) becomes open (1); open and starred levels keep their status.
		if (GetLevelStarNum((scene - 1) * 8 + level) == 0) SetLevelStatus((scene - 1) * 8 + level, 1);
	}
	/// <summary>
	/// Level 17 gives scene 3, slot 1; level 16 gives scene 2, slot 8.
	/// </summary>
	public static void UnlockLevel(int level) { UnlockLevel((level - 1) / 8 + 1, (level - 1) % 8 + 1); }

	/// <summary>
	/// The level's status digit: 0 locked, 1 open, 2 to 4 one to three stars.
	/// </summary>
	public static int GetLevelStarNum(int level)
	{
		// Takes the slot's first character minus '0'; level 10 reads scene 2's second digit, so
		// "1#3#0#0#0#0#0#0" yields 3, which is two stars.
		return SceneStatus((level - 1) / 8 + 1).Split('#')[(level - 1) % 8][0] - '0';
	}

	public static void SetLevelStatus(int level, int status)
	{
		// Rewrites one slot and joins the digits back; for a scene with no string yet, this
		// creates one from the all-locked default.
		string[] digits = SceneStatus((level - 1) / 8 + 1).Split('#');
		digits[(level - 1) % 8] = status.ToString();
		SetString("Scene" + ((level - 1) / 8 + 1), string.Join("#", digits));
	}

	public static int GetSceneStarNum(int scene)
	{
		int stars = 0;
		// Stars are the status minus one, floored at 0, so locked and open slots add nothing;
		// statuses 4, 2 and 1 give 3 + 1 + 0.
		for (int i = 1; i <= 8; i++) stars += Math.Max(0, GetLevelStarNum((scene - 1) * 8 + i) - 1);
		return stars;
	}

	public static int GetTotalStarCnt()
	{
		int stars = 0;
		// Sums the stars of scenes 1 to sceneCount.
		for (int i = 1; i <= GameConfig.sceneCount; i++) stars += GetSceneStarNum(i);
		return stars;
	}

	//设置
	public static bool GetControlStatus() { return PlayerGameStatusSys.GetBool(GameKey.GameControl.ToString(), true); }
	public static void SetControlStatus(bool isControl) { SetBool(GameKey.GameControl.ToString(), isControl); }
	/// <summary>
	/// Reads "Default" when no language was stored.
	/// </summary>
	public static string GetLanguageStatus() { return PlayerGameStatusSys.GetString(GameKey.GameLanguage.ToString(), "Default"); }
	public static void SetLanguageStatus(string language) { SetString(GameKey.GameLanguage.ToString(), language); }
	public static bool GetSoundStatus() { return PlayerGameStatusSys.GetBool(GameKey.GameSound.ToString(), true); }
	public static void SetSoundStatus(bool isSound) { SetBool(GameKey.GameSound.ToString(), isSound); }
	/// <summary>
	/// Saving the language does not raise ChangeLanguage; this call is what lets listeners refresh.
	/// </summary>
	public static void OnChangeLanguage()
	{
		if (ChangeLanguage != null) ChangeLanguage();
	}

	//统计
	public static void AddDeadTimes() { SetInt(GameKey.GameDeadTimes.ToString(), GetDeadTimes() + 1); }
	public static int GetDeadTimes() { return GetInt(GameKey.GameDeadTimes, 0); }
	public static int GetGamePlayTime() { return GetInt(GameKey.GamePlayTime, 0); }
	/// <summary>
	/// Adds whole seconds to the stored total play time.
	/// </summary>
	public static void AddGamePlayTime(int seconds) { SetInt(GameKey.GamePlayTime.ToString(), GetGamePlayTime() + seconds); }

	//排名
	public static int GetPlayerScore() { return GetInt(GameKey.PlayerScore, 0); }
	public static void SetPlayerScore(int score) { SetInt(GameKey.PlayerScore.ToString(), score); }
	/// <summary>
	/// With no stored rank, returns GameConfig.currentPlayerRanking as it is at call time.
	/// </summary>
	public static int GetPlayRanking() { return GetInt(GameKey.PlayerRanking, GameConfig.currentPlayerRanking); }
	public static void SetPlayRanking(int ranking) { SetInt(GameKey.PlayerRanking.ToString(), ranking); }
	/// <summary>
	/// With no stored time, returns DateTime.MinValue formatted in the current culture.
	/// </summary>
	public static string GetNetWorkDateTime() { return PlayerGameStatusSys.GetString(GameKey.GameNetTime.ToString(), DateTime.MinValue.ToString()); }
	public static void SetNetWorkDateTime(string time) { SetString(GameKey.GameNetTime.ToString(), time); }
	/// <summary>
	/// Stores nothing; it only sends the stored rank to RankingChangeEvent listeners.
	/// </summary>
	public static void IncreaseRanking()
	{
		if (RankingChangeEvent != null) RankingChangeEvent(GetPlayRanking());
	}

	//评价
	public static int GetRateUICounter() { return GetInt(GameKey.RateUICounter, GameConfig.initRateUICounter); }
	public static void IncRateUICounter(int count) { SetInt(GameKey.RateUICounter.ToString(), GetRateUICounter() + count); }
	public static bool GetBonusReceivedFlag() { return PlayerGameStatusSys.GetBool(GameKey.BonuseReceived.ToString()); }
	public static void SetBonusReceivedFlag() { SetBool(GameKey.BonuseReceived.ToString(), true); }

	//广告
	public static int GetRemoveAd() { return GetInt(GameKey.RemoveAd, 0); }
	public static void SetRemoveAd(int removed)
	{
		SetInt(GameKey.RemoveAd.ToString(), removed);
		// Raised with a null sender after the value is stored, for any value including 0.
		if (HideEventArgs != null) HideEventArgs(null, EventArgs.Empty);
	}

	public static void ShowTipMessageShow(TipMsgType type)
	{
		if (TipMessageEvent != null) TipMessageEvent(type);
	}

	/// <summary>
	/// Keeps the best score of a challenge level and returns it.
	/// </summary>
	public static float SaveChallangeScore(int level, float score)
	{
		string key = "ChallengeScore" + level;
		float best;
		// A missing or unparsable stored value fails TryParse, so the first score is always kept;
		// a tie does not rewrite.
		if (!float.TryParse(PlayerGameStatusSys.GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out best) || score > best)
		{
			best = score;
			// The "R" format with the invariant culture keeps the exact float and a '.' separator,
			// so it parses back the same in every locale.
			SetString(key, best.ToString("R", CultureInfo.InvariantCulture));
		}
		// Returns the best kept score: with 12.5 stored, a score of 10 returns 12.5.
		return best;
	}
}
