// A small working replacement for the parts of the NGUI interface kit that the game scripts call: widgets
// that hold their values, tweens that run from when they are enabled, and NGUITools.AddChild.
// NGUI's own event system is the host's part: it delivers a click as SendMessage("OnClick").
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;

	public float alpha { get { return color.a; } set { color.a = Mathf.Clamp01(value); } }
}

public class UISprite : UIWidget
{
	float m_fFillAmount = 1;

	public string spriteName = string.Empty;

	public float fillAmount { get { return m_fFillAmount; } set { m_fFillAmount = Mathf.Clamp01(value); } }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UITexture : UIWidget { }

public class UIButton : MonoBehaviour
{
	public string normalSprite = string.Empty;
}

public class UISlider : MonoBehaviour
{
	float m_fValue;

	public float value { get { return m_fValue; } set { m_fValue = Mathf.Clamp01(value); } }
}

/// <summary>Sound is not rebuilt: Play is accepted and makes no sound.</summary>
public class UIPlaySound : MonoBehaviour
{
	public void Play() { }
}

public class UICamera : MonoBehaviour
{
	/// <summary>The camera whose event is being handled; the host sets it when it delivers one.</summary>
	public static Camera currentCamera;
}

public static class RealTime
{
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

public class EventDelegate
{
	public delegate void Callback();

	Callback m_callback;

	public EventDelegate(Callback call) { m_callback = call; }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate del in list.ToArray()) del.m_callback();
	}
}

public static class NGUITools
{
	/// <summary>Instantiates the prefab under the parent, at its origin, on its layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}
}

/// <summary>
/// A tween runs in real time from when it is enabled: it waits its delay, moves its value from "from" to
/// "to" over its duration, then turns itself off and calls its onFinished delegates. Play restarts it.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	float m_fStartTime;
	bool m_bBegun;

	public float delay;
	public float duration = 1;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	void OnEnable() { m_bBegun = false; }

	void Update()
	{
		if (!m_bBegun)
		{
			m_bBegun = true;
			m_fStartTime = Time.realtimeSinceStartup + delay;
		}
		if (Time.realtimeSinceStartup < m_fStartTime) return;
		float fFactor = duration > 0 ? (Time.realtimeSinceStartup - m_fStartTime) / duration : 1;
		Sample(Mathf.Clamp01(fFactor));
		if (fFactor >= 1)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	public void Play()
	{
		m_bBegun = false;
		Sample(0);
		enabled = true;
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor)); }
}

public class TweenAlpha : UITweener
{
	public float from = 1;
	public float to = 1;

	protected override void Sample(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = Mathf.Lerp(from, to, factor);
	}
}
