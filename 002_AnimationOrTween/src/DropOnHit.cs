using UnityEngine;

/// <summary>
/// Stays kinematic until anything hits it, then falls.
/// </summary>
public class DropOnHit : MonoBehaviour {

	// Use this for initialization
	void Awake () {

        rigidbody.isKinematic = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision collision)
    {
        rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
    }
}
