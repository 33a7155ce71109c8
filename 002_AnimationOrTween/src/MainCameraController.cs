/*
 * Rotates this object from mouse input each frame, in the mode set by axes. Pitch is kept in
 * rotationY and clamped, while yaw is read back from the current angles.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MainCameraController : MonoBehaviour {
	
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    public RotationAxes axes = RotationAxes.MouseXAndY;
	/// <summary>
	/// Pitch is accumulated here rather than read from localEulerAngles, which Unity reports in
	/// 0..360, so the clamp to minimumY..maximumY works on signed values.
	/// </summary>
	private float rotationY = 0f;
		
	public float sensitivityX = 15F;
    public float sensitivityY = 15F;

    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -60F;
    public float maximumY = 60F;


    void Update ()
    {
		if (axes == RotationAxes.MouseXAndY)
        {
            float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
			
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
            // Pitch is negated so that a positive Mouse Y input tilts the view upward, since a
            // positive X rotation in Unity pitches down.
            transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
        }
        else if (axes == RotationAxes.MouseX)
        {
            transform.Rotate(0, Time.deltaTime * sensitivityX, 0);
        }
        else
        {
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);

            transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
        }
    }
	
    void Start ()
    {
		// Stops physics from rotating the body, so only this script sets its rotation.
		if(rigidbody)
			rigidbody.freezeRotation = true;
    }
}
