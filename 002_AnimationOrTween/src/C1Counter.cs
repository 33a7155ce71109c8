/*
 * Counts each entry into this trigger as a round. From the second round on, every
 * difficultyLevel-th round picks one of three board groups at random and drops that group's next
 * board: the board gets the crane2 material and the Hurtless tag, then gains a Rigidbody one
 * second later so physics makes it fall. Update keeps spinning the roller with torque until the
 * failed or challenge-over flag is set, then sets its max angular velocity to zero. roundCnt is
 * static so C1Rule can read it, and Start resets it for each run.
 */
using UnityEngine;
using System.Collections;

public class C1Counter : MonoBehaviour
{
    public GameObject roller;
	public GameObject[] part1;
	public GameObject[] part2;
	public GameObject[] part3;
	/// <summary>
	/// -1 means no start index has been chosen yet; a group's first pick sets a random start, and
	/// later picks walk forward until the end of the array.
	/// </summary>
	private int part1Seq = -1;
	private int part2Seq = -1;
	private int part3Seq = -1;
	private int part1Cnt=0,part2Cnt=0,part3Cnt=0;
	
	public static int roundCnt = 0;
	public Material crane2;
	private int difficultyLevel = 2;

	void Start ()
	{
		roundCnt = 0;
		roller.rigidbody.maxAngularVelocity = 2.5f;
		SmoothFollow sf_instance = GameObject.Find("Main Camera").GetComponent<SmoothFollow>();
		sf_instance.deltaTimeFactor = 1.0f;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(Failed.failedFlag || ChallengeOver.challengeOverFlag)
			return;
		
		++roundCnt;
		if(roundCnt >= 2 && roundCnt % difficultyLevel == 0)
		{
			//choose one sample
			int sample_choose = Random.Range(1,4);

			switch(sample_choose)
			{
			case 1:
				if(part1Seq == -1)
				{
					part1Seq = Random.Range(0, part1.Length-1);
				}
				if(part1Seq < part1.Length)
				{
					// Before round 5, each group may drop only one board.
					if(roundCnt < 5 && part1Cnt > 0)
					{
						return;
					}

					StartCoroutine(DropBoard(part1[part1Seq++]));
					++part1Cnt;
				}
				break;
			case 2:
				if(part2Seq == -1)
				{
					part2Seq = Random.Range(0, part2.Length-1);
				}
				if(part2Seq < part2.Length)
				{
					if(roundCnt < 5 && part2Cnt > 0)
					{
						return;
					}
					
					StartCoroutine(DropBoard(part2[part2Seq++]));
					++part2Cnt;
				}
				break;
			case 3:
				if(part3Seq == -1)
				{
					part3Seq = Random.Range(0, part3.Length-1);
				}
				if(part3Seq < part3.Length)
				{
					if(roundCnt < 5 && part3Cnt > 0)
					{
						return;
					}
					
					StartCoroutine(DropBoard(part3[part3Seq++]));
					++part3Cnt;
				}
				break;
			default:
				break;
			}
		}
	}
	
	IEnumerator DropBoard(GameObject go)
	{
		go.renderer.material = crane2;
		go.tag = "Hurtless";
		
		yield return new WaitForSeconds(1.0f);
		go.AddComponent<Rigidbody>();
	}
	
	void Update ()
	{
		if(!Failed.failedFlag && !ChallengeOver.challengeOverFlag)
		roller.rigidbody.AddTorque(-1000.0f,0.0f,0.0f);
		else
		roller.rigidbody.maxAngularVelocity = 0;
	}
}
