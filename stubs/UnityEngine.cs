/*
 * Stand-in for the Unity engine (namespace UnityEngine, Unity 4 API), written from what this game's
 * scripts call: scene objects found by name, script messages, transforms, a plain 2D physics step,
 * GUI buttons and OnMouseDown from clicks, and level loading. It draws nothing and plays no sound.
 * Engine, at the bottom, is the part the host (example/) drives: scene builders, frames and clicks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static void Destroy (Object obj) {
			if (obj == null || obj.destroyed) return;
			if (obj is GameObject go) go.Mark();
			else obj.destroyed = true;
			Engine.doomed.Add(obj);
		}

		/// <summary>
		/// Only GameObjects can be copied here: a Component passed in fails the cast, while Unity
		/// clones the component's whole GameObject.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Engine.Copy((GameObject)original, null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void DontDestroyOnLoad (Object target) {
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault(o => o.name == name);
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent (string type) {
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public T AddComponent<T> () where T : Component, new() {
			// No Awake or OnEnable is sent here or anywhere in this stub, while Unity calls them
			// as the component is added; the first call a script gets is Start.
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponentInParent<T> () where T : Component {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}

		internal void Mark () {
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform t in transform.children) t.gameObject.Mark();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component Clone () {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Calls the script's method of that name, private ones too, as Unity's messages do.
		internal void Send (string message, params object[] args) {
			if (destroyed) return;
			(Type, string) key = (GetType(), message);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return;
			try {
				method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);

		internal Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		// A child's world position is its parent's plus its localPosition scaled by the parent's
		// world scale; the parents' rotation is not applied.
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(localPosition, parentTransform.lossyScale); }
			set {
				if (parentTransform == null) { localPosition = value; return; }
				Vector3 s = parentTransform.lossyScale, d = value - parentTransform.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public Transform GetChild (int index) {
			return children[index];
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public override string ToString () { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	// Holds its Euler angles, each in [0, 360).
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3((x % 360 + 360) % 360, (y % 360 + 360) % 360, (z % 360 + 360) % 360) };
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Bounds {
		public Vector3 size;
	}

	public class Renderer : Component {
		public bool enabled = true;

		// Every placeholder sprite is a one-unit square, so the bounds are the world scale.
		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				return new Bounds { size = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) };
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class Sprite : Object {
	}

	public class TextMesh : Component {
		public string text;
	}

	public class GUIText : Component {
		public string text;
	}

	public class Animator : Behaviour {
		public float speed = 1;

		/// <summary>
		/// Empty in this stub: no state plays, while Unity's Animator switches to the named state.
		/// </summary>
		public void Play (string stateName) {
		}
	}

	public class AudioSource : Behaviour {
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1;
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D {
		public GameObject gameObject { get; internal set; }
		public Collider2D collider { get; internal set; }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main {
			get { return Engine.objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			// Always an orthographic mapping; this Camera has no perspective mode, which Unity's
			// has.
			return new Vector3(transform.position.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect, transform.position.y + (p.y / Screen.height * 2 - 1) * orthographicSize, p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 p) {
			return new Vector3(((p.x - transform.position.x) / (orthographicSize * aspect) + 1) * Screen.width / 2, ((p.y - transform.position.y) / orthographicSize + 1) * Screen.height / 2, p.z);
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 800 by 480 here; Unity reports the real window or display size.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	public class GUIStyle {
		public static implicit operator GUIStyle (string styleName) { return new GUIStyle(); }
	}

	public static class GUI {
		// True in the frame of a click inside the rect (y counted from the top); the first button
		// drawn under the click takes it.
		public static bool Button (Rect position, string text, GUIStyle style) {
			// Unity's GUI.Button returns true when the mouse is released over it and draws the
			// text and style; here both are ignored and the press counts.
			if (!Input.down || Input.taken) return false;
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			if (x < position.x || x > position.x + position.width || y < position.y || y > position.y + position.height) return false;
			return Input.taken = true;
		}
	}

	public static class Input {
		internal static bool down, taken;
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown (int button) {
			// Only the left button is ever down in this stub.
			return button == 0 && down;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		public static float value { get { return (float)random.NextDouble(); } }

		public static float Range (float min, float max) {
			// max is never returned here, while Unity's float Range includes it.
			return min + (float)random.NextDouble() * (max - min);
		}

		public static int Range (int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Cos (float f) { return (float)Math.Cos(f); }
		public static float Sin (float f) { return (float)Math.Sin(f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2(y, x); }
	}

	public static class Application {
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "archery");
		public static string loadedLevelName { get; internal set; }

		// The folder for the user's saved files, made if missing; the host and tests may point it elsewhere.
		public static string persistentDataPath {
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			// Unity's persistentDataPath is read-only; this setter is the stub's own.
			set { dataPath = value; }
		}

		public static void LoadLevel (string name) {
			Engine.levelToLoad = name;
		}
	}

	// What the host needs to play the scenes: a builder per scene, the first scene, frames and clicks.
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static string levelToLoad;
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		static Vector3? click;

		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		public static void Register (string scene, Action build) {
			builders[scene] = build;
		}

		// Starts afresh: everything loaded before, kept objects too, is dropped.
		public static void Open (string scene) {
			objects.Clear();
			doomed.Clear();
			touching.Clear();
			click = null;
			levelToLoad = null;
			Load(scene);
		}

		// Takes an object the builder made, with its children, out of the scene until it is instantiated.
		public static GameObject Prefab (GameObject go) {
			objects.Remove(go);
			foreach (Transform t in go.transform.children) Prefab(t.gameObject);
			return go;
		}

		public static void Click (float x, float y) {
			click = new Vector3(x, y, 0);
		}

		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			Input.down = click != null;
			Input.taken = false;
			if (click != null) Input.mousePosition = click.Value;
			click = null;
			// Scripts added by a Start get theirs in the same frame.
			for (List<MonoBehaviour> fresh; (fresh = Live<MonoBehaviour>().Where(b => !b.started && b.enabled).ToList()).Count > 0; )
				foreach (MonoBehaviour b in fresh) {
					b.started = true;
					b.Send("Start");
				}
			Physics(deltaTime);
			if (Input.down) {
				Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// Every collider under the point gets OnMouseDown, while Unity sends it only to
				// the one its ray hits first.
				foreach (BoxCollider2D c in Live<BoxCollider2D>().Where(c => Overlap(c, p, new Vector3())).ToList())
					SendTo(c.gameObject, "OnMouseDown");
			}
			foreach (MonoBehaviour b in Scripts()) if (b.started && b.enabled) b.Send("Update");
			// One OnGUI call a frame, while Unity calls OnGUI once per GUI event, layout and
			// repaint included.
			foreach (MonoBehaviour b in Scripts()) if (b.started && b.enabled) b.Send("OnGUI");
			Input.down = false;
			Flush();
			if (levelToLoad != null) {
				string scene = levelToLoad;
				levelToLoad = null;
				foreach (GameObject o in objects.Where(o => !Root(o).kept).ToList()) Object.Destroy(o);
				Flush();
				touching.Clear();
				Load(scene);
			}
		}

		static void Load (string scene) {
			Application.loadedLevelName = scene;
			// A name not registered throws KeyNotFoundException here, while Unity logs an error
			// that the level could not be loaded.
			builders[scene]();
		}

		internal static GameObject Copy (GameObject original, Transform parent) {
			GameObject go = new GameObject(original.name) { tag = original.tag };
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			go.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components.Where(c => !(c is Transform))) {
				Component k = c.Clone();
				k.gameObject = go;
				if (k is MonoBehaviour m) m.started = false;
				go.components.Add(k);
			}
			if (parent != null) {
				Vector3 local = go.transform.localPosition;
				go.transform.parent = parent;
				go.transform.localPosition = local;
			}
			foreach (Transform t in original.transform.children) Copy(t.gameObject, go.transform);
			return go;
		}

		static IEnumerable<MonoBehaviour> Scripts () {
			return Live<MonoBehaviour>().ToList();
		}

		static IEnumerable<T> Live<T> () where T : Component {
			return objects.Where(o => !o.destroyed).SelectMany(o => o.components.OfType<T>()).Where(c => !c.destroyed);
		}

		static GameObject Root (GameObject o) {
			Transform t = o.transform;
			while (t.parent != null) t = t.parent;
			return t.gameObject;
		}

		static Rigidbody2D Body (Collider2D c) {
			for (Transform t = c.transform; t != null; t = t.parent) {
				Rigidbody2D r = t.gameObject.GetComponent<Rigidbody2D>();
				if (r != null && !r.destroyed) return r;
			}
			return null;
		}

		static bool Overlap (BoxCollider2D a, Vector3 centre, Vector3 size) {
			Vector3 s = a.transform.lossyScale, p = a.transform.position;
			return Math.Abs(p.x - centre.x) * 2 <= Math.Abs(a.size.x * s.x) + size.x && Math.Abs(p.y - centre.y) * 2 <= Math.Abs(a.size.y * s.y) + size.y;
		}

		static void Physics (float deltaTime) {
			foreach (Rigidbody2D r in Live<Rigidbody2D>().ToList()) {
				// Gravity is applied to every body alike and mass is never read; contacts only
				// send messages below, so bodies pass through one another instead of being pushed
				// apart as in Unity.
				r.velocity.y -= 9.81f * deltaTime;
				r.transform.position += (Vector3)r.velocity * deltaTime;
			}
			List<BoxCollider2D> colliders = Live<BoxCollider2D>().ToList();
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					BoxCollider2D a = colliders[i], b = colliders[j];
					Vector3 s = b.transform.lossyScale;
					if (Root(a.gameObject) == Root(b.gameObject) || (Body(a) == null && Body(b) == null)
						|| !Overlap(a, b.transform.position, new Vector3(Math.Abs(b.size.x * s.x), Math.Abs(b.size.y * s.y), 0))) continue;
					now.Add((a, b));
					// Only Enter messages are sent; this stub has no Stay or Exit ones, which
					// Unity sends.
					if (touching.Contains((a, b)) || a.destroyed || b.destroyed) continue;
					if (a.isTrigger || b.isTrigger) {
						SendTo(a.gameObject, "OnTriggerEnter2D", b);
						SendTo(b.gameObject, "OnTriggerEnter2D", a);
					} else {
						SendTo(a.gameObject, "OnCollisionEnter2D", Hit(b));
						SendTo(b.gameObject, "OnCollisionEnter2D", Hit(a));
					}
				}
			touching = now;
		}

		static Collision2D Hit (Collider2D other) {
			Rigidbody2D r = Body(other);
			return new Collision2D { gameObject = r != null ? r.gameObject : other.gameObject, collider = other };
		}

		static void SendTo (GameObject go, string message, params object[] args) {
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) b.Send(message, args);
		}

		// Destroy acts here, at the end of the frame.
		static void Flush () {
			foreach (Object o in doomed.ToList()) {
				if (o is GameObject go) {
					if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
					Drop(go);
				} else if (o is Component c) c.gameObject.components.Remove(c);
			}
			doomed.Clear();
		}

		static void Drop (GameObject go) {
			objects.Remove(go);
			foreach (Transform t in go.transform.children) Drop(t.gameObject);
		}
	}
}
