// Stand-in for the NGUI interface kit: the widgets keep their text, sprite, colour and size (nothing
// is drawn); UIButton's sprites and enabled state; UIEventListener turns an OnClick message into
// its onClick delegate; the tweens move their value from "from" to "to" over their duration;
// UIButtonMessage sends its function to its target on a click; Localization reads the game's
// Resources/Localization.txt and tells every object of a language change with OnLocalize.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100, height = 100;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public void ResizeCollider()
	{
		Collider c = collider;
		if (c != null) c.size = new Vector3(width, height, c.size.z);
	}
}

public class UIButton : MonoBehaviour
{
	public Color defaultColor = Color.white, hover = Color.white, pressed = Color.white;
	GameObject _tweenTarget;
	string _normalSprite, _hoverSprite;

	public GameObject tweenTarget { get { return _tweenTarget ?? gameObject; } set { _tweenTarget = value; } }

	/// <summary>Sets the sprite the button shows.</summary>
	public string normalSprite
	{
		get { return _normalSprite; }
		set
		{
			_normalSprite = value;
			UISprite sprite = tweenTarget.GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}
	public string hoverSprite { get { return _hoverSprite; } set { _hoverSprite = value; } }

	/// <summary>Whether the button takes taps: its collider is on.</summary>
	public bool isEnabled
	{
		get { Collider c = collider; return enabled && (c == null || c.enabled); }
		set
		{
			Collider c = collider;
			if (c != null) c.enabled = value; else enabled = value;
		}
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	void OnClick() { if (onClick != null) onClick(gameObject); }

	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}
}

/// <summary>A button's message in the scene: on a click, sends functionName(the button) to target.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	/// <summary>
	/// A null target throws here. NGUI's UIButtonMessage falls back to sending to the button's own
	/// object when no target is set.
	/// </summary>
	void OnClick() { target.SendMessage(functionName, gameObject); }
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
}

public class UIScrollView : MonoBehaviour
{
	public bool canMoveHorizontally = true, canMoveVertically;
	/// <summary>
	/// This only moves the local position. NGUI's UIScrollView.MoveRelative also shifts the panel's
	/// clip offset by the opposite amount, so the visible content stays in view.
	/// </summary>
	public void MoveRelative(Vector3 relative) { transform.localPosition += relative; }
}

public class UIDrawCall
{
	public enum Clipping { None, SoftClip }
}

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping;
	public Transform cachedTransform { get { return transform; } }
	public GameObject cachedGameObject { get { return gameObject; } }
}

public class UICenterOnChild : MonoBehaviour
{
	public Transform centeredObject;
	/// <summary>
	/// This only records the target. NGUI's UICenterOnChild.CenterOn also springs the panel so that
	/// the target ends up in its centre.
	/// </summary>
	public void CenterOn(Transform target) { centeredObject = target; }
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, Mathf.Min(1f, strength * Time.unscaledDeltaTime));
		if ((transform.localPosition - target).magnitude < 0.01f) { transform.localPosition = target; enabled = false; }
	}
}

public static class NGUITools
{
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public Style style = Style.Once;
	public float duration = 1f;
	float factor;
	int direction = 1;

	protected abstract void Apply(float t);

	protected void Restart()
	{
		factor = 0f;
		direction = 1;
		enabled = true;
		if (duration <= 0f) { Apply(1f); enabled = false; }
	}

	void Update()
	{
		// NGUI's tweens run on real time, so a paused game still animates its interface.
		factor += direction * Time.unscaledDeltaTime / duration;
		if (style == Style.Once && factor >= 1f) { Apply(1f); enabled = false; return; }
		if (style == Style.Loop && factor >= 1f) factor -= 1f;
		if (style == Style.PingPong && (factor >= 1f || factor <= 0f)) { factor = Mathf.Clamp(factor, 0f, 1f); direction = -direction; }
		Apply(factor);
	}

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.style = Style.Once;
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Apply(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tp = Begin<TweenPosition>(go, duration);
		tp.from = go.transform.localPosition;
		tp.to = pos;
		tp.Restart();
		return tp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from, to;
	protected override void Apply(float t) { transform.localScale = Vector3.Lerp(from, to, t); }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale ts = Begin<TweenScale>(go, duration);
		ts.from = go.transform.localScale;
		ts.to = scale;
		ts.Restart();
		return ts;
	}
}

public class TweenRotation : UITweener
{
	public Quaternion from, to;
	protected override void Apply(float t) { transform.localRotation = Quaternion.Lerp(from, to, t); }
	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation tr = Begin<TweenRotation>(go, duration);
		tr.from = go.transform.localRotation;
		tr.to = rot;
		tr.Restart();
		return tr;
	}
}

public class TweenColor : UITweener
{
	public Color from, to;
	protected override void Apply(float t)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, t);
	}
	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tc = Begin<TweenColor>(go, duration);
		UIWidget w = go.GetComponent<UIWidget>();
		tc.from = w != null ? w.color : color;
		tc.to = color;
		tc.Restart();
		return tc;
	}
}

/// <summary>
/// Localised strings from the game's Resources/Localization.txt: a tab-separated table whose
/// first row names the languages after the key column. A missing key gives the key itself.
/// </summary>
public static class Localization
{
	static Dictionary<string, string[]> table;
	static string[] languages;
	static string current = "English";

	public static string language
	{
		get { return current; }
		set
		{
			if (current == value) return;
			current = value;
			foreach (GameObject g in Host.Live().Where(g => g.transform.parent == null).ToArray()) g.BroadcastMessage("OnLocalize");
		}
	}

	public static string Get(string key)
	{
		if (table == null)
		{
			TextAsset asset = (TextAsset)Resources.Load("Localization");
			string[] rows = asset.text.Replace("\r", string.Empty).Split('\n');
			languages = rows[0].Split('\t').Skip(1).ToArray();
			table = rows.Skip(1).Where(r => r.Contains('\t')).Select(r => r.Split('\t')).ToDictionary(r => r[0], r => r.Skip(1).ToArray());
		}
		string[] values;
		int i = Array.IndexOf(languages, current);
		return table.TryGetValue(key, out values) && i >= 0 && i < values.Length ? values[i].Replace("\\n", "\n") : key;
	}
}
