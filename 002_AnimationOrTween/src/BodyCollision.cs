using UnityEngine;

/// <summary>
/// Forwards body hits to the controller two levels up, skipping harmless objects.
/// </summary>
public class BodyCollision : MonoBehaviour {

    public static bool ignoreCollision = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision collision)
    {
        // Colliders tagged "Hurtless" never count as a crash.
        if (collision.collider.tag == "Hurtless" )
            return;

        // Set ignoreCollision to stop crash checks globally; it is static, so it stays set across
        // instances.
        if (ignoreCollision == false)
            transform.parent.parent.SendMessage("OnBodyCollision", collision);
    }
}
