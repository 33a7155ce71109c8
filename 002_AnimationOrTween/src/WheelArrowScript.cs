/*
 * Looks for the named wheel segment. Each frame while a target name is set, an upward ray of 10
 * units that hits an object with that name marks it found and stores it in the static chosenGo,
 * which WheelControl.GetItem reads. ClearTarget and SetTargetName both reset the found state.
 */
using UnityEngine;
using System;

public class WheelArrowScript : MonoBehaviour
{
	private bool targetFound;
	private string targetName = "invalid";
	
	public static GameObject chosenGo = null;
	
	// Use this for initialization
	void Start ()
	{
		WheelArrowScript.chosenGo = null;
	}
	
	// Update is called once per frame
	void Update ()
	{
		RaycastHit aim;
		if(targetName != "invalid" &&  Physics.Raycast(transform.position, Vector3.up, out aim, 10.0f) && aim.collider.gameObject.name == targetName )
		{
			targetFound = true;
			WheelArrowScript.chosenGo = aim.collider.gameObject;
			Debug.Log("Target Found");
		}
	}
	
	public void SetTargetName(String name)
	{
		Debug.Log(name);
		targetName = name;
		targetFound = false;
	}
	public bool TargetFound(){return targetFound;}
	
	public void ClearTarget()
	{
		targetName = "invalid";
		targetFound = false;
	}
}
