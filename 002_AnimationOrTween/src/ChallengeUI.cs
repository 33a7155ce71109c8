/*
 * Fills a challenge panel's title, description and two entry-cost buttons from localized strings
 * and from row level-1 of GameConfig.challengeData. The labels are rebuilt each time the object is
 * enabled and each time GameDataManger raises ChangeLanguage.
 */
using UnityEngine;

public class ChallengeUI : MonoBehaviour {

	public UILabel challengeInfo;
	public UILabel challengeTitle;
	public UILabel BtnEnterLow;
	public UILabel BtnEnterHigh;

	private GameDataManger.ChangeLanguageHandler changeLanguage;

	public int level;

	void Awake()
	{
		// The handler is cached in a field so the same delegate instance can be removed again in
		// OnDestroy.
		changeLanguage = Init;
		GameDataManger.ChangeLanguage += changeLanguage;
	}

	void OnEnable()
	{
		Init();
	}

	void OnDestroy()
	{
		GameDataManger.ChangeLanguage -= changeLanguage;
	}

	void Init()
	{
		challengeTitle.text = Localization.Get("ChallengeScene") + " " + level.ToString();

		// The level is 1-based, so level 1 reads row 0, and column 0 fills the ChallengeInfo text.
		challengeInfo.text = string.Format( Localization.Get("ChallengeInfo" + level.ToString()), GameConfig.challengeData[level - 1, 0]);
		// Columns 2 and 4 are the same cost columns that ChallengeBtnScript charges for difficulty
		// 1 and 2, so the labels match what a click spends.
		BtnEnterLow.text = string.Format(Localization.Get("ChallengeEnterCoins"), GameConfig.challengeData[level - 1, 2]);
		BtnEnterHigh.text = string.Format(Localization.Get("ChallengeEnterCoins"), GameConfig.challengeData[level - 1, 4]);
	}
}
