/*
 * Shows the challenge result screen once; the static flag blocks repeat calls, and C1Counter reads
 * it to stop. It picks which wheel to show by difficulty, plays the sound, and saves the score. It
 * then shows the best and current scores to two decimals and scales the window up from zero over
 * 0.3 seconds. Start hides the object and zeroes the window's scale so that this tween starts from
 * nothing.
 */
using UnityEngine;

public class ChallengeOver : MonoBehaviour {
	public static bool challengeOverFlag = false;
	
	public UILabel highestScore;
	public UILabel score;
	public GameObject WheelObjHigh;
	public GameObject WheelObjLow;

    public void OnChallengeOver()
	{
		if(challengeOverFlag)
			return;
		
		//game end
		AdMobInterface.RemoveBanner();
		switch(ChallengeMode.challengeModeDifficulty)
		{
		case 1:
			WheelObjLow.SetActive(true);
			WheelObjHigh.SetActive(false);
			break;
		case 2:
			WheelObjLow.SetActive(false);
			WheelObjHigh.SetActive(true);
			break;
		default:
			WheelObjLow.SetActive(false);
			WheelObjHigh.SetActive(false);
			break;
		}

		challengeOverFlag = true;
		
		this.audio.Play();
		
		//display score
		float fHighestScore;
		fHighestScore = GameDataManger.SaveChallangeScore(GameConfig.currentLevel, ChallengeMode.challengeScore);
	 
		highestScore.text = fHighestScore.ToString("f2");
		score.text = ChallengeMode.challengeScore.ToString("f2");
		
		TweenScale.Begin(transform.FindChild("Window").gameObject, 0.3f, new Vector3(1,1,1) );
		
		FlurryInterface.logEvent("ChallangeOver" + GameConfig.currentLevel.ToString() );
	}
	
	void Start()
	{
		gameObject.SetActive(false);
		transform.FindChild("Window").transform.localScale = Vector3.zero;
		challengeOverFlag = false;
	}
}
