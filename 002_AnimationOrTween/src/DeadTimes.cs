using UnityEngine;

public class DeadTimes : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Shows the stored death count once when the label starts.
		gameObject.GetComponent<UILabel>().text = GameDataManger.GetDeadTimes().ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
