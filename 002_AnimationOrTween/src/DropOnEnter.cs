/*
 * Holds the listed objects' rigidbodies kinematic from start, then releases them to fall under
 * gravity when the player enters this trigger. Every listed object needs a rigidbody.
 */
using UnityEngine;

public class DropOnEnter : MonoBehaviour {

    public GameObject[] objects;

	// Use this for initialization
	void Start () {

        foreach (GameObject obj in objects)
        {
            obj.rigidbody.isKinematic = true;
        }

	}

    void OnTriggerEnter(Collider col)
    {

        if (col.tag == "Player")
        {
            foreach (GameObject obj in objects)
            {
                obj.rigidbody.isKinematic = false;
                obj.rigidbody.useGravity = true;
            }
        }
    }
}
