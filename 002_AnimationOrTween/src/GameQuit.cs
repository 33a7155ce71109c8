using UnityEngine;

public class GameQuit : MonoBehaviour {

	private GameObject btnYes;

	private GameObject btnNo;

	// Use this for initialization
	void Awake () {
		//获得“是”按钮的对象,绑定按下“是”按钮的回调函数
		btnYes = this.transform.FindChild("ButtonYes").gameObject;
		UIEventListener.Get(btnYes).onClick = onClickYesButton;

		//获得“否”按钮的对象,绑定按下“否”按钮的回调函数
		btnNo = this.transform.FindChild("ButtonNo").gameObject;
		UIEventListener.Get(btnNo).onClick = onClickNoButton;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// 按下“是”按钮的回调函数
	void onClickYesButton(GameObject obj)
	{
		Application.Quit (); //退出游戏
	}
	
	// 按下“否”按钮的回调函数
	void onClickNoButton(GameObject obj)
	{
		// The dialog is hidden by moving it off screen, not by deactivating it.
		this.transform.localPosition = new Vector3 (0f, -800f, 0f);  //弹出面板下移消失
	}
}
