// Stand-in for the engine's (UnityEngine's) object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, keeping the rules the game scripts rely on: a tree of objects, messages to
// scripts, Instantiate copying a whole tree, Destroy at the end of the frame and destroyed objects
// comparing equal to null. The frame loop that calls the scripts is Host, in Runtime.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_strName = string.Empty;
		internal bool m_bDestroyed;

		public virtual string name { get { return m_strName; } set { m_strName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_bDestroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool bA = IsNull(a), bB = IsNull(b);
			if (bA || bB) return bA && bB;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		/// <summary>
		/// Gives the bare name, where the engine appends the type in brackets, as in "Cube
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }

		/// <summary>Copies a GameObject's tree; the scripts instantiate nothing else.</summary>
		public static Object Instantiate(Object original) { return Host.Clone((GameObject)original); }

		/// <summary>
		/// Both overloads cast to GameObject, so passing a component fails here, whereas the engine
		/// copies the component's object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = Host.Clone((GameObject)original);
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}

		/// <summary>Removes the object at the end of the frame, or t seconds of game time later.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			Host.s_listDestroy.Add(new KeyValuePair<Object, float>(obj, t > 0 ? Time.time + t : float.MinValue));
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		/// <summary>The live components of type T on active objects (the host's look into the scene).</summary>
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in Host.AllObjects())
				if (go.activeInHierarchy) list.AddRange(go.GetComponents<T>());
			return list.ToArray();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.m_bKeepOnLoad = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_listComponents = new List<Component>();
		internal bool m_bActive = true;
		internal bool m_bAsset;
		internal bool m_bKeepOnLoad;
		Transform m_transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_listComponents.Add(m_transform);
			Host.s_listRoots.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_bActive; } }

		public bool activeInHierarchy
		{
			get { return m_bActive && !m_bAsset && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_bActive == value) return;
			bool bWas = activeInHierarchy;
			m_bActive = value;
			if (bWas != activeInHierarchy) Host.Activation(this, !bWas);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component comp = (Component)Activator.CreateInstance(type, true);
			comp.m_gameObject = this;
			m_listComponents.Add(comp);
			Host.Added(comp);
			return comp;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_listComponents)
				if (type.IsInstanceOfType(c) && !c.m_bDestroyed) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_listComponents)
				if (c is T && !c.m_bDestroyed) list.Add((T)(object)c);
			return list.ToArray();
		}

		/// <summary>Depth first, this object first, on active objects only unless asked.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list, bool bInactive)
		{
			if (!bInactive && !go.m_bActive) return;
			list.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform.m_listChildren.ToArray()) Collect(child.gameObject, list, bInactive);
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		/// <summary>Calls the named method, private ones too, on every script of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in m_listComponents.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_bDestroyed) Host.Call(mb, methodName, value);
			}
		}

		/// <summary>
		/// Matches the whole name only and returns the first active match in Host.AllObjects order;
		/// the engine's Find also accepts a slash-separated path.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.AllObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Host.AllObjects())
				if (go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { m_gameObject.SendMessage(methodName, value); }

		/// <summary>Called once a new component's fields are set, before Awake: a stand-in's own set-up.</summary>
		internal virtual void OnCreate() { }
	}

	public class Behaviour : Component
	{
		internal bool m_bEnabled = true;

		public bool enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (m_bEnabled == value) return;
				m_bEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.m_bAwoken && gameObject.activeInHierarchy) Host.Call(mb, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class Coroutine { }

	public class MonoBehaviour : Behaviour
	{
		internal bool m_bAwoken;
		internal bool m_bStarted;

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.s_listInvokes.Add(new Host.Invocation { mb = this, strMethod = methodName, fDue = Time.time + time, fRepeat = repeatRate });
		}

		public void CancelInvoke() { Host.s_listInvokes.RemoveAll(i => i.mb == this); }

		public void CancelInvoke(string methodName) { Host.s_listInvokes.RemoveAll(i => i.mb == this && i.strMethod == methodName); }

		/// <summary>Runs the routine up to its first yield now, then on the frame loop.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Host.Routine r = new Host.Routine { mb = this, routine = routine };
			if (Host.Advance(r)) Host.s_listRoutines.Add(r);
			return new Coroutine();
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal List<Transform> m_listChildren = new List<Transform>();
		Quaternion m_localRotation = Quaternion.identity;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set { m_localRotation = value.normalizedOrIdentity; }
		}

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (value == m_parent) return;
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				bool bWas = gameObject.activeInHierarchy;
				if (m_parent != null) m_parent.m_listChildren.Remove(this);
				else Host.s_listRoots.Remove(gameObject);
				m_parent = value;
				if (m_parent != null) m_parent.m_listChildren.Add(this);
				else Host.s_listRoots.Add(gameObject);
				position = pos;
				rotation = rot;
				Vector3 ps = m_parent != null ? m_parent.lossyScale : Vector3.one;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				if (bWas != gameObject.activeInHierarchy) Host.Activation(gameObject, !bWas);
			}
		}

		static float Div(float a, float b) { return Math.Abs(b) < 1e-8f ? a : a / b; }

		internal Vector3 lossyScale
		{
			get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 r = localPosition + m_localRotation * Vector3.Scale(localScale, p);
			return m_parent == null ? r : m_parent.TransformPoint(r);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 r = (m_parent == null ? p : m_parent.InverseTransformPoint(p)) - localPosition;
			r = Quaternion.Inverse(m_localRotation) * r;
			return new Vector3(Div(r.x, localScale.x), Div(r.y, localScale.y), Div(r.z, localScale.z));
		}

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>Moves along this object's own axes.</summary>
		public void Translate(Vector3 translation) { position += rotation * translation; }

		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }

		public int childCount { get { return m_listChildren.Count; } }
		public Transform GetChild(int index) { return m_listChildren[index]; }
		public IEnumerator GetEnumerator() { return m_listChildren.ToArray().GetEnumerator(); }
	}
}
