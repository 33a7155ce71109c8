/*
 * Any collider entering this trigger sets the linked mover's direction and a random speed between
 * minSpeed and maxSpeed. The collider stays off for the first two seconds after Start.
 */
using UnityEngine;

public class C3SetMove : MonoBehaviour
{
	public C3Move moveObj;
	public C3Move.MoveDirection moveDirection = C3Move.MoveDirection.Forward;
	public float minSpeed = 1.0f;
	public float maxSpeed = 3.0f;
	
	void Start()
	{
		collider.enabled = false;
		Invoke("SetCollierEnable",2.0f);
	}
	
	void SetCollierEnable()
	{
		collider.enabled = true;
	}
	
	void OnTriggerEnter(Collider col)
	{
	    moveObj.direction = this.moveDirection;
		moveObj.speed = Random.Range(this.minSpeed, this.maxSpeed);
	}
}
