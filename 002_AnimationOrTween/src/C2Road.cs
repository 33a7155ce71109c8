/*
 * When the Player touches this road, distance measuring freezes first and then Failed is sent to
 * the Scene Manager.
 */
using UnityEngine;

public class C2Road : MonoBehaviour
{
	private SceneManager smInstance;
	
	void Start ()
	{
		smInstance = GameObject.Find("Scene Manager").GetComponent<SceneManager>();
	}
	
	void OnTriggerEnter(Collider col)
	{
	    if (col.tag == "Player")
		{
			C2Distance.measureFlag = false;
	        smInstance.SendMessage("Failed");
	    }
	}
}
