/*
 * Drops a tree by turning on its rigidbody physics when the Player enters this trigger. It also
 * forwards non-Hurtless collisions as OnBodyCollision to a collider's parent whose name contains
 * moto, unless BodyCollision.ignoreCollision is set.
 */
using UnityEngine;

public class FallDown : MonoBehaviour {
    public GameObject Tree;
    private readonly int LEVEL_38 = 38;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update()
	{
        
	}

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Hurtless")
        {
            return;
        }

        if (collision.collider.transform.parent != null && collision.collider.transform.parent.name.Contains("moto") && !BodyCollision.ignoreCollision)
            collision.collider.transform.parent.SendMessage("OnBodyCollision", collision);
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.tag=="Player")
        {
            Tree.rigidbody.isKinematic = false;
            Tree.rigidbody.useGravity = true;
        }
    }
}
