/*
 * Each frame shows the static collected-item count against the target from challengeData row 2.
 * Once the count reaches the target, it sends Finish with the count as the score; Start zeroes the
 * count for a new run.
 */
using UnityEngine;

public class C3Rule : MonoBehaviour
{
	public static int getItemCnt = 0;
	
	private SceneManager smInstance;
	
	private int itemCnt2Win = 10;
	
	void Start ()
	{
		smInstance = GameObject.Find("Scene Manager").GetComponent<SceneManager>();
		getItemCnt = 0;
		itemCnt2Win = (int)GameConfig.challengeData[2,0];
	}
	
	void Update ()
	{
		smInstance.sceneLabel.text = getItemCnt.ToString() + " / " + itemCnt2Win.ToString() ;
		
		if(getItemCnt >= itemCnt2Win)
		{
			ChallengeMode.challengeScore = getItemCnt;
			smInstance.SendMessage("Finish");
		}
	}
}
