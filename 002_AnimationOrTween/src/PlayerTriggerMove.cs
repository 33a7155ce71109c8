using UnityEngine;

public class PlayerTriggerMove : MonoBehaviour {
	public GameObject trigger;

	/// <summary>
	/// 触发器 移动
	/// </summary>
	/// <param name="button">Button.</param>
	void Move(GameObject button) {
		// Copies only the local position, so the trigger lands on the button only when both share
		// the same parent space.
		trigger.transform.localPosition = button.transform.localPosition;
	}

	/// <summary>
	/// 触发器 移动到指定位置
	/// </summary>
	/// <param name="pos">Position.</param>
	public void Move(Vector3 pos) {
		trigger.transform.localPosition = pos;
	}
}
