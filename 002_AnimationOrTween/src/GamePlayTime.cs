using UnityEngine;
using System;

public class GamePlayTime : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Hours count on past a day; for example, 90000 s shows as 25:00:00.
		TimeSpan t = TimeSpan.FromSeconds(GameDataManger.GetGamePlayTime());
		gameObject.GetComponent<UILabel>().text = string.Format("{0:00}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
