// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): a plain world of objects that runs
// the game's scripts frame by frame, as Unity would. No rendering, sound or real physics engine;
// only the members the scripts call, and the Engine class for the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

// The scripts import these two namespaces and use nothing of them.
namespace UnityEngine.SceneManagement { class SceneManager { } }
namespace UnityEngine.EventSystems { class EventSystem { } }

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: the scenes, the objects of the loaded scene and the frames.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		static readonly List<Invoked> invokes = new List<Invoked>();
		static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static int loadedLevel, nextLevel = -1;
		internal static float time;
		public static bool quit;

		public static void AddScene(string name, Action build)
		{
			int i = SceneIndex(name);
			if (i < 0) scenes.Add((name, build)); else scenes[i] = (name, build);
		}
		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }

		/// <summary>Empties the world and loads the first scene.</summary>
		public static void Begin()
		{
			objects.Clear(); destroyed.Clear(); invokes.Clear(); routines.Clear(); touching.Clear();
			time = 0; Time.timeScale = 1; quit = false; nextLevel = -1;
			Pointer(0, 0, false);
			Load(0);
		}

		public static void Pointer(float x, float y, bool held)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.up = Input.held && !held;
			Input.held = held;
		}

		/// <summary>Takes the object out of the scene: it gets no messages and no tag finds it.</summary>
		public static void KeepAsPrefab(GameObject prefab) { Remove(prefab); }

		public static void Frame(float seconds)
		{
			float dt = seconds * Time.timeScale;
			time += dt;
			invokes.RemoveAll(i => !Alive(i.owner));
			foreach (var i in invokes.ToArray())
				while (Alive(i.owner) && i.next <= time) { Send(i.owner, i.method); i.next += i.period; }
			foreach (var r in routines.ToArray())
				if (r.at <= time) { routines.Remove(r); if (Alive(r.owner)) Run(r.owner, r.routine); }
			foreach (var m in Live<MonoBehaviour>())
				if (!m.started) { m.started = true; Send(m, "Start"); }
			foreach (var m in Live<MonoBehaviour>())
				if (m.started && m.gameObject.activeInHierarchy) Send(m, "Update");
			foreach (var b in Live<Rigidbody>())
			{
				if (b.isKinematic) continue;
				if (b.useGravity) b.velocity.y -= 9.81f * dt;
				b.transform.position += b.velocity * dt;
			}
			var colliders = Live<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (!Overlap(a, b)) continue;
					now.Add((a, b));
					// Here a trigger pair gets OnTriggerEnter with or without a Rigidbody on
					// either object. Unity sends trigger messages only when at least one of the
					// two has a Rigidbody.
					if (touching.Contains((a, b)) || !(a.isTrigger || b.isTrigger)) continue;
					foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(m, "OnTriggerEnter", b);
					foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(m, "OnTriggerEnter", a);
				}
			touching = now;
			foreach (var g in destroyed) { g.transform.SetParent(null); Remove(g); }
			destroyed.Clear();
			Input.up = false;
			if (nextLevel >= 0) Load(nextLevel);
		}

		static void Load(int index)
		{
			objects.RemoveAll(o => !Root(o).kept);
			nextLevel = -1;
			loadedLevel = index;
			int before = objects.Count;
			scenes[index].build();
			foreach (var g in objects.Skip(before).Where(o => o.transform.parent == null).ToList()) Wake(g);
		}

		static GameObject Root(GameObject g) { return g.transform.parent == null ? g : Root(g.transform.parent.gameObject); }
		static bool Alive(Component c) { return objects.Contains(c.gameObject); }
		static List<T> Live<T>() { return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList(); }

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 p = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f;
			return Math.Abs(p.x) < s.x && Math.Abs(p.y) < s.y && Math.Abs(p.z) < s.z;
		}

		internal static void Remove(GameObject g)
		{
			objects.Remove(g);
			foreach (var c in g.transform.children) Remove(c.gameObject);
		}

		/// <summary>Awake, Main, then OnEnable to the scripts of an object that becomes active, and its children.</summary>
		internal static void Wake(GameObject g)
		{
			if (!g.activeInHierarchy || !objects.Contains(g)) return;
			foreach (var m in g.components.OfType<MonoBehaviour>().ToArray())
			{
				if (!m.awake) { m.awake = true; Send(m, "Awake"); Send(m, "Main"); }
				Send(m, "OnEnable");
			}
			foreach (var c in g.transform.children.ToArray()) Wake(c.gameObject);
		}

		/// <summary>Calls the named method of the component, whatever its visibility, if it has one.</summary>
		public static void Send(Component c, string method, params object[] args)
		{
			var m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null) return;
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay, float period)
		{
			invokes.Add(new Invoked { owner = owner, method = method, next = time + delay, period = period });
		}

		class Invoked { public MonoBehaviour owner; public string method; public float next, period; }

		internal static void Run(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext()) routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal static void LoadLevel(int index) { nextLevel = index; }
	}

	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copy = Copy((GameObject)original, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			// Only public instance fields are carried into the clone. Unity also copies private
			// fields marked [SerializeField].
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
				foreach (var f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
			Engine.Wake(copy);
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<object, object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			foreach (var c in original.components.Where(c => !(c is Transform)))
				map[c] = copy.AddComponent(c.GetType(), false);
			foreach (var child in original.transform.children)
				Copy(child.gameObject, map).transform.SetParent(copy.transform);
			return copy;
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value != null && map.TryGetValue(value, out var mapped)) return mapped;
			if (value is System.Array array)
			{
				var copy = (System.Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			return value;
		}

		/// <summary>
		/// Only a GameObject can be destroyed here; passing a component throws
		/// InvalidCastException. Unity's Destroy removes just that component.
		/// </summary>
		public static void Destroy(Object obj) { Engine.destroyed.Add((GameObject)obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool kept;
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform), false);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			if (!value && activeInHierarchy)
				foreach (var m in components.OfType<MonoBehaviour>().Where(m => m.awake).ToArray()) Engine.Send(m, "OnDisable");
			activeSelf = value;
			if (value) Engine.Wake(this);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		/// <summary>For the host: adds the component, after those that its [RequireComponent] names.</summary>
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T), true); }

		internal Component AddComponent(Type type, bool required)
		{
			if (required)
				foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
					if (GetComponent(r.type) == null) AddComponent(r.type, true);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that no object carries gives an empty array here. Unity throws for a tag that
			// is not defined in its tag list.
			return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	}

	/// <summary>A child follows its parent: its position is the parent's plus its own offset.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set { var world = position; SetParent(value); position = world; }
		}

		internal void SetParent(Transform value)
		{
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}

		public Transform GetChild(int index) { return children[index]; }
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started;
		public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Invoke(this, methodName, time, repeatRate); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		/// <summary>
		/// NextDouble never returns 1, while Unity's Random.value can return 1.
		/// </summary>
		public static float value { get { return (float)random.NextDouble(); } }
	}

	/// <summary>Kept in memory for the process.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out var v) ? (string)v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static void LoadLevel(string name) { Engine.LoadLevel(Engine.SceneIndex(name)); }
		/// <summary>
		/// Writes the address to standard output instead of opening it, as Unity would.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine(url); }
		/// <summary>
		/// Only sets Engine.quit, which stops the host loop and any frames still to run. Unity
		/// closes the player.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
	}

	public static class Resources
	{
		/// <summary>Reads Resources/path.txt beside the program; null when there is none.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public static class Input
	{
		internal static bool held, up;
		public static Vector3 mousePosition;
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class Camera : Component
	{
		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }

		/// <summary>One screen unit is one world unit: the ray runs through the world point (x, y, 0).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray { origin = transform.position, direction = (new Vector3(position.x, position.y, 0) - transform.position).normalized };
		}
	}

	/// <summary>A box centred on its object's position.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics
	{
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			var hits = new List<RaycastHit>();
			foreach (var c in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()))
			{
				Vector3 low = c.transform.position - c.size * 0.5f, high = c.transform.position + c.size * 0.5f;
				float enter = 0, exit = maxDistance;
				for (int axis = 0; axis < 3; axis++)
				{
					float o = origin[axis], d = direction[axis];
					if (d == 0) { if (o < low[axis] || o > high[axis]) exit = -1; continue; }
					float t1 = (low[axis] - o) / d, t2 = (high[axis] - o) / d;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter <= exit) hits.Add(new RaycastHit { collider = c, point = origin + direction * enter });
			}
			return hits.ToArray();
		}
	}

	public struct Ray { public Vector3 origin, direction; }
	public struct RaycastHit { public Collider collider; public Vector3 point; }
	public enum ForceMode { Impulse }

	/// <summary>Mass 1; falls at 9.81 per second² when useGravity and not kinematic.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		public void AddForce(float x, float y, float z, ForceMode mode) { velocity += new Vector3(x, y, z); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;
		public Material material { get { return own ?? (own = new Material()); } }
	}

	public class Material
	{
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class Texture : Object { }
	public class AudioClip : Object { }
	public class TextAsset : Object { public string text; }

	/// <summary>There is no sound device here: playing does nothing.</summary>
	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class Animation : Component
	{
		/// <summary>
		/// Plays nothing and returns true for any name. Unity returns false when no clip of that
		/// name exists.
		/// </summary>
		public bool Play(string animation) { return true; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float this[int axis] { get { return axis == 0 ? x : axis == 1 ? y : z; } }
		/// <summary>
		/// A zero vector gives NaN components here, while Unity's normalized gives the zero vector.
		/// </summary>
		public Vector3 normalized { get { var l = (float)Math.Sqrt(x * x + y * y + z * z); return this * (1 / l); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		/// <summary>
		/// Compares exactly. Unity's == treats vectors within about 1e-5 of each other as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
	}

	public struct Quaternion
	{
		/// <summary>
		/// Ignores its angles and returns a default quaternion, not the rotation Unity builds.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion(); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }
		public static Color cyan { get { return new Color(0, 1, 1, 1); } }
		public static Color magenta { get { return new Color(1, 0, 1, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f, 1); } }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text = ""; }
	public class Image : Component { public Color color = Color.white; }
}
