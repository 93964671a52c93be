// Stand-in for the Unity engine, not the engine itself: only the members that the game's scripts
// call, run by the host through the Host class. Nothing is drawn or played: each thing a player
// would see or hear prints one line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// What only the host calls: the scene list and its builder, screen size, platform, taps, keys
	/// and frames.
	/// </summary>
	public static class Host {
		public static string[] scenes = new string[0];
		public static Action<string> build;
		public static List<GameObject> objects = new List<GameObject>();
		public static int width = 800, height = 480;
		public static RuntimePlatform platform;
		public static bool quit;
		internal static int next = -1;
		internal static bool building;
		static double now;
		static List<KeyValuePair<double, Action>> invokes = new List<KeyValuePair<double, Action>>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		public static void Tap(float x, float y) {
			Input.mousePosition = new Vector3(x, y, 0f);
			Input.down = true;
			Frame();
			Input.down = false;
		}

		public static void Key(KeyCode key) {
			Input.keyDown = key;
			Frame();
			Input.keyDown = KeyCode.None;
			Input.keyUp = key;
			Frame();
			Input.keyUp = KeyCode.None;
		}

		public static void Frame() {
			foreach (MonoBehaviour script in Scripts())
			{
				if (!script.started)
				{
					script.started = true;
					Send(script, "Start");
				}
			}
			foreach (MonoBehaviour script in Scripts())
				Send(script, "Update");
			Contacts();
			now += Time.deltaTime;
			foreach (var invoke in invokes.Where(i => i.Key <= now + 1e-6).ToList())
			{
				invokes.Remove(invoke);
				invoke.Value();
			}
			if (next >= scenes.Length)
				Console.WriteLine("no scene " + next);
			else if (next >= 0)
				Load(next);
			next = -1;
		}

		static void Load(int index) {
			objects.Clear();
			invokes.Clear();
			touching.Clear();
			Application.loadedLevel = index;
			Console.WriteLine("scene " + index + " " + scenes[index]);
			building = true;
			build(scenes[index]);
			building = false;
			foreach (MonoBehaviour script in Scripts())
				Send(script, "Awake");
		}

		internal static void Schedule(float delay, Action action) {
			invokes.Add(new KeyValuePair<double, Action>(now + delay, action));
		}

		internal static List<T> Active<T>() where T : Component {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(c => c.enabled).ToList();
		}

		static List<MonoBehaviour> Scripts() {
			return Active<MonoBehaviour>();
		}

		/// <summary>Calls a script's message method, with its argument when it declares one.</summary>
		internal static void Send(Component script, string message, object argument = null) {
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			try
			{
				method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
			}
		}

		/// <summary>Sends the enter messages for the collider pairs that began to overlap.</summary>
		static void Contacts() {
			// Only enter messages are sent here, never the Stay or Exit messages that Unity also
			// sends. Boxes are compared as axis-aligned, ignoring rotation and scale.
			List<BoxCollider> colliders = Active<BoxCollider>();
			var overlapping = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					BoxCollider a = colliders[i], b = colliders[j];
					Vector3 p = a.transform.position, q = b.transform.position;
					if (!Near(p.x, q.x, a.size.x + b.size.x) || !Near(p.y, q.y, a.size.y + b.size.y) || !Near(p.z, q.z, a.size.z + b.size.z))
						continue;
					var pair = Tuple.Create<Collider, Collider>(a, b);
					overlapping.Add(pair);
					if (!touching.Contains(pair))
					{
						Enter(a, b);
						Enter(b, a);
					}
				}
			}
			touching = overlapping;
		}

		static void Enter(Collider self, Collider other) {
			foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				if (self.isTrigger || other.isTrigger)
					Send(script, "OnTriggerEnter", other);
				else
					Send(script, "OnCollisionEnter", new Collision { collider = other });
			}
		}

		internal static bool Near(float a, float b, float size) {
			return Math.Abs(a - b) * 2f < size;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString() {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
	}

	/// <summary>Runs along +z from its origin.</summary>
	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public class Object {
		public string name;
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class GameObject {
		public string name;
		public Transform transform;
		public List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (value != active && !Host.building)
				Console.WriteLine((value ? "shown " : "hidden ") + name);
			active = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public bool enabled = true;

		public string name { get { return gameObject.name; } }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
	}

	/// <summary>Position and localPosition are one: parents add no offset.</summary>
	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Transform parent;
		System.Numerics.Quaternion turn = System.Numerics.Quaternion.Identity;

		public Vector3 localPosition { get { return position; } set { position = value; } }

		public Quaternion rotation {
			get { return new Quaternion { x = turn.X, y = turn.Y, z = turn.Z, w = turn.W }; }
		}

		/// <summary>Turns by Euler angles in degrees, applied z, then x, then y.</summary>
		public void Rotate(float x, float y, float z) {
			const float degree = (float)Math.PI / 180f;
			turn *= System.Numerics.Quaternion.CreateFromYawPitchRoll(y * degree, x * degree, z * degree);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void Invoke(string methodName, float time) {
			Host.Schedule(time, () => Host.Send(this, methodName));
		}
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public class Collision {
		public Collider collider;
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public enum AudioRolloffMode { Linear }

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake;
		public AudioRolloffMode rolloffMode;
		public float volume = 1f;

		public void Play() {
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip clip) {
			Console.WriteLine("sound " + clip.name + " volume " + volume);
		}

		public void PlayDelayed(float delay) {
			Host.Schedule(delay, Play);
		}
	}

	public class Camera : Component {
		/// <summary>
		/// Returns the first active, enabled camera whatever its tag, where Unity returns the first
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Host.Active<Camera>().FirstOrDefault(); } }

		public Ray ScreenPointToRay(Vector3 position) {
			// The screen point is used as world x and y at the camera's z, with no projection,
			// where Unity converts it through the camera's view.
			return new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };
		}
	}

	public static class Physics {
		/// <summary>Finds the nearest enabled box of an active object on the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (BoxCollider box in Host.Active<BoxCollider>())
			{
				Vector3 p = box.transform.position;
				float distance = Math.Max(p.z - box.size.z / 2f, ray.origin.z);
				if (Host.Near(p.x, ray.origin.x, box.size.x) && Host.Near(p.y, ray.origin.y, box.size.y)
					&& p.z + box.size.z / 2f >= ray.origin.z && distance < nearest)
				{
					nearest = distance;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		internal static bool down;
		internal static KeyCode keyDown, keyUp;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) {
			// Only button 0 is ever down in this stub, while Unity also reports the right and
			// middle buttons.
			return down && button == 0;
		}

		public static bool GetKeyDown(KeyCode key) {
			return key == keyDown;
		}

		public static bool GetKeyUp(KeyCode key) {
			return key == keyUp;
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static RuntimePlatform platform { get { return Host.platform; } }

		/// <summary>Replaces the scene at the end of this frame.</summary>
		public static void LoadLevel(int index) {
			Host.next = index;
		}

		public static void LoadLevel(string name) {
			// An unknown name gives -1, which Frame treats as no request, so nothing loads and
			// nothing is printed. Unity logs an error instead.
			LoadLevel(Array.IndexOf(Host.scenes, name));
		}

		public static void OpenURL(string url) {
			Console.WriteLine("url " + url);
		}

		public static void Quit() {
			Console.WriteLine("quit");
			Host.quit = true;
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) {
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}
	}

	/// <summary>Gives a blank asset named by its path, the same one for the same path.</summary>
	public static class Resources {
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object, new() {
			if (!loaded.ContainsKey(path))
				loaded[path] = new T { name = path };
			return (T)loaded[path];
		}
	}

	public static class Time {
		/// <summary>
		/// Fixed at one sixtieth of a second, where Unity's value is the measured length of the
		/// last frame.
		/// </summary>
		public const float deltaTime = 1f / 60f;
	}

	public static class Screen {
		public static int width { get { return Host.width; } }
		public static int height { get { return Host.height; } }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) { }
	}

	/// <summary>The Android device side is not rebuilt: each Java call prints a line.</summary>
	public class AndroidJavaObject {
		protected string className;

		public AndroidJavaObject(string className) {
			this.className = className;
		}

		public void Call(string methodName) {
			Console.WriteLine("java " + className + "." + methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }

		public T CallStatic<T>(string methodName) where T : AndroidJavaObject {
			Call(methodName);
			// Returns a wrapper for the same class name instead of the Java method's result, which
			// Unity would return.
			return (T)new AndroidJavaObject(className);
		}
	}
}
