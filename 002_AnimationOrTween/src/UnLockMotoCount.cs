using UnityEngine;

public class UnLockMotoCount : MonoBehaviour {
	void Start () {
		// Divides by a fixed total of 3, so two unlocked bikes show "66.7%".
		gameObject.GetComponent<UILabel>().text = (((float)GameDataManger.GetUnLockMotoCount() / 3) * 100).ToString("0.0") + "%";
	}
}
