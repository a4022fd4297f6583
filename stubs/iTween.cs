// A working replacement for the iTween animation library, with the calls the game scripts make: a tween
// is an iTween component on the tweened object that moves, scales or rotates it to or by the given values,
// at the given speed or over the given time, in game time, then sends "oncomplete" to "oncompletetarget",
// else to the object itself, and removes itself. Every ease is taken as linear.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tweens by adding an iTween component to the target: Launch stores the arguments with lowercased
/// names, the first Update after the delay reads the start and end values, and later frames lerp
/// until the tween loops or removes itself and sends the completion message.
/// </summary>
public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only linear exists, and no ease argument is read, whereas iTween offers many eases.
	/// </summary>
	public enum EaseType { linear }

	public enum LoopType { none, loop, pingPong }

	string m_strType;
	Hashtable m_args;
	bool m_bRunning;
	bool m_bPaused;
	float m_fElapsed;
	float m_fTime;
	Vector3 m_vecFrom;
	Vector3 m_vecTo;
	LoopType m_loop;

	/// <summary>Pairs of name and value; names are taken without regard to case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		// A trailing unpaired argument is silently dropped, whereas iTween logs an error and
		// returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "moveby", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, "shake", Hash("amount", amount, "time", time)); }

	/// <summary>Called every frame: eases the object a step towards the position, taking about the given time.</summary>
	public static void MoveUpdate(GameObject target, Vector3 position, float time)
	{
		Transform t = target.transform;
		t.position = Vector3.Lerp(t.position, position, time > 0 ? Time.deltaTime / time : 1);
	}

	public static void Pause() { foreach (iTween tween in All()) tween.m_bPaused = true; }
	public static void Resume() { foreach (iTween tween in All()) tween.m_bPaused = false; }

	static List<iTween> All()
	{
		List<iTween> list = new List<iTween>();
		foreach (GameObject go in Host.AllObjects()) list.AddRange(go.GetComponents<iTween>());
		return list;
	}

	static void Launch(GameObject target, string type, Hashtable args)
	{
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry e in args) clean[e.Key.ToString().ToLowerInvariant()] = e.Value;
		iTween tween = target.AddComponent<iTween>();
		tween.m_strType = type;
		tween.m_args = clean;
		tween.m_loop = clean.ContainsKey("looptype") ? (LoopType)Enum.Parse(typeof(LoopType), clean["looptype"].ToString(), true) : LoopType.none;
	}

	float Arg(string name, float fallback) { return m_args.ContainsKey(name) ? Convert.ToSingle(m_args[name]) : fallback; }

	Vector3 Current()
	{
		switch (m_strType)
		{
			case "scale": return transform.localScale;
			case "rotate": return transform.eulerAngles;
			default: return transform.position;
		}
	}

	Vector3 Target(Vector3 from)
	{
		string key = m_strType == "scale" ? "scale" : m_strType == "rotate" ? "rotation" : "position";
		if (m_strType == "moveby")
			return from + transform.rotation * new Vector3(Arg("x", 0), Arg("y", 0), Arg("z", 0));
		if (m_strType == "shake")
			return (Vector3)m_args["amount"];
		if (m_args.ContainsKey(key))
			return (Vector3)m_args[key];
		return new Vector3(Arg("x", from.x), Arg("y", from.y), Arg("z", from.z));
	}

	void Begin()
	{
		m_bRunning = true;
		m_vecFrom = Current();
		m_vecTo = Target(m_vecFrom);
		m_fTime = Arg("time", 1);
		if (m_args.ContainsKey("speed"))
		{
			float fSpeed = Arg("speed", 1);
			m_fTime = fSpeed > 0 ? Vector3.Distance(m_vecFrom, m_vecTo) / fSpeed : 0;
		}
	}

	void Apply(float t)
	{
		switch (m_strType)
		{
			case "scale":
				transform.localScale = Vector3.Lerp(m_vecFrom, m_vecTo, t);
				break;
			case "rotate":
				transform.eulerAngles = new Vector3(Mathf.LerpAngle(m_vecFrom.x, m_vecTo.x, t), Mathf.LerpAngle(m_vecFrom.y, m_vecTo.y, t), Mathf.LerpAngle(m_vecFrom.z, m_vecTo.z, t));
				break;
			case "shake":
				// Offsets are drawn at the full amount every frame, whereas iTween's shake fades
				// out.
				transform.position = t >= 1 ? m_vecFrom : m_vecFrom + new Vector3(UnityEngine.Random.Range(-m_vecTo.x, m_vecTo.x), UnityEngine.Random.Range(-m_vecTo.y, m_vecTo.y), UnityEngine.Random.Range(-m_vecTo.z, m_vecTo.z));
				break;
			default:
				transform.position = Vector3.Lerp(m_vecFrom, m_vecTo, t);
				break;
		}
	}

	void Update()
	{
		if (m_bPaused || m_args == null) return;
		m_fElapsed += Time.deltaTime;
		float fDelay = Arg("delay", 0);
		if (m_fElapsed < fDelay) return;
		if (!m_bRunning) { Begin(); m_fElapsed = fDelay; }
		float t = m_fTime > 0 ? (m_fElapsed - fDelay) / m_fTime : 1;
		if (t < 1) { Apply(t); return; }
		Apply(1);
		if (m_loop != LoopType.none)
		{
			if (m_loop == LoopType.pingPong) { Vector3 v = m_vecFrom; m_vecFrom = m_vecTo; m_vecTo = v; }
			else Apply(0);
			m_fElapsed = fDelay;
			return;
		}
		Destroy(this);
		if (m_args.ContainsKey("oncomplete"))
		{
			GameObject target = m_args["oncompletetarget"] as GameObject ?? gameObject;
			target.SendMessage((string)m_args["oncomplete"], m_args["oncompleteparams"]);
		}
	}
}
