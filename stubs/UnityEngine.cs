// Stand-in for the Unity engine: not the engine, only the members that the game's scripts call,
// and a plain frame loop (Host) that the start and the tests run in its place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return a + b * -1; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		// The game turns in z alone.
		public Vector3 eulerAngles { get { return new Vector3(0, 0, (float)(Math.Atan2(z, w) * 360 / Math.PI)); } }
		/// <summary>
		/// Unlike Unity, Euler keeps only the z turn and drops x and y, and eulerAngles reads it
		/// back signed, so Euler(0, 0, -30) gives -30 where Unity gives 330; the tests' -30 tilt
		/// checks expect the signed value.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) { double r = z * Math.PI / 360; return new Quaternion(0, 0, (float)Math.Sin(r), (float)Math.Cos(r)); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Object {
		internal static List<GameObject> objects = new List<GameObject>();
		public string name;
		internal bool destroyed;
		internal virtual bool gone { get { return destroyed; } }

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) {
			bool noA = (object)a == null || a.gone, noB = (object)b == null || b.gone;
			return noA || noB ? noA && noB : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object[] FindObjectsOfType(Type type) {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
		}
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		/// <summary>
		/// Unlike Unity, which destroys at the end of the frame, this acts at once: a component
		/// leaves its object's list, a GameObject leaves the scene list with all its children, and
		/// either then equals null.
		/// </summary>
		public static void Destroy(Object obj) {
			obj.destroyed = true;
			Component c = obj as Component;
			if ((object)c != null) {
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject o = (GameObject)obj;
			objects.Remove(o);
			foreach (Transform child in o.transform.children.ToArray()) Destroy(child.gameObject);
		}

		public static void DontDestroyOnLoad(Object obj) { (obj as GameObject ?? ((Component)obj).gameObject).kept = true; }

		public static T Instantiate<T>(T original) where T : Object {
			GameObject from = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = new GameObject(from.name) { tag = from.tag, active = false };
			copy.transform.position = from.transform.position;
			copy.transform.rotation = from.transform.rotation;
			// Unlike Unity, only the original's own components are copied, not its children; each
			// copied behaviour is reset so it wakes again when the copy is activated.
			foreach (Component c in from.components) {
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				MonoBehaviour b = k as MonoBehaviour;
				if (b != null) b.Reset();
				copy.components.Add(k);
			}
			copy.SetActive(from.active);
			return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[from.components.IndexOf((Component)(Object)original)];
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			objects.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Switched(!was);
		}
		// Activation wakes and enables each behaviour; deactivation stops their coroutines; children follow.
		void Switched(bool on) {
			// Deactivation here only stops coroutines; Unity would also call OnDisable, which this
			// never sends.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) {
				if (!on) b.StopAllCoroutines();
				else if (b.live) b.Enable();
			}
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.active) child.gameObject.Switched(on);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && activeInHierarchy) b.Enable();
			return c;
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		// Calls the method of that name on each behaviour of an active object.
		public void SendMessage(string methodName, object value = null) {
			// Unlike Unity's default, which logs an error when no behaviour has the method, a
			// missing method is skipped silently; a method with a parameter gets value as its
			// argument.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				if (b.live) b.Call(methodName, value);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal override bool gone { get { return destroyed || gameObject.destroyed; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component {
		/// <summary>
		/// A world position that stays put when the parent moves, unlike Unity, where children move
		/// with their parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}
		/// <summary>
		/// Adds in world axes and ignores rotation; Unity's Translate(Vector3) moves along the
		/// object's own axes by default.
		/// </summary>
		public void Translate(Vector3 translation) { position = position + translation; }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		List<Coroutine> routines = new List<Coroutine>();
		bool awake;
		internal bool started;

		internal bool live { get { return !gone && gameObject.activeInHierarchy; } }
		internal void Reset() { routines = new List<Coroutine>(); awake = started = false; }
		internal void Enable() {
			if (!awake) {
				awake = true;
				Call("Awake", null);
			}
			if (live) Call("OnEnable", null);
		}

		// Finds the method by name, private ones included; one that returns IEnumerator runs as a coroutine.
		internal void Call(string methodName, object value) {
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			IEnumerator routine = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
			if (routine != null) StartCoroutine(routine);
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { routine = routine };
			routines.Add(c);
			if (c.Step()) routines.Remove(c);
			return c;
		}
		internal void StopAllCoroutines() { routines.Clear(); }
		internal void Resume() {
			foreach (Coroutine c in routines.ToArray())
				if (live && routines.Contains(c) && c.Tick()) routines.Remove(c);
		}
	}

	public class Coroutine {
		internal IEnumerator routine;
		float wait;

		// Runs to the next yield; true once the routine has ended.
		internal bool Step() {
			if (!routine.MoveNext()) return true;
			WaitForSeconds w = routine.Current as WaitForSeconds;
			wait = w == null ? 0 : w.seconds;
			return false;
		}
		internal bool Tick() {
			wait -= Time.deltaTime;
			return wait <= 0.0001f && Step();
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Camera : Behaviour { }

	public class AudioClip : Object { }

	// Plays nothing: each sound it starts prints a line with the clip's name and the volume.
	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool playOnAwake = true, loop;
		public AudioClip clip;

		public void Play() { PlayOneShot(clip); }
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound " + clip.name + " at volume " + volume); }
		public void Stop() { }
	}

	// A box of the given size around its transform; overlap is tested in x and y.
	public class Collider : Component {
		public Vector3 size;

		internal bool Touches(Collider other) {
			Vector3 d = transform.position - other.transform.position;
			return Math.Abs(d.x) < (size.x + other.size.x) / 2 && Math.Abs(d.y) < (size.y + other.size.y) / 2;
		}
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, time;
	}

	public static class Application {
		public static int targetFrameRate;
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { int v; values.TryGetValue(key, out v); return v; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Resources {
		// An AudioClip of that name where such a file lies under Resources/ in the program's folder.
		public static Object Load(string path) {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			return Directory.Exists(dir) && Directory.GetFiles(dir, path + ".*").Length > 0 ? new AudioClip { name = path } : null;
		}
	}

	// The engine's part, run by the start and the tests: frames at 60 a second, and scene loads.
	public static class Host {
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame();
		}

		// Stands for loading a scene: every object goes but those kept by DontDestroyOnLoad, or all of them.
		public static void Clear(bool all) {
			foreach (GameObject o in Object.objects.ToArray())
				if (all || !o.kept) Object.Destroy(o);
		}

		static void Frame() {
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.live) continue;
				if (!b.started) {
					b.started = true;
					b.Call("Start", null);
				}
				if (b.live) b.Call("Update", null);
			}
			foreach (MonoBehaviour b in Behaviours()) b.Resume();
			// Colliders that begin to overlap send OnTriggerEnter to each other's object.
			Collider[] all = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().ToArray();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					if (all[i].Touches(all[j])) now.Add(Tuple.Create(all[i], all[j]));
			foreach (Tuple<Collider, Collider> pair in now.Except(touching).ToArray()) {
				pair.Item1.gameObject.SendMessage("OnTriggerEnter", pair.Item2);
				pair.Item2.gameObject.SendMessage("OnTriggerEnter", pair.Item1);
			}
			touching = now;
		}

		static MonoBehaviour[] Behaviours() {
			return Object.objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
		}
	}
}
