using UnityEngine;

/// <summary>
/// The game camera: follows its target from the side, catching up at damping times
/// deltaTimeFactor per second.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float height = 2f;
	public float damping = 3f;
	public float deltaTimeFactor = 1f;

	void LateUpdate()
	{
		if (!target)
		{
			return;
		}
		Vector3 wanted = target.position + new Vector3(distance, height, 0f);
		transform.position = Vector3.Lerp(transform.position, wanted, Mathf.Min(1f, damping * deltaTimeFactor * Time.deltaTime));
	}
}
