// Stand-in for the iTween animation library: ScaleTo tweens the scale over the time, ShakePosition
// shakes the object by up to the amount and then puts it back, FloatUpdate eases a value toward its
// target each frame.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 amount, origin;
	float left;

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		TweenScale.Begin(target, time, scale);
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		iTween shake = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		if (shake.left <= 0f) shake.origin = target.transform.localPosition;
		shake.amount = amount;
		shake.left = time;
	}

	public static float FloatUpdate(float currentValue, float targetValue, float speed)
	{
		return currentValue + (targetValue - currentValue) * speed * Time.deltaTime;
	}

	void Update()
	{
		if (left <= 0f) return;
		left -= Time.deltaTime;
		transform.localPosition = left > 0f
			? origin + new Vector3(amount.x * Random.Range(-1f, 1f), amount.y * Random.Range(-1f, 1f), amount.z * Random.Range(-1f, 1f))
			: origin;
	}
}
