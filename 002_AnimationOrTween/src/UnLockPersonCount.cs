using UnityEngine;

public class UnLockPersonCount : MonoBehaviour {
	void Start () {
		// Divides by a fixed total of 3, so one unlocked rider shows "33.3%".
		gameObject.GetComponent<UILabel>().text = (((float)GameDataManger.GetUnLockPersonCount() / 3) * 100).ToString("0.0") + "%";
	}
	void Update () {
	
	}
}
