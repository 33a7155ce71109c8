/*
 * While the static measureFlag stays true, measures how far the bike body is behind the point
 * object along z and publishes it in the static result for C2Rule. C2Road clears the flag, which
 * freezes the value.
 */
using UnityEngine;

public class C2Distance : MonoBehaviour
{
	public static bool measureFlag = true;
	
	private SceneManager smInstance;
	private GameObject motoObj;
	
	public GameObject point;
	public static float result;
	
	void Start ()
	{
		smInstance = GameObject.Find("Scene Manager").GetComponent<SceneManager>();
		motoObj = smInstance.GetMotoObj();
		measureFlag = true;
		result = 0.0f;
	}
	
	private float GetDistance()
	{
		float diff = this.point.transform.position.z - motoObj.GetComponent<Motorcycle_Controller>().body.position.z;
		
		return (diff < float.Epsilon) ? 0.0f : diff ;
		
	}
	
	void Update ()
	{
		if(measureFlag)
		{
			result = GetDistance();
		}
	}
}
