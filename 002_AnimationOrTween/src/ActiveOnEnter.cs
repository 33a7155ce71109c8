using UnityEngine;

/// <summary>
/// Hides its objects at start and shows them when the player enters the trigger.
/// </summary>
public class ActiveOnEnter : MonoBehaviour {

    public GameObject[] objects;

	// Use this for initialization
	void Start () {

        // Any null entry in objects throws here and again in OnTriggerEnter.
        foreach (GameObject obj in objects)
        {
            obj.SetActive(false);
        }

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider col)
    {

        if (col.tag == "Player")
        {
            foreach (GameObject obj in objects)
            {
                obj.SetActive(true);
            }
        }
    }
}
