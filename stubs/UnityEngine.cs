// Stand-in for the Unity engine, which these machines lack and no registry serves: a plain host
// for the scripts in src/, not a rebuild. It holds one scene of GameObjects, runs its frames
// (Awake, Start, Update, coroutines and Invoke, LateUpdate) and loads the scenes that the host
// program registers with Engine.Start. Nothing is drawn and there is no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Unity copies the original with its components and children. This stub makes a bare
		/// GameObject named after the original with "(Clone)" added, and copies only the given
		/// position and rotation.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var clone = new GameObject (original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		// A GameObject leaves the scene, a component leaves its object; null is ignored.
		public static void Destroy (Object obj) {
			// Removal happens at once here, while Unity destroys at the end of the frame. A
			// destroyed GameObject's children also stay in the scene here, unlike in Unity.
			if (obj is GameObject go)
				Engine.objects.Remove (go);
			else if (obj is Component c)
				c.gameObject.components.Remove (c);
		}

		public static T[] FindObjectsOfType<T> (bool includeInactive = false) {
			return Engine.objects.Where (g => includeInactive || g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes here; Unity also calls OnEnable or OnDisable and, on first
		/// activation, Awake.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public Component GetComponent (Type type) {
			return components.FirstOrDefault (type.IsInstanceOfType);
		}

		public T AddComponent<T> () where T : Component {
			return (T) AddComponent (typeof (T));
		}

		public Component AddComponent (Type type) {
			var c = (Component) Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		/// <summary>
		/// A message that no script handles is ignored silently here, whereas Unity by default logs
		/// an error when a message has no receiver.
		/// </summary>
		public void SendMessage (string method, object value = null) {
			foreach (var b in components.OfType<MonoBehaviour> ().ToList ())
				b.Call (method, value);
		}

		public static GameObject Find (string name) {
			return Engine.Active ().FirstOrDefault (g => g.name == name);
		}

		/// <summary>
		/// Any tag that no active object has gives null in this stub, even an undefined one, for
		/// which Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.Active ().FirstOrDefault (g => g.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		// Message methods are private and found by name; what a script throws is logged and the
		// frame goes on, as in the engine.
		internal object Call (string method, object value = null) {
			var m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				return m?.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value });
			} catch (Exception e) {
				Debug.Log (e.InnerException ?? e);
				return null;
			}
		}

		public void StartCoroutine (string method) {
			StartCoroutine ((IEnumerator) Call (method));
		}

		public void StartCoroutine (IEnumerator routine) {
			Engine.Step (routine);
		}

		readonly List<(string method, object call)> invoking = new List<(string, object)> ();

		public void Invoke (string method, float time) {
			var call = new object ();
			invoking.Add ((method, call));
			StartCoroutine (Delay (method, time, call));
		}

		IEnumerator Delay (string method, float time, object call) {
			yield return new WaitForSeconds (time);
			if (invoking.Remove ((method, call)))
				Call (method);
		}

		public void CancelInvoke (string method) {
			invoking.RemoveAll (i => i.method == method);
		}

		public bool IsInvoking (string method) {
			return invoking.Exists (i => i.method == method);
		}

		public static void print (object message) {
			Debug.Log (message);
		}
	}

	public class Transform : Component {
		/// <summary>
		/// Plain fields that are not combined with the parent's, so SetParent moves nothing. In
		/// Unity, position is world space and follows the parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = new Quaternion (0, 0, 0, 1);
		public Transform parent { get; private set; }
		readonly List<Transform> children = new List<Transform> ();

		public Transform GetChild (int index) {
			return children [index];
		}

		public void SetParent (Transform p) {
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
		}

		// Turns the forward axis (z) to the target, keeping world up.
		public void LookAt (Transform target) {
			var d = target.position - position;
			float toDeg = 180f / MathF.PI;
			rotation = Quaternion.Euler (-MathF.Atan2 (d.y, MathF.Sqrt (d.x * d.x + d.z * d.z)) * toDeg, MathF.Atan2 (d.x, d.z) * toDeg, 0);
		}

		public void Translate (Vector3 translation) {
			position = position + rotation * translation;
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			rotation = rotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Math.Clamp (t, 0f, 1f);
		}

		public override string ToString () {
			return string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x; this.y = y; this.z = z; this.w = w;
		}

		static Quaternion Axis (float degrees, float ax, float ay, float az) {
			float s = MathF.Sin (degrees * MathF.PI / 360f);
			return new Quaternion (ax * s, ay * s, az * s, MathF.Cos (degrees * MathF.PI / 360f));
		}

		// Rotates about z, then x, then y, as the engine does.
		public static Quaternion Euler (float x, float y, float z) {
			return Axis (y, 0, 1, 0) * Axis (x, 1, 0, 0) * Axis (z, 0, 0, 1);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			var u = new Vector3 (q.x, q.y, q.z);
			var t = Cross (u, v) * 2f;
			return v + t * q.w + Cross (u, t);
		}

		static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		// Component-wise along the shorter way, then normalised.
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
			t = Math.Clamp (t, 0f, 1f);
			float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1f : 1f;
			var q = new Quaternion (a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
			float n = MathF.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public class Camera : Component {
		public float depth;
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Collider : Component {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Sprite : Object {
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) {
			return values.TryGetValue (key, out int v) ? v : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel (int index) {
			Engine.Request (index, index.ToString ());
		}

		public static void LoadLevel (string name) {
			Engine.Request (Engine.scenes.FindIndex (s => s.name == name), name);
		}

		public static void Quit () {
			Engine.quit = true;
		}

		/// <summary>
		/// Only logged here; Unity hands the URL to the system to open.
		/// </summary>
		public static void OpenURL (string url) {
			Debug.Log ("OpenURL " + url);
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	// The engine's frame loop and scene loading, driven by the host program.
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static List<(string name, Action build)> scenes = new List<(string, Action)> ();
		public static bool quit;
		static readonly List<(IEnumerator routine, int frame, double start, float wait)> waiting = new List<(IEnumerator, int, double, float)> ();
		static int frame, pending = -1;
		static double time;

		// Registers the scenes by build index, with fresh prefs and time, and builds scene 0.
		public static void Start (params (string name, Action build)[] sceneList) {
			PlayerPrefs.values.Clear ();
			Time.timeScale = 1f;
			AudioListener.pause = quit = false;
			scenes = sceneList.ToList ();
			Load (0);
		}

		internal static List<GameObject> Active () {
			return objects.Where (g => g.activeInHierarchy).ToList ();
		}

		internal static void Request (int index, string scene) {
			if (index < 0 || index >= scenes.Count)
				Debug.Log ("Scene " + scene + " couldn't be loaded: it is not in the build");
			else
				pending = index;
		}

		static void Load (int index) {
			objects.Clear ();
			waiting.Clear ();
			pending = -1;
			Application.loadedLevel = index;
			scenes [index].build ();
		}

		// Runs a routine to its next yield. WaitForSeconds counts scaled time, and anything else
		// that it yields resumes on the next frame.
		internal static void Step (IEnumerator routine) {
			if (routine.MoveNext ())
				waiting.Add ((routine, frame, time, (routine.Current as WaitForSeconds)?.seconds ?? -1f));
		}

		// One frame of 1/60 s, scaled by Time.timeScale; a load asked for in it happens at its end.
		public static void Frame () {
			Time.deltaTime = Time.timeScale / 60f;
			time += Time.deltaTime;
			frame++;
			var behaviours = Active ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
			// Awake runs at the start of the next frame here, not when the object is made or the
			// scene loads, as in Unity.
			foreach (var b in behaviours.Where (b => !b.awoken).ToList ()) {
				b.awoken = true;
				b.Call ("Awake");
			}
			foreach (var b in behaviours.Where (b => !b.started).ToList ()) {
				b.started = true;
				b.Call ("Start");
			}
			foreach (var b in behaviours)
				b.Call ("Update");
			foreach (var w in waiting.ToList ()) {
				if (w.frame < frame && (w.wait < 0 || time > w.start && time >= w.start + w.wait - 1e-4)) {
					waiting.Remove (w);
					Step (w.routine);
				}
			}
			foreach (var b in behaviours)
				b.Call ("LateUpdate");
			if (pending >= 0)
				Load (pending);
		}
	}
}
