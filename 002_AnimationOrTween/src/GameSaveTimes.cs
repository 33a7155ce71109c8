using UnityEngine;

public class GameSaveTimes : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Shows the stored save count once when the label starts.
		gameObject.GetComponent<UILabel>().text = GameDataManger.GetGameSaveTimes().ToString();
	}
}
