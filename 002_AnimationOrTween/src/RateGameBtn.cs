/*
 * On click, pops the rate panel open by tweening its scale to one over 0.3 seconds.
 */
using UnityEngine;

public class RateGameBtn : MonoBehaviour
{
	
	public GameObject rateGameUI;

	void OnClick()
	{
			iTween.ScaleTo(rateGameUI,Vector3.one,0.3f);
	}	
}
