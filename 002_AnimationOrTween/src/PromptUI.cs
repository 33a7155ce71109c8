/*
 * Shows a text prompt that destroys itself liftTime seconds after Start; the static
 * promptInstanceFlag stays true from Start until then.
 */
using UnityEngine;

public class PromptUI : MonoBehaviour {	
	public static bool promptInstanceFlag=false;
	
	public UILabel label;
	
	public float liftTime=3f;

	// Use this for initialization
	void Start () {	
		promptInstanceFlag=true;
		Invoke("DestroySelf",liftTime);
	
	}
	
	public void SetPromptText(string text)
	{
		label.text=text;
	}
	
	
	void DestroySelf()
	{
		promptInstanceFlag=false;
		Destroy(gameObject);	
	}
}
