/*
 * Shows unlocked motos as a one-decimal percentage of the configured total.
 */
using UnityEngine;

public class UnLockMotoCount : MonoBehaviour {
	void Start () {
		gameObject.GetComponent<UILabel>().text = (((float)GameDataManger.GetUnLockMotoCount() / GameConfig.motoCount) * 100).ToString("0.0") + "%";
	}
}
