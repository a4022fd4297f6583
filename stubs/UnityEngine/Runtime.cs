// Stand-in for the engine's (UnityEngine's) runtime services: Time, Input, PlayerPrefs (kept in memory),
// Resources (data files under src/Resources, and what the host registered), Application, Debug, LayerMask
// and WaitForSeconds; and Host, the frame loop that the engine runs and that the start and the tests call
// in its place (outside the engine's API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public enum KeyCode { Escape = 27 }

	/// <summary>Answers what the host set: the keys held, mouse button 0 and its position.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		static bool s_bMouse0;

		public static Vector3 mousePosition { get; set; }

		public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && s_bMouse0; }

		public static void SetKey(KeyCode key, bool down) { if (down) s_keys.Add(key); else s_keys.Remove(key); }
		public static void SetMouseButton(int button, bool down) { if (button == 0) s_bMouse0 = down; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> s_values = new Dictionary<string, string>();

		public static string GetString(string key) { string v; return s_values.TryGetValue(key, out v) ? v : string.Empty; }
		public static void SetString(string key, string value) { s_values[key] = value; }
		public static void DeleteAll() { s_values.Clear(); }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; private set; }

		public override string ToString() { return text; }
	}

	/// <summary>
	/// Load answers what the host registered for a path (prefabs, placeholder art), else a data file of that
	/// name under the Resources folder beside the program, as a TextAsset, else null as the engine does.
	/// Paths are matched without regard to case.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, List<Object>> s_assets = new Dictionary<string, List<Object>>(StringComparer.OrdinalIgnoreCase);

		/// <summary>The host's part: makes objects loadable from a path. GameObjects become prefabs, out of the scene.</summary>
		public static void Register(string path, params Object[] assets)
		{
			foreach (Object o in assets)
			{
				GameObject go = o as GameObject;
				if (go != null) Host.MakeAsset(go);
			}
			s_assets[path] = new List<Object>(assets);
		}

		internal static void Clear() { s_assets.Clear(); }

		public static Object Load(string path) { return Load<Object>(path); }

		public static T Load<T>(string path) where T : Object
		{
			List<Object> list;
			if (s_assets.TryGetValue(path, out list))
				foreach (Object o in list)
					if (o is T) return (T)o;
			if (!typeof(T).IsAssignableFrom(typeof(TextAsset))) return null;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir))
				if (string.Equals(Path.GetFileNameWithoutExtension(file), Path.GetFileName(path), StringComparison.OrdinalIgnoreCase))
					return (T)(Object)new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			return null;
		}

		/// <summary>Everything of type T at the path, or in the folder of that name.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> result = new List<T>();
			foreach (KeyValuePair<string, List<Object>> entry in s_assets)
				if (string.Equals(entry.Key, path, StringComparison.OrdinalIgnoreCase) || entry.Key.StartsWith(path + "/", StringComparison.OrdinalIgnoreCase))
					foreach (Object o in entry.Value)
						if (o is T) result.Add((T)o);
			return result.ToArray();
		}
	}

	/// <summary>
	/// The engine's scenes are not written: LoadLevel clears the scene but for what DontDestroyOnLoad kept, and
	/// the host builds the scene of that name that it gave in Host.Scenes.
	/// </summary>
	public static class Application
	{
		public static bool quitRequested { get; internal set; }

		public static void LoadLevel(string name)
		{
			foreach (GameObject go in Host.s_listRoots.ToArray())
				if (!go.m_bKeepOnLoad) Host.DestroyNow(go);
			Action build;
			if (Host.Scenes.TryGetValue(name, out build)) build();
		}

		public static void Quit() { quitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }

		public static void LogException(Exception e)
		{
			Host.Errors.Add(e);
			string[] lines = e.StackTrace == null ? new string[0] : e.StackTrace.Split('\n');
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + (lines.Length > 0 ? " " + lines[0].Trim() : string.Empty));
		}
	}

	public static class LayerMask
	{
		static readonly Dictionary<string, int> s_layers = new Dictionary<string, int> { { "Default", 0 } };

		/// <summary>Each new layer name gets the next free user layer, from 8.</summary>
		public static int NameToLayer(string layerName)
		{
			int n;
			if (!s_layers.TryGetValue(layerName, out n)) s_layers[layerName] = n = 7 + s_layers.Count;
			return n;
		}
	}

	public class WaitForSeconds
	{
		internal float m_fSeconds;

		public WaitForSeconds(float seconds) { m_fSeconds = seconds; }
	}

	/// <summary>
	/// The host's part: the scene's objects and the frame loop the engine would run. Step(dt) plays one frame:
	/// the destroys that fell due since the last (a click between frames comes within a frame), Start for new
	/// scripts, FixedUpdate and the bodies' physics step at fixed steps of game time, Update, due Invokes and
	/// coroutines, LateUpdate, then the destroys that fall due. An exception in a script is logged and kept in
	/// Errors, and the frame goes on, as in the engine.
	/// </summary>
	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour mb;
			public string strMethod;
			public float fDue;
			public float fRepeat;
		}

		internal class Routine
		{
			public MonoBehaviour mb;
			public IEnumerator routine;
			public float fWaitUntil;
		}

		internal static readonly List<GameObject> s_listRoots = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> s_listDestroy = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Invocation> s_listInvokes = new List<Invocation>();
		internal static readonly List<Routine> s_listRoutines = new List<Routine>();
		static readonly List<MonoBehaviour> s_listScripts = new List<MonoBehaviour>();
		static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		static float s_fFixedTime;

		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>The host's scenes by name, each building its objects, for Application.LoadLevel.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		/// <summary>Empties the scene, the registered resources and the clocks; the player prefs stay.</summary>
		public static void Reset()
		{
			s_listRoots.Clear();
			s_listDestroy.Clear();
			s_listInvokes.Clear();
			s_listRoutines.Clear();
			s_listScripts.Clear();
			Errors.Clear();
			Resources.Clear();
			Application.quitRequested = false;
			Time.time = Time.deltaTime = Time.smoothDeltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			s_fFixedTime = 0;
			Input.mousePosition = Vector3.zero;
			Input.SetMouseButton(0, false);
			Input.SetKey(KeyCode.Escape, false);
		}

		public static void Step(float dt)
		{
			Time.unscaledDeltaTime = dt;
			Time.realtimeSinceStartup += dt;
			float fScaled = dt * Time.timeScale;
			float fEnd = Time.time + fScaled;
			RunDestroys();
			RunStarts();
			while (s_fFixedTime + Time.fixedDeltaTime <= fEnd + 1e-5f)
			{
				s_fFixedTime += Time.fixedDeltaTime;
				Time.time = s_fFixedTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) body.Simulate(Time.fixedDeltaTime);
			}
			Time.time = fEnd;
			Time.deltaTime = Time.smoothDeltaTime = fScaled;
			RunStarts();
			Broadcast("Update");
			RunInvokes();
			RunRoutines();
			Broadcast("LateUpdate");
			RunDestroys();
		}

		/// <summary>Plays frames of dt seconds for the given span of real time.</summary>
		public static void Run(float seconds, float dt = 0.02f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
		}

		internal static IEnumerable<GameObject> AllObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in s_listRoots.ToArray()) Walk(root.transform, list);
			return list;
		}

		static void Walk(Transform t, List<GameObject> list)
		{
			list.Add(t.gameObject);
			foreach (Transform c in t.m_listChildren) Walk(c, list);
		}

		internal static void MakeAsset(GameObject go)
		{
			if (go.transform.parent == null) s_listRoots.Remove(go);
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
			{
				t.gameObject.m_bAsset = true;
				foreach (Component c in t.gameObject.m_listComponents) s_listScripts.Remove(c as MonoBehaviour);
			}
			go.m_bActive = true;
		}

		static bool Live(MonoBehaviour mb) { return !mb.m_bDestroyed && mb.m_bEnabled && mb.gameObject.activeInHierarchy; }

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in s_listScripts.ToArray())
			{
				if (mb.m_bStarted || !mb.m_bAwoken || !Live(mb)) continue;
				mb.m_bStarted = true;
				Call(mb, "Start", null);
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in s_listScripts.ToArray())
				if (mb.m_bStarted && Live(mb)) Call(mb, message, null);
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in s_listInvokes.ToArray())
			{
				if (inv.fDue > Time.time + 1e-5f || !s_listInvokes.Contains(inv)) continue;
				if (inv.fRepeat > 0) inv.fDue += inv.fRepeat; else s_listInvokes.Remove(inv);
				if (inv.mb.m_bDestroyed) { s_listInvokes.Remove(inv); continue; }
				Call(inv.mb, inv.strMethod, null);
			}
		}

		static void RunRoutines()
		{
			foreach (Routine r in s_listRoutines.ToArray())
			{
				if (r.mb.m_bDestroyed || !r.mb.gameObject.activeInHierarchy) { s_listRoutines.Remove(r); continue; }
				if (r.fWaitUntil > Time.time + 1e-5f) continue;
				if (!Advance(r)) s_listRoutines.Remove(r);
			}
		}

		/// <summary>Runs the routine to its next yield: a WaitForSeconds, or the next frame. False once it has ended.</summary>
		internal static bool Advance(Routine r)
		{
			try
			{
				if (!r.routine.MoveNext()) return false;
			}
			catch (Exception ex) { Debug.LogException(ex); return false; }
			WaitForSeconds wait = r.routine.Current as WaitForSeconds;
			r.fWaitUntil = Time.time + (wait != null ? wait.m_fSeconds : 1e-4f);
			return true;
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> entry in s_listDestroy.ToArray())
			{
				if (entry.Value > Time.time + 1e-5f) continue;
				s_listDestroy.Remove(entry);
				DestroyNow(entry.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_bDestroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				bool bActive = go.activeInHierarchy;
				GameObject[] all = Array.ConvertAll(go.GetComponentsInChildren<Transform>(true), t => t.gameObject);
				if (bActive) Activation(go, false);
				foreach (GameObject o in all)
				{
					foreach (Component c in o.m_listComponents.ToArray()) Dispose(c);
					o.m_bDestroyed = true;
				}
				if (go.transform.parent != null) go.transform.parent.m_listChildren.Remove(go.transform);
				else s_listRoots.Remove(go);
			}
			else if (comp != null && !(comp is Transform))
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && Live(mb) && mb.m_bAwoken) Call(mb, "OnDisable", null);
				Dispose(comp);
				comp.gameObject.m_listComponents.Remove(comp);
			}
			else obj.m_bDestroyed = true;
		}

		static void Dispose(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.m_bAwoken) Call(mb, "OnDestroy", null);
			c.m_bDestroyed = true;
			s_listScripts.Remove(mb);
			s_listInvokes.RemoveAll(i => i.mb == c);
			s_listRoutines.RemoveAll(r => r.mb == c);
		}

		internal static void Added(Component comp)
		{
			comp.OnCreate();
			MonoBehaviour mb = comp as MonoBehaviour;
			if (mb == null || comp.gameObject.m_bAsset) return;
			s_listScripts.Add(mb);
			if (comp.gameObject.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.m_bAwoken)
			{
				mb.m_bAwoken = true;
				Call(mb, "Awake", null);
			}
			if (mb.m_bEnabled && !mb.m_bDestroyed) Call(mb, "OnEnable", null);
		}

		/// <summary>Awake and OnEnable, or OnDisable, down the part of the tree whose activity changed.</summary>
		internal static void Activation(GameObject go, bool bActive)
		{
			foreach (Component c in go.m_listComponents.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_bDestroyed) continue;
				if (bActive) Wake(mb);
				else if (mb.m_bAwoken && mb.m_bEnabled) Call(mb, "OnDisable", null);
			}
			foreach (Transform child in go.transform.m_listChildren.ToArray())
				if (child.gameObject.m_bActive) Activation(child.gameObject, bActive);
		}

		/// <summary>Calls a message on a script, private methods too; a missing method is no error.</summary>
		internal static void Call(MonoBehaviour mb, string strMethod, object value)
		{
			MethodInfo m = Find(mb.GetType(), strMethod);
			if (m == null) return;
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : new object[0];
			try { m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		static MethodInfo Find(Type type, string strMethod)
		{
			string key = type.FullName + "." + strMethod;
			MethodInfo m;
			if (s_methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == strMethod && mi.GetParameters().Length <= 1) { m = mi; break; }
			s_methods[key] = m;
			return m;
		}

		/// <summary>
		/// Copies a tree: the same names, tags, layers and activity, the transforms, and each component with its
		/// field values (every field of a stand-in, the public ones of a script, as the engine serialises
		/// them). References into the copied tree point at the copies. Then Awake and OnEnable run.
		/// </summary>
		internal static GameObject Clone(GameObject src)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component from = pair.Key as Component;
				if (from == null || from is Transform) continue;
				CopyFields(from, (Component)pair.Value, map);
			}
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component c = pair.Value as Component;
				if (c == null || c is Transform) continue;
				c.OnCreate();
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) s_listScripts.Add(mb);
			}
			if (root.activeInHierarchy) Activation(root, true);
			return root;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.m_bActive = src.m_bActive;
			if (parent != null)
			{
				s_listRoots.Remove(go);
				parent.m_listChildren.Add(go.transform);
				go.transform.m_parent = parent;
			}
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.m_listComponents)
			{
				if (c is Transform || c.m_bDestroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_gameObject = go;
				go.m_listComponents.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.m_listChildren) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			Assembly stubs = typeof(Object).Assembly;
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "m_bAwoken" || f.Name == "m_bStarted") continue;
					if (t.Assembly != stubs && !f.IsPublic) continue;
					if (t.Assembly != stubs && typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType || v is Delegate) return v;
			Object uo = v as Object;
			if (uo != null) { Object mapped; return map.TryGetValue(uo, out mapped) ? mapped : uo; }
			Array arr = v as Array;
			if (arr != null)
			{
				Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map), i);
				return copy;
			}
			IList list = v as IList;
			if (list != null && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			IDictionary dict = v as IDictionary;
			if (dict != null)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(v.GetType());
				foreach (DictionaryEntry e in dict) copy[e.Key] = CopyValue(e.Value, map);
				return copy;
			}
			if ((v.GetType().Attributes & TypeAttributes.Serializable) != 0 && v.GetType().Assembly != typeof(object).Assembly)
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
				CopyFields(v, copy, map);
				return copy;
			}
			return v;
		}
	}
}
