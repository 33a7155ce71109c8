/*
 * Slides the object along its local y at speed units per second, with the sign taken from
 * direction, only while PlayTime counts time.
 */
using UnityEngine;

public class C3Move : MonoBehaviour
{
	public enum MoveDirection{Backward = -1, Forward = 1};
	public MoveDirection direction = MoveDirection.Forward;
	
	public float speed = 1.0f;
	
	// Update is called once per frame
	void Update ()
	{
		if(PlayTime.isCountingTime)
		transform.Translate( new Vector3(0,(int)direction,0) * Time.deltaTime * speed );
	}
}
