/*
 * Pauses the Scene Manager's PlayTime while the tip is shown; a click resumes it and destroys the
 * tip.
 */
using UnityEngine;

public class SkillTip : MonoBehaviour
{
	
	private PlayTime pt;
	
	void Start()
	{
		GameObject sceneManager = GameObject.Find ("Scene Manager");
		
		if (sceneManager != null) {	
			
			pt = sceneManager.GetComponent<PlayTime> ();
			
			if (pt != null) {
				pt.SetPauseEx (true);
			}
		}
		
	}
	
	void OnClick ()
	{
		if (pt != null) {
			pt.SetPauseEx (false);
		}
		Destroy (gameObject);
	}
}
