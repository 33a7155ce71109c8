/*
 * At start this sets whether layers 8 and 9 collide, based on harmless. A player entering the
 * trigger runs DoExplode.
 */
using UnityEngine;

public class Explode : MonoBehaviour {

    public float pow;
    public Transform bombObject;

    public bool harmless = true;

    public static GameObject controllee;

    private bool disabled;

	// Use this for initialization
	void Start () {

        if (harmless)
        {
            Physics.IgnoreLayerCollision(8, 9);
        }
        else
        {
            Physics.IgnoreLayerCollision(8, 9, false);
        }
	}

    /// <summary>
    /// The first call scales bombObject by pow and sends SpawnRing to this object's components, so
    /// pow 2 turns scale 1 into 2. Any later call destroys bombObject instead.
    /// </summary>
    void DoExplode()
    {
        if (!disabled)
        {
            disabled = true;
            Debug.Log("Fire in the hole");

            bombObject.localScale = bombObject.localScale * pow;
            
            gameObject.SendMessage("SpawnRing");
        }
        else
        {
            Destroy(bombObject.gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Player")
        {
            DoExplode();
        }
    }
}
