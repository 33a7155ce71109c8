using UnityEngine;

/// <summary>
/// The finish screen: scores the run by its time (GameConfig.starTimes), keeps the level's best
/// status, opens the next level and raises the ranking when a star was earned.
/// </summary>
[RequireComponent(typeof(Ranking))]
public class Finished : MonoBehaviour
{
	public static bool finishFlag = false;
	public UISprite[] stars;
	public UILabel timeLabel;

	public void OnFinished()
	{
		if (finishFlag)
		{
			return;
		}
		finishFlag = true;
		SceneManager.levelMode = LevelMode.CompleteCurrentLevel;

		// Status digit: 1 no star, 2 to 4 one to three stars.
		double seconds = PlayTime.ts.TotalSeconds;
		int status = 1;
		for (int i = GameConfig.starTimes.Length - 1; i >= 0; i--)
		{
			if (seconds <= GameConfig.starTimes[i])
			{
				status = 4 - i;
			}
		}

		if (status > GameDataManger.GetLevelStarNum(GameConfig.currentLevel))
		{
			GameDataManger.SetLevelStatus(GameConfig.currentLevel, status);
		}
		if (status > 1 && GameConfig.currentLevel % 8 != 0)
		{
			GameDataManger.UnlockLevel(GameConfig.currentLevel + 1);
		}
		if (status > 1)
		{
			GetComponent<Ranking>().CheckUpRankingForStar(status);
		}
		GameDataManger.IncreaseRanking();

		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].spriteName = i < status - 1 ? "common_star_1" : "common_star_2";
		}
		if (timeLabel != null)
		{
			timeLabel.text = string.Format("{0:00}:{1:00}:{2:00}.{3:000}", PlayTime.ts.Hours, PlayTime.ts.Minutes, PlayTime.ts.Seconds, PlayTime.ts.Milliseconds);
		}
		FlurryInterface.logEvent(FlurryInterface.FlurryEvent.GameWin.ToString() + GameConfig.currentLevel);
	}
}
