/*
 * Reports failure to the Scene Manager object, found by name at Start, when a Player-tagged
 * collider leaves this trigger.
 */
using UnityEngine;

public class C1Roller : MonoBehaviour
{
    private GameObject _sceneManager;

	void Start ()
	{
	    _sceneManager = GameObject.Find("Scene Manager");
	}

    void OnTriggerExit(Collider col)
	{
        if (col.tag == "Player")
		{
            Debug.Log("Quit");
            _sceneManager.SendMessage("Failed");
        }
    }
}
