/*
 * When the Player enters, moves the slice 168.46 units back along its local z, broadcasts
 * SetBoardsMove so the boards under it pick new motions, and disables this trigger. SetBoardsMove
 * turns the trigger back on when that message reaches this object.
 */
using UnityEngine;

public class C2MoveTrigger : MonoBehaviour
{
    public GameObject slice;
	public Collider trigger;
	
	void OnTriggerEnter(Collider col)
	{
	    if (col.tag == "Player" )
		{
	        slice.transform.Translate(new Vector3(0.0f,0.0f,-168.46f));
	        //each child object should set boardMove script
			slice.BroadcastMessage("SetBoardsMove");
			trigger.enabled = false;
	    }
	}
	
	public void SetBoardsMove()
	{
	    trigger.enabled = true;
	}
}
