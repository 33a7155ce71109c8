/*
 * Each frame shows C1Counter.roundCnt against the target from challengeData row 0. Once the count
 * reaches the target, it stores the count as the challenge score and sends Finish.
 */
using UnityEngine;

public class C1Rule : MonoBehaviour
{
	private int finishRndSetting;
	private SceneManager smInstance;
	
	void Start ()
	{
		smInstance = GameObject.Find("Scene Manager").GetComponent<SceneManager>();
		this.finishRndSetting = (int)GameConfig.challengeData[0,0];
	}
	
	void Update ()
	{		
		smInstance.sceneLabel.text = C1Counter.roundCnt.ToString() + " / " + finishRndSetting.ToString();
		
		if(C1Counter.roundCnt >= finishRndSetting)
		{
			ChallengeMode.challengeScore = C1Counter.roundCnt;
			smInstance.SendMessage("Finish");
		}
	}
}
