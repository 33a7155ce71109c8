/*
 * Spins a prize wheel and picks its prizes. At Start the rigidbody is locked in place and given
 * the still drag and a 10 rad/s cap, and ProcessWheelItems lays each child's dropRate end to end
 * as ranges. Update applies constant torque and eases angular drag toward 40 while rolling or 60
 * once stopped, so Roll lets the wheel speed up and Stop lets it slow down. 1.1 seconds after
 * Stop, GetItem grants the segment WheelArrowScript last saw and shows a tip.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[RequireComponent (typeof(Rigidbody))]
public class WheelControl : MonoBehaviour
{
	public class Range
	{
		private float f;
		private float t;
		public String n;
		
		public Range(float from, float to,String name)
		{
			f=from;
			// A to value below from is raised to from, which makes an empty range that matches
			// nothing.
			t=(to < from) ? from : to;
			n=name;
		}
		
		public bool InRange(float value)
		{return value >= f && value < t;}
	}
	
	private bool stopFlag;
	private List<Range> wheelItemList;
	private float maxRandomNum; 		

	private float ProcessWheelItems()
	{
		//preprocess
		wheelItemList = new List<Range>();
		float total = 0.0f;
		foreach(Transform child in transform)
		{
			WheelItem item = child.GetComponent<WheelItem>();
			if(item != null)
			{
				// Example: rates 10, 30 and 60 give [0,10), [10,40) and [40,100), with a total of
				// 100.
				Range range = new Range(total, item.dropRate + total, child.name);
				wheelItemList.Add(range);
				total += item.dropRate;
			}
		}
		maxRandomNum = total;
		
		return total;
	}
	

	public String GenerateGambleResult()
	{
		//get rand
		if(PlayerGameStatusSys.GetBool(GameKey.FirstSpin.ToString(), true))
		{
			PlayerGameStatusSys.SetBool(GameKey.FirstSpin.ToString(),false);
			PlayerGameStatusSys.Flush();
			return "Item2";
		}
		
		float rand;
		do{
			rand = UnityEngine.Random.Range(0.0f, maxRandomNum);
		}while(rand == maxRandomNum && maxRandomNum > 0);
		
		foreach(Range range in wheelItemList)
		{
			if(range.InRange(rand))
			{
				return range.n;
			}
		}
		return null;
	}
	
	// Use this for initialization
	void Start ()
	{
		rigidbody.useGravity = false;
		rigidbody.isKinematic = false;
		rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
		rigidbody.maxAngularVelocity = 10.0f;
		rigidbody.angularDrag = stillAngularDrag;
		stopFlag = true;
		
		ProcessWheelItems();
	}
	
	public void Roll()
	{
		Debug.Log("Roll");
		rigidbody.angularDrag = float.Epsilon;
		stopFlag = false;
	}
	public void Stop()
	{
		Debug.Log("Stop");
		stopFlag = true;
		Invoke("GetItem",1.1f);
	}
	
	public void GetItem()
	{
		Debug.Log(WheelArrowScript.chosenGo.name);
		WheelArrowScript.chosenGo.GetComponent<WheelItem>().GetItem();
		
		GameObject challengeBonusPrompt = GameObject.Find("ChallangeBonusPrompt");
		
		if(challengeBonusPrompt != null)
		{
			ChallengeBonusPrompt cbp = challengeBonusPrompt.GetComponent<ChallengeBonusPrompt>();
			if(cbp != null)
			{
				cbp.ShowTip("ChallangeBonusPrompt", WheelArrowScript.chosenGo);
			}
		}
	}	

	private float slowAngularDrag = 40.0f;
	private float stillAngularDrag = 60.0f;
	
	// Update is called once per frame
	void Update ()
	{
		rigidbody.AddTorque(new Vector3(0,0,-200),ForceMode.Force);
		
		if(!stopFlag)
		{
			rigidbody.angularDrag = iTween.FloatUpdate(rigidbody.angularDrag,slowAngularDrag,0.7f);
		}
		else
		{
			rigidbody.angularDrag = iTween.FloatUpdate(rigidbody.angularDrag,stillAngularDrag,6.1f);
		}
	}
}
