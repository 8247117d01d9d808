// Plain stand-in for the Unity engine: only the members that the game's scripts call, plus the
// scene, the frame loop and level loading that the example host drives. It renders nothing.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class AddComponentMenu : System.Attribute {
		public AddComponentMenu (string menu) {}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color { public float a; }

	public class Material { public Color color; }

	public struct Resolution { public int width, height; }

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1f;
	}

	public static class Screen {
		public static Resolution currentResolution = new Resolution { width = 800, height = 480 };
	}

	public static class Mathf {
		public static float PingPong (float t, float length) { return length - System.Math.Abs(t % (length * 2) - length); }
	}

	public static class Random {
		static System.Random generator = new System.Random();
		public static int Range (int min, int max) { return generator.Next(min, max); }
	}

	public static class Debug {
		public static void Log (object message) { System.Console.Error.WriteLine(message); }
		public static void LogWarning (object message) { System.Console.Error.WriteLine(message); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;

		/// <summary>The host keeps the values in a text file, one "key value" a line.</summary>
		public static void Open (string path) {
			file = path;
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path)) { string[] kv = line.Split(' '); values[kv[0]] = int.Parse(kv[1]); }
		}
		public static int GetInt (string key) { int value; values.TryGetValue(key, out value); return value; }
		public static void SetInt (string key, int value) {
			values[key] = value;
			if (file != null) File.WriteAllLines(file, values.Select(kv => kv.Key + " " + kv.Value));
		}
		/// <summary>
		/// Only the values in memory are cleared, and the file keeps its lines until the next
		/// SetInt rewrites it, unlike Unity, which removes the stored keys.
		/// </summary>
		public static void DeleteAll () { values.Clear(); }
	}

	public static class Application {
		public static int loadedLevel { get { return Engine.level; } }
		public static void LoadLevel (int index) { Engine.next = index; }
		public static void LoadLevel (string name) { Engine.next = System.Array.IndexOf(Engine.levels, name); }
		public static void Quit () { Engine.quit = true; }
		public static void OpenURL (string url) { System.Console.WriteLine("url " + url); }
	}

	public class Object {
		public string name;

		public static void Destroy (Object target) { Engine.doomed.Add(target); }

		/// <summary>Copies a GameObject with its components and their field values.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be copied here, and only its own components. Children are not
			// cloned and rotation is ignored. MemberwiseClone copies fields shallowly, so
			// references to objects inside the original are not redirected to the copy as Unity
			// does.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.active = source.active;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				MonoBehaviour m = k as MonoBehaviour;
				if (m != null) m.awoken = m.started = false;
				copy.components.Add(k);
			}
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = position;
			copy.Wake();
			return copy;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (!value) Engine.routines.RemoveAll(r => r.owner.transform.IsChildOf(transform));
			else if (!was) foreach (GameObject o in Engine.objects.ToArray()) if (o.transform.IsChildOf(transform)) o.Wake();
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Wake();
			return c;
		}

		public void SendMessage (string message) {
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour && Engine.Call(c, message)) received = true;
			if (!received) Debug.Log("SendMessage " + message + " has no receiver!");
		}

		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

		internal void Wake () {
			if (Engine.building || !activeInHierarchy) return;
			foreach (Component c in components.ToArray()) {
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && !m.awoken) { m.awoken = true; Engine.Call(m, "Awake"); }
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		/// <summary>
		/// Components on inactive children are included, unlike Unity's parameterless
		/// GetComponentsInChildren, which skips inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T> () where T : Component {
			return Engine.objects.Where(o => o.transform.IsChildOf(transform)).SelectMany(o => o.components.OfType<T>()).ToArray();
		}
	}

	/// <summary>Position only: a child's position is its parent's plus its local position.</summary>
	public class Transform : Component {
		Transform mParent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation, localRotation;

		public Transform parent { get { return mParent; } set { Vector3 p = position; mParent = value; position = p; } }
		public Vector3 position {
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}
		public bool IsChildOf (Transform other) {
			for (Transform t = this; t != null; t = t.mParent) if (t == other) return true;
			return false;
		}
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke (string method, float seconds) { Engine.Run(new Routine { owner = this, routine = Later(method, seconds) }); }
		IEnumerator Later (string method, float seconds) {
			yield return new WaitForSeconds(seconds);
			Engine.Call(this, method);
		}
		public void StartCoroutine (string method) {
			Engine.Run(new Routine { owner = this, name = method, routine = (IEnumerator)Engine.Find(GetType(), method).Invoke(this, null) });
		}
		public void StopCoroutine (string method) { Engine.routines.RemoveAll(r => r.owner == this && r.name == method); }
	}

	public class Camera : Behaviour { public float orthographicSize; }

	public class AudioSource : Behaviour {
		public void Play () { System.Console.WriteLine("sound " + gameObject.name); }
		public void Stop () { System.Console.WriteLine("sound " + gameObject.name + " stop"); }
	}

	public class ParticleSystem : Component {
		public void Play () { System.Console.WriteLine("burst " + gameObject.name); }
	}

	/// <summary>Clips of position keys, linear between keys, played on scaled time.</summary>
	public class Animation : Behaviour {
		Dictionary<string, float[]> times = new Dictionary<string, float[]>();
		Dictionary<string, Vector3[]> keys = new Dictionary<string, Vector3[]>();
		string playing;
		float time;

		public void AddClip (string clip, float[] keyTimes, params Vector3[] positions) { times[clip] = keyTimes; keys[clip] = positions; }

		public void Play (string clip) {
			if (!times.ContainsKey(clip)) { Debug.LogWarning("The animation state " + clip + " could not be played"); return; }
			playing = clip;
			time = 0f;
		}

		internal void Step () {
			if (playing == null) return;
			float[] t = times[playing];
			Vector3[] k = keys[playing];
			time += Time.deltaTime;
			if (time >= t[t.Length - 1]) { transform.position = k[k.Length - 1]; playing = null; return; }
			int i = 1;
			while (t[i] < time) i++;
			transform.position = k[i - 1] + (k[i] - k[i - 1]) * ((time - t[i - 1]) / (t[i] - t[i - 1]));
		}
	}

	class Routine {
		public MonoBehaviour owner;
		public string name;
		public IEnumerator routine;
		public float due;
	}

	/// <summary>The host's side: the loaded scene, frames, timers and level loading.</summary>
	public static class Engine {
		public static string[] levels = new string[0];
		public static System.Action<string> build;
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static bool building;
		internal static int level, next = -1;
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Object> doomed = new List<Object>();
		static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

		/// <summary>Replaces the scene with level index: the host builds it, then the active objects wake.</summary>
		public static void Load (int index) {
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			next = -1;
			level = index;
			building = true;
			build(levels[index]);
			building = false;
			foreach (GameObject o in objects.ToArray()) o.Wake();
		}

		public static void Frame (float length) {
			Time.deltaTime = length * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (GameObject o in objects.ToArray())
				foreach (Component c in o.components.ToArray()) {
					MonoBehaviour m = c as MonoBehaviour;
					if (m == null || !m.enabled || !o.activeInHierarchy) continue;
					// Only Start and Update are sent here; Unity also sends messages such as
					// OnEnable and LateUpdate.
					if (!m.started) { m.started = true; Call(m, "Start"); }
					Call(m, "Update");
				}
			// A small margin keeps timers from slipping a frame on the rounding of Time.time.
			foreach (Routine r in routines.ToArray()) if (routines.Contains(r) && r.due <= Time.time + 0.001f) Run(r);
			foreach (GameObject o in objects.ToArray()) {
				Animation a = o.GetComponent<Animation>();
				if (a != null && o.activeInHierarchy) a.Step();
			}
			foreach (Object d in doomed) {
				GameObject g = d as GameObject;
				if (g != null) objects.Remove(g); else ((Component)d).gameObject.components.Remove((Component)d);
				routines.RemoveAll(r => r.owner == d || r.owner.gameObject == d);
			}
			doomed.Clear();
			if (next >= 0) Load(next);
		}

		internal static void Run (Routine r) {
			if (!r.routine.MoveNext()) { routines.Remove(r); return; }
			WaitForSeconds wait = r.routine.Current as WaitForSeconds;
			r.due = Time.time + (wait != null ? wait.seconds : 0f);
			if (!routines.Contains(r)) routines.Add(r);
		}

		/// <summary>A message by name, public or private, declared on the type or a base class.</summary>
		internal static MethodInfo Find (System.Type type, string name) {
			MethodInfo m;
			if (!methods.TryGetValue((type, name), out m)) {
				for (System.Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				methods[(type, name)] = m;
			}
			return m;
		}

		internal static bool Call (Component c, string name) {
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return false;
			m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
			return true;
		}
	}
}
