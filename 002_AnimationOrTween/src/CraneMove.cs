/*
 * Slides this object back along local z by moveDistance over moveTime seconds. It happens once,
 * the first time the player enters its trigger.
 */
using UnityEngine;

public class CraneMove : MonoBehaviour {
    
    public float moveDistance;
    public float moveTime;

    /// <summary>
    /// Cleared before the first move, so later player entries do not start another tween from the
    /// new position.
    /// </summary>
    private bool moveFlag=true;

	// Use this for initialization
	void Start () {
	
	}

    void Move()
    {
        TweenPosition.Begin(gameObject, moveTime, transform.localPosition+new Vector3(0,0,-moveDistance));
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Debug.Log("ASS");
            if (moveFlag)
            {
                moveFlag = false;
                Move();
            }
        }
    }
}
