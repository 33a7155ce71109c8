/*
 * Finds every object tagged SceneButton at Awake, caches its UIButton and routes its clicks to
 * ButtonClick, which logs only enabled buttons.
 */
using UnityEngine;

public class SceneSelectUI : MonoBehaviour
{

	private GameObject[] SceneButton;
	/// <summary>
	/// Fixed at six, so more than six tagged buttons make Init throw IndexOutOfRangeException.
	/// </summary>
	private UIButton[] SceneButtonComponent = new UIButton[6];

	void Awake ()
	{
		Init ();
	}

	// Use this for initialization
	void Start ()
	{}
	
	// Update is called once per frame
	void Update ()
	{}
	
	void ButtonClick (GameObject button)
	{
		if (button.GetComponent<UIButton> ().enabled) {
			print ("button:" + button.name);
		}
	}

	void Init ()
	{
		SceneButton = GameObject.FindGameObjectsWithTag ("SceneButton");
		int SceneButtonNum = SceneButton.Length;

		for (int i = 0; i < SceneButtonNum; i++) {
			SceneButtonComponent [i] = SceneButton [i].GetComponent<UIButton> ();                 
			UIEventListener.Get (SceneButton [i]).onClick = ButtonClick;
		}
		
	}


}
