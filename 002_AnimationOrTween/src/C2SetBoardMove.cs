/*
 * Gives a board a random motion each time SetBoardsMove runs, both at Awake and whenever a
 * broadcast asks for it. Each time, it first restores the transform saved at Awake. It then either
 * ping-pongs the local position between 4.1 forward and 3.3 back along z, or shrinks the y scale
 * to 0.6 and ping-pongs 1.1 up and down along y, or leaves the board still. Each call also
 * replaces any coin it spawned earlier with a new one at a 20 percent chance. The transform must
 * be captured before the first SetBoardsMove, since every reset goes back to those values.
 */
using UnityEngine;

[RequireComponent(typeof(TweenPosition))]
public class C2SetBoardMove : MonoBehaviour
{
	private Vector3 defaultPos;
	private Quaternion defaultRotation;
	private Vector3 defaultScale;
	private GameObject spawnedObj = null;
	private bool rotateFlag = false;
	private static string itemPath = "QuestItems/CM_Goldcoin";
	
    void Awake()
	{
		defaultPos = transform.localPosition;
		defaultRotation = transform.localRotation;
		defaultScale = transform.localScale;
		
		SetBoardsMove();
	}
    
	void SpawnGoldCoin(float spawnRate)
	{
		// Destroys the old coin first so it does not linger after the board's motion is redrawn.
		if(spawnedObj != null)
		{
			Destroy(spawnedObj);
		}
		
		float rand = Random.RandomRange(1.0f,100.0f);
		// rand lies between 1 and 100, so a spawnRate of 20 spawns on about a fifth of calls, 0
		// never spawns, and 100 always does.
		if(spawnRate >= rand)
		{
			spawnedObj = Instantiate(Resources.Load(itemPath),transform.position,Quaternion.Euler(-90,180,0)) as GameObject;
			spawnedObj.transform.Translate(new Vector3(0.0f, -1.87f, 0.5f));
		}
	}
	
	public void SetBoardsMove()
	{
		int style = Random.Range(1,4);
		switch(style)
		{
		case 1:
			SetBoardMoveHorizontal(Random.Range(5.0f,6.0f));
			break;
		case 2:
			SetBoardMoveVertical(Random.Range(3.0f,4.5f));
			break;
		case 3:
			break;
		default:
			Debug.Log(style);
			break;
		}
		
		//spwan a gold coins
		SpawnGoldCoin(20.0f);
	}
	
	void SetBoardDefault()
	{
		//reset board
		transform.localPosition = defaultPos;
		transform.localRotation = defaultRotation;
		transform.localScale = defaultScale;
		
		gameObject.GetComponent<TweenPosition>().enabled = false;
		rigidbody.isKinematic = true;
		rigidbody.constraints = RigidbodyConstraints.None;
		rotateFlag = false;
	}
	
	
	void SetBoardMoveVertical(float time)
	{
		SetBoardDefault();
		
		//setup tweenposition
		TweenPosition tp = gameObject.GetComponent<TweenPosition>();
		
		// Both ends start at the saved position, so only z differs and the board swings around its
		// resting point.
		tp.from = tp.to = defaultPos;
		tp.from.z =  defaultPos.z + 4.1f;
		tp.to.z = defaultPos.z - 3.3f;
		tp.duration =  time;
		tp.style = UITweener.Style.PingPong;
		
		tp.enabled = true;
	}
	
	void SetBoardMoveHorizontal(float time)
	{
		SetBoardDefault();
		transform.localScale = new Vector3(defaultScale.x, defaultScale.y * 0.6f, defaultScale.z);
		
		//setup tweenposition
		TweenPosition tp = gameObject.GetComponent<TweenPosition>();
		
		tp.from = tp.to = defaultPos;
		tp.from.y = defaultPos.y + 1.1f;
		tp.to.y = defaultPos.y - 1.1f;
		tp.duration =  time;
		tp.style = UITweener.Style.PingPong;
		
		tp.enabled = true;
	}
	
	void SetBoardMoveRotate(float maxAngularVelocity)
	{
		SetBoardDefault();
		rigidbody.isKinematic = false;
		rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		
		rigidbody.maxAngularVelocity = maxAngularVelocity;
		
		rotateFlag = true;
	}
	
	void Update ()
	{
	}
}
