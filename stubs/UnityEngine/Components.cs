// Stand-in for the engine's (UnityEngine's) built-in components and assets that the game scripts use.
// Physics, rendering and sound are not rebuilt: bodies fall and take forces, colliders, renderers and audio
// sources hold their values, and the host delivers contacts and visibility. Animations and particle systems
// play for their length of game time (a blank placeholder clip lasts one second), and the host delivers
// animation events as the engine would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float aspect = 1136f / 640f;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + new Vector3(position.x, position.y, position.z); }
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 velocity;

		/// <summary>The engine's default force mode on a body of mass 1: the velocity changes by force × fixedDeltaTime.</summary>
		public void AddForce(Vector3 force) { if (!isKinematic) velocity += force * Time.fixedDeltaTime; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }

		/// <summary>One physics step: gravity (9.81 down) while useGravity is on, then the move by the velocity; scripts move a kinematic body.</summary>
		internal void Simulate(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += new Vector3(0, -9.81f, 0) * dt;
			transform.position += velocity * dt;
		}
	}

	/// <summary>The center that BoxCollider, SphereCollider and CapsuleCollider each have stands here once.</summary>
	public class Collider : Behaviour
	{
		public bool isTrigger;
		public Vector3 center;
	}

	public class BoxCollider : Collider { }

	public class SphereCollider : Collider { }

	public class CapsuleCollider : Collider { }

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public struct ContactPoint
	{
		public ContactPoint(Vector3 point) { this.point = point; }

		public Vector3 point { get; }
	}

	/// <summary>A contact the host delivers through OnCollisionEnter.</summary>
	public class Collision
	{
		public Collision(Collider collider, params ContactPoint[] contacts)
		{
			this.collider = collider;
			this.contacts = contacts;
		}

		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public ContactPoint[] contacts { get; }
	}

	public class AnimationState
	{
		internal float m_fStart;
		internal bool m_bPlaying;

		public string name;
		public float speed = 1;
		public float length = 1;
		public WrapMode wrapMode;

		/// <summary>How far into the clip it has played, in seconds of the clip.</summary>
		public float time { get { return (Time.time - m_fStart) * Math.Abs(speed); } }

		internal bool playing
		{
			get { return m_bPlaying && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || time < length); }
		}
	}

	public class Animation : Behaviour
	{
		List<AnimationState> m_listStates = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state = m_listStates.Find(s => s.name == name);
				if (state == null) m_listStates.Add(state = new AnimationState { name = name });
				return state;
			}
		}

		public bool Play(string animation, PlayMode mode)
		{
			if (mode == PlayMode.StopAll) Stop();
			AnimationState state = this[animation];
			state.m_bPlaying = true;
			state.m_fStart = Time.time;
			return true;
		}

		public void Stop() { foreach (AnimationState s in m_listStates) s.m_bPlaying = false; }
		public void Stop(string name) { this[name].m_bPlaying = false; }
		public bool IsPlaying(string name) { return this[name].playing; }
	}

	/// <summary>Animation state machines are not rebuilt: parameters are accepted and drive nothing.</summary>
	public class Animator : Behaviour
	{
		public void SetBool(string name, bool value) { }
	}

	public struct Keyframe
	{
		public Keyframe(float time, float value) : this() { this.time = time; this.value = value; }

		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
	}

	[Serializable]
	public class AnimationCurve
	{
		List<Keyframe> m_listKeys = new List<Keyframe>();

		public AnimationCurve(params Keyframe[] keys) { foreach (Keyframe k in keys) AddKey(k); }

		public Keyframe[] keys { get { return m_listKeys.ToArray(); } }

		/// <summary>Keys stay ordered by time; a key at a time already taken is refused (-1).</summary>
		public int AddKey(Keyframe key)
		{
			int i = 0;
			while (i < m_listKeys.Count && m_listKeys[i].time < key.time) i++;
			if (i < m_listKeys.Count && m_listKeys[i].time == key.time) return -1;
			m_listKeys.Insert(i, key);
			return i;
		}

		public void RemoveKey(int index) { m_listKeys.RemoveAt(index); }
	}

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Material : Object
	{
		Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

		public void SetColor(string name, Color color) { m_colors[name] = color; }
		public Color GetColor(string name) { Color c; m_colors.TryGetValue(name, out c); return c; }
	}

	public class Renderer : Behaviour
	{
		public Material[] materials = new Material[0];
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	/// <summary>Pixels kept in memory; a read past an edge is clamped to it.</summary>
	public class Texture2D : Texture
	{
		Color[] m_pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			m_pixels = new Color[width * height];
		}

		int Index(int x, int y) { return Math.Min(Math.Max(y, 0), height - 1) * width + Math.Min(Math.Max(x, 0), width - 1); }

		public Color GetPixel(int x, int y) { return m_pixels[Index(x, y)]; }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) m_pixels[Index(x, y)] = color; }
		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	public class ParticleSystem : Component
	{
		float m_fStart;
		bool m_bPlaying = true;

		public bool loop = true;
		public float duration = 5;
		public float startLifetime = 5;
		public Color startColor = Color.white;

		internal override void OnCreate() { m_fStart = Time.time; }

		public void Play() { m_bPlaying = true; m_fStart = Time.time; }
		public void Clear() { }

		/// <summary>A system that doesn't loop is alive until its duration and its particles' lifetime have passed.</summary>
		public bool IsAlive() { return m_bPlaying && (loop || Time.time - m_fStart < duration + startLifetime); }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1;

		public void Play() { }
	}
}
