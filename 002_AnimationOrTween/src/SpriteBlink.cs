using UnityEngine;

public class SpriteBlink : MonoBehaviour
{
    public float interval;
    private float t;
    private UISprite sprite;

	void Start () 
    {
        sprite = GetComponent<UISprite>();
        t = 0f;
	}


	void Update () 
    {
        t += Time.deltaTime;

        if (t >= interval)
        {
            t = 0f;
            sprite.enabled = !sprite.enabled;
        }
	}
}
