/*
 * Forwards this wheel's collision enter and exit to its parent's wheel handlers. Objects tagged
 * DisableJump are ignored, so touching them neither resets the jump count nor marks the bike
 * airborne.
 */
using UnityEngine;

public class WheelCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision collision)
    {
        if(collision.transform.tag != "DisableJump")
            transform.parent.SendMessage("OnWheelCollision", collision);
    }

    void OnCollisionExit(Collision collision)
    {
        if(collision.transform.tag != "DisableJump")
            transform.parent.SendMessage("OnWheelCollisionExit", collision);
    }
}
