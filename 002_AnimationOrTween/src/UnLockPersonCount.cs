/*
 * Shows unlocked persons as a one-decimal percentage of outfit count, set once.
 */
using UnityEngine;

public class UnLockPersonCount : MonoBehaviour {
	void Start () {
		gameObject.GetComponent<UILabel>().text = (((float)GameDataManger.GetUnLockPersonCount() / GameConfig.outfitCount) * 100).ToString("0.0") + "%";
	}
	void Update () {
	
	}
}
