using UnityEngine;

public class DailyBonusUI : MonoBehaviour {
  

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Called through SendMessage; the panel is shown and hidden by scale rather than by
	/// activation.
	/// </summary>
	public void ShowUI()
	{
        this.transform.localScale = Vector3.one;
	}

	public void CloseUI()
	{
        TweenScale.Begin(this.gameObject, 0.1f, Vector3.zero);
	}
}
