/*
 * Once C4Distance stops measuring, compares the frozen distance with the target from challengeData
 * row 3. It sends Finish with the distance as the score when the target is reached, and Failed
 * otherwise; this repeats every frame after that.
 */
using UnityEngine;

public class C4Rule : MonoBehaviour
{
	private SceneManager smInstance;
	private float targetDistance = 12.0f;
	
	void Start ()
	{
		smInstance = GameObject.Find("Scene Manager").GetComponent<SceneManager>();
		targetDistance = GameConfig.challengeData[3,0];
	}
	
	void Update ()
	{
		if(C4Distance.measureFlag == false)
		{
			if( C4Distance.result >= targetDistance )
			{
				ChallengeMode.challengeScore = C4Distance.result;
				smInstance.SendMessage("Finish");
			}else{
				smInstance.SendMessage("Failed");
			}
		}
	}
}
