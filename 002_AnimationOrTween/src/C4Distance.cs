/*
 * While measureFlag is true, the label shows the live z gap between the point and the bike body,
 * clamped to zero when the bike is level with the point or past it. The first Player entry into
 * this trigger freezes that gap into result and clears the flag, which C4Rule watches to judge the
 * run.
 */
using UnityEngine;

public class C4Distance : MonoBehaviour
{
	public static bool measureFlag = true;
	
	private SceneManager smInstance;
	private GameObject motoObj;
	
	public GameObject point;
	public static float result;
	
	void Start ()
	{
		measureFlag = true;
		result = 0.0f;
		smInstance = GameObject.Find("Scene Manager").GetComponent<SceneManager>();
		motoObj = smInstance.GetMotoObj();
	}
	
	private float GetDistance()
	{
		float diff = this.point.transform.position.z - motoObj.GetComponent<Motorcycle_Controller>().body.position.z;
		
		return (diff < float.Epsilon) ? 0.0f : diff;
		
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (measureFlag && col.tag == "Player")
		{
			measureFlag = false;
			result = GetDistance();
		}
	}
	
	void Update ()
	{
		smInstance.sceneLabel.text = ((measureFlag)? GetDistance().ToString("f2"): result.ToString("f2")) + "m";
	}
}
