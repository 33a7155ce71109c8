/*
 * Simulates the player's leaderboard position locally, storing score, ranking and last visit time
 * through GameDataManger and passing results between steps in GameConfig statics. GetUpRanking
 * draws a random step into GameConfig.playerUpRanking, and SetRanking applies it in the direction
 * held by GameConfig.currentRankingType, so the type must be set between those two calls.
 */
using UnityEngine;
using System;


public class Ranking : MonoBehaviour
{
	/// <summary>
	/// CheckNetWorkConnected sets isNetWork true, so the drop check runs on every enable.
	/// </summary>
	void OnEnable ()
	{
		CheckNetWorkConnected ();
		if (GameConfig.isNetWork) {
			CheckDownRanking ();
		}
	}

	//上升排行
	public int CheckUpRankingForStar (int starCount)
	{		
			
		GameConfig.currentPlayerScore = GameDataManger.GetPlayerScore ();
		
		// Four stars add defaultStarForScore[0], three add [1] and two add [2]; any other count
		// adds nothing but still rolls a rise.
		if (starCount == 4) {
			GameConfig.currentPlayerScore += GameConfig.defaultStarForScore [0];
		} else if (starCount == 3) {
			GameConfig.currentPlayerScore += GameConfig.defaultStarForScore [1];
		} else if (starCount == 2) {
			GameConfig.currentPlayerScore += GameConfig.defaultStarForScore [2];
		}
		
		GameDataManger.SetPlayerScore (GameConfig.currentPlayerScore);
		
		int genuineRanking = GameDataManger.GetPlayRanking ();
		
		GetUpRanking (genuineRanking);
		
		if (GameConfig.playerUpRanking > 0) {
			GameConfig.currentRankingType = RankingType.Up;
		} else {
			GameConfig.currentRankingType = RankingType.Null;
		}
		
		SetRanking ();
		
		return GameConfig.playerUpRanking;
	}

	//检查下降排行
	public int CheckDownRanking ()
	{
		// A stored DateTime.MinValue makes the span far above 12 hours, so a first visit takes the
		// outer branch; an unparsable string makes Parse throw.
		DateTime preTime = DateTime.Parse (GameDataManger.GetNetWorkDateTime ());
		TimeSpan downTime = DateTime.Now - preTime;
		
		Debug.Log ("上次进入游戏时间" + preTime.ToString () + "   间隔：" + downTime.TotalHours);
		
		if (downTime.TotalHours > 12) {//大于12小时 排名下降
			if (preTime.Equals (DateTime.MinValue)) {//第一次进入游戏
				Debug.Log ("首次进入游戏");
				GameConfig.currentRankingType = RankingType.Null;
				// On a first visit the drawn step itself is stored as the ranking.
				int ranking = GetUpRanking (GameConfig.currentPlayerRanking);
				Debug.Log ("首次排名：" + ranking);
				GameDataManger.SetPlayRanking (ranking);//首次进入游戏排名
			} else {//玩家一天至少登陆游戏1次
				int preRanking = GameDataManger.GetPlayRanking ();//游戏之前排名
				
				// The step is drawn from the stored ranking, then added to it by SetRanking as a
				// drop.
				GetUpRanking (preRanking);
				
				if (GameConfig.playerUpRanking > 0) {
					GameConfig.currentRankingType = RankingType.Down;
					
				} else {
					GameConfig.currentRankingType = RankingType.Null;
				}
				
				SetRanking ();
				
				Debug.Log (" 之前排名：" + preRanking + " 名次下降：" + GameConfig.playerUpRanking + " 现在排名：" + GameDataManger.GetPlayRanking () + " 排名类型" + GameConfig.currentRankingType);
				
			}
		} else {//不做排名改变
			GameConfig.currentRankingType = RankingType.Null;
		}
		
		//设置当前登陆网络时间
		GameDataManger.SetNetWorkDateTime (System.DateTime.Now.ToString ());
		
		// When the 12-hour branch is skipped this returns whatever step an earlier call left.
		return GameConfig.playerUpRanking;
	}

	//根据排名类型设置排名
	private void SetRanking ()
	{
		// Up example: ranking 500 and step 120 store 380; a step of 600 would reach -100, so 1 is
		// stored instead. Down adds the step with no upper limit.
		int genuineRanking = GameDataManger.GetPlayRanking ();
		
		switch (GameConfig.currentRankingType) {
		
		case RankingType.Up://排名上升
			
			if (genuineRanking - GameConfig.playerUpRanking > 0) {
				GameDataManger.SetPlayRanking (genuineRanking - GameConfig.playerUpRanking);
			} else {
				GameDataManger.SetPlayRanking (1);
			}
			
			break;
			
		case RankingType.Down://排名下降
			
			GameDataManger.SetPlayRanking (genuineRanking + GameConfig.playerUpRanking);
			
			break;
			
		case RankingType.Null://排名不变
			
			break;
			
		}
		
		GameConfig.currentPlayerRanking = GameDataManger.GetPlayRanking ();
	}


	//获取排名上升值
	private int GetUpRanking (int ranking)
	{

		// Exactly 25000 draws between row 0's first two values; at or above row 0's first value
		// draws between its last two. Rows 1 to 9 match a ranking in [col 0, col 1) and draw in
		// [col 2, col 3); integer Random.Range excludes the upper value.
		if (ranking == 25000) {			
			GameConfig.playerUpRanking = UnityEngine.Random.Range (GameConfig.rankingData [0, 0], GameConfig.rankingData [0, 1]);			
		} else if (ranking >= GameConfig.rankingData [0, 0]) {			
			GameConfig.playerUpRanking = UnityEngine.Random.Range (GameConfig.rankingData [0, 2], GameConfig.rankingData [0, 3]);		
		} else if (ranking >= GameConfig.rankingData [1, 0] && ranking < GameConfig.rankingData [1, 1]) {			
			GameConfig.playerUpRanking = UnityEngine.Random.Range (GameConfig.rankingData [1, 2], GameConfig.rankingData [1, 3]);			
		} else if (ranking >= GameConfig.rankingData [2, 0] && ranking < GameConfig.rankingData [2, 1]) {			
			GameConfig.playerUpRanking = UnityEngine.Random.Range (GameConfig.rankingData [2, 2], GameConfig.rankingData [2, 3]);		
		} else if (ranking >= GameConfig.rankingData [3, 0] && ranking < GameConfig.rankingData [3, 1]) {			
			GameConfig.playerUpRanking = UnityEngine.Random.Range (GameConfig.rankingData [3, 2], GameConfig.rankingData [3, 3]);			
		} else if (ranking >= GameConfig.rankingData [4, 0] && ranking < GameConfig.rankingData [4, 1]) {			
			GameConfig.playerUpRanking = UnityEngine.Random.Range (GameConfig.rankingData [4, 2], GameConfig.rankingData [4, 3]);			
		} else if (ranking >= GameConfig.rankingData [5, 0] && ranking < GameConfig.rankingData [5, 1]) {			
			GameConfig.playerUpRanking = UnityEngine.Random.Range (GameConfig.rankingData [5, 2], GameConfig.rankingData [5, 3]);			
		} else if (ranking >= GameConfig.rankingData [6, 0] && ranking < GameConfig.rankingData [6, 1]) {			
			GameConfig.playerUpRanking = UnityEngine.Random.Range (GameConfig.rankingData [6, 2], GameConfig.rankingData [6, 3]);			
		} else if (ranking >= GameConfig.rankingData [7, 0] && ranking < GameConfig.rankingData [7, 1]) {			
			GameConfig.playerUpRanking = UnityEngine.Random.Range (GameConfig.rankingData [7, 2], GameConfig.rankingData [7, 3]);			
		} else if (ranking >= GameConfig.rankingData [8, 0] && ranking < GameConfig.rankingData [8, 1]) {			
			GameConfig.playerUpRanking = UnityEngine.Random.Range (GameConfig.rankingData [8, 2], GameConfig.rankingData [8, 3]);			
		} else if (ranking >= GameConfig.rankingData [9, 0] && ranking < GameConfig.rankingData [9, 1]) {			
			GameConfig.playerUpRanking = UnityEngine.Random.Range (GameConfig.rankingData [9, 2], GameConfig.rankingData [9, 3]);			
		} else if (ranking >= GameConfig.rankingData [10, 0] && ranking < GameConfig.rankingData [10, 1]) {
			// Range(1, 1000) yields 1 to 999, so ranking 200 rises by 1 only when the draw is
			// below 200, 199 times in 999.
			if (UnityEngine.Random.Range (1, 1000) < ranking) {				
				GameConfig.playerUpRanking = 1;				
			} else {				
				GameConfig.playerUpRanking = 0;				
			}			
		}
		// A ranking that matches no band leaves playerUpRanking at its previous value.
		return GameConfig.playerUpRanking;
	}



	//检查网络连接
	public void CheckNetWorkConnected ()
	{
		GameConfig.isNetWork = true;//开发不需要网络
	}

	private void callback (bool isOk)
	{
		GameConfig.isNetWork = isOk;
		
		if (isOk) {//网络连通
			Debug.Log ("网络连接正常");
		} else {//网络未联通
			Debug.Log ("您的网络未链接，请稍候再试。");
		}
	}
}
