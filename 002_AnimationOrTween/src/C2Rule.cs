/*
 * Each frame shows the measured distance against the target from challengeData row 1, both to two
 * decimals. Once the distance reaches the target, it sends Finish with the distance as the score;
 * 50 only holds until Start runs.
 */
using UnityEngine;

public class C2Rule : MonoBehaviour
{
	private SceneManager smInstance;
    private float targetDistance = 50.0f;

	void Start ()
	{
		smInstance = GameObject.Find("Scene Manager").GetComponent<SceneManager>();
		this.targetDistance  = GameConfig.challengeData[1,0];
	}

	void Update ()
	{		
		smInstance.sceneLabel.text = C2Distance.result.ToString("f2") + "m / " + targetDistance.ToString("f2") + "m";
		
		
		if( C2Distance.result >= targetDistance )
		{
			ChallengeMode.challengeScore = C2Distance.result;
			smInstance.SendMessage("Finish");
		}
	}
}
