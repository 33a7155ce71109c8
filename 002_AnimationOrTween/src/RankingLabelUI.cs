/*
 * Keeps a label showing the player's ranking by subscribing to GameDataManger.RankingChangeEvent
 * in Start and unsubscribing in OnDestroy, then requests one ranking increase.
 */
using UnityEngine;

public class RankingLabelUI : MonoBehaviour
{
	public UILabel  RankingLabel;
	
	void Start ()
	{
		rce = new GameDataManger.RankingChangeEventHandler (SetRankingLabel);
		// The handler is kept in a field so OnDestroy removes the same delegate.
		GameDataManger.RankingChangeEvent += rce;
		Debug.Log (GameConfig.isNetWork);
		GameDataManger.IncreaseRanking ();
	}
	
	public void SetRankingLabel (int ranking)
	{
		Debug.Log (ranking);
		// With no network, dashes are shown instead of the number.
		if (this.RankingLabel != null) {
			if (GameConfig.isNetWork) {
				this.RankingLabel.text =    ranking.ToString ();
			} else {
				Debug.Log ("没网络:" + ranking);
				this.RankingLabel.text =    "------";
			}
		}
		
	}
	
	private GameDataManger.RankingChangeEventHandler rce;
	
	void OnDestroy ()
	{
		GameDataManger.RankingChangeEvent -= rce;
	}
}
