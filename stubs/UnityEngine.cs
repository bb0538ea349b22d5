// Stand-in for the parts of the Unity engine (UnityEngine) that the game's scripts call. Unity can't
// run here and is not rebuilt: this keeps a plain scene of GameObjects and runs their scripts frame
// by frame when the host (Engine) asks it to.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return base.Equals (other);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		internal static List<GameObject> scene = new List<GameObject> ();
		static List<Object> toDestroy = new List<Object> ();

		public static void Destroy (Object obj)
		{
			toDestroy.Add (obj);
		}

		internal static void DestroyPending ()
		{
			foreach (Object obj in toDestroy.ToArray ())
				DestroyNow (obj);
			toDestroy.Clear ();
		}

		/// <summary>
		/// No OnDisable or OnDestroy is called here, unlike Unity, which calls both on the
		/// destroyed scripts.
		/// </summary>
		internal static void DestroyNow (Object obj)
		{
			if (obj is Component component) {
				component.gameObject.components.Remove (component);
			} else if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray ())
					DestroyNow (child.gameObject);
				foreach (Component c in go.components)
					c.destroyed = true;
				go.transform.SetParent (null);
				scene.Remove (go);
			}
			obj.destroyed = true;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return FindObjectsOfType<T> ().FirstOrDefault ();
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return scene.Where (go => go.activeInHierarchy).SelectMany (go => go.components.OfType<T> ()).ToArray ();
		}

		// Copies the GameObject with its children and components; references that lead inside the
		// original are pointed at their copies.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
			GameObject source = (GameObject)original;
			GameObject copy = CopyTree (source, null, copies);
			foreach (KeyValuePair<Object, Object> pair in copies) {
				// Every field is copied, private and non-serialized ones too, unlike Unity, which
				// copies only serialized fields.
				for (Type t = pair.Key.GetType (); pair.Key is Component && !(pair.Key is Transform) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo field in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						field.SetValue (pair.Value, CopyReference (field.GetValue (pair.Key), copies));
			}
			copy.name = source.name + "(Clone)";
			// The rotation argument is ignored, unlike Unity, which applies it.
			copy.transform.position = position;
			copy.SetActive (source.activeSelf);
			return copy;
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject (source.name);
			copy.activeSelf = false;
			copy.layer = source.layer;
			copy.transform.SetParent (parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copies [source] = copy;
			foreach (Component c in source.components.Where (c => !(c is Transform))) {
				Component cc = (Component)Activator.CreateInstance (c.GetType (), true);
				cc.gameObject = copy;
				copy.components.Add (cc);
				copies [c] = cc;
			}
			foreach (Transform child in source.transform.children)
				CopyTree (child.gameObject, copy.transform, copies).activeSelf = child.gameObject.activeSelf;
			copies [source.transform] = copy.transform;
			return copy;
		}

		static object CopyReference (object value, Dictionary<Object, Object> copies)
		{
			if (value is Object obj && copies.ContainsKey (obj))
				return copies [obj];
			if (value is Object[] array) {
				Array copy = Array.CreateInstance (array.GetType ().GetElementType (), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue (CopyReference (array [i], copies), i);
				return copy;
			}
			return value;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		public int layer;
		public bool activeSelf { get; internal set; }
		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			scene.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Deactivating calls no OnDisable, unlike Unity.
		/// </summary>
		public void SetActive (bool value)
		{
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!wasActive && activeInHierarchy)
				Activate ();
		}

		void Activate ()
		{
			foreach (Component c in components.ToArray ())
				c.Enable ();
			foreach (Transform child in transform.children.ToArray ())
				if (child.gameObject.activeSelf)
					child.gameObject.Activate ();
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			if (activeInHierarchy)
				component.Enable ();
			return component;
		}

		public static GameObject Find (string name)
		{
			return scene.FirstOrDefault (go => go.name == name && go.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		internal bool isLive {
			get { return !destroyed && gameObject.activeInHierarchy && (!(this is Behaviour) || ((Behaviour)this).enabled); }
		}

		internal void Enable ()
		{
			if (!awoken) {
				awoken = true;
				Call ("Awake");
			}
			if (isLive)
				Call ("OnEnable");
		}

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		// Calls a life-cycle method by name, private ones too, as Unity does.
		internal void Call (string method)
		{
			string key = GetType ().FullName + "." + method;
			if (!methods.TryGetValue (key, out MethodInfo info)) {
				for (Type t = GetType (); info == null && t != null; t = t.BaseType)
					info = t.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods [key] = info;
			}
			if (info != null)
				info.Invoke (this, null);
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		public Transform parent { get; private set; }

		public Vector3 position {
			// The parents' rotation and scale are ignored, unlike Unity, where world position goes
			// through them.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void SetParent (Transform newParent)
		{
			Vector3 world = position;
			if (parent != null)
				parent.children.Remove (this);
			parent = newParent;
			if (parent != null)
				parent.children.Add (this);
			position = world;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it calls no OnEnable or OnDisable, unlike Unity's property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.coroutines.Add (new Engine.Coroutine { owner = this, routine = routine });
			Engine.Resume (Engine.coroutines [Engine.coroutines.Count - 1]);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	// The host's part: runs frames at the fixed step and presses keys for the next frame.
	public static class Engine
	{
		internal class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public float resumeAt;
		}

		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode> (), down = new HashSet<KeyCode> ();

		public static void Press (KeyCode key)
		{
			pressed.Add (key);
		}

		public static void Run (float seconds)
		{
			for (int frame = 0; frame < Math.Round (seconds / Time.fixedDeltaTime); frame++)
				Frame ();
		}

		static void Frame ()
		{
			down = pressed;
			pressed = new HashSet<KeyCode> ();
			Component[] live = Object.scene.ToArray ().SelectMany (go => go.components).Where (c => c.isLive).ToArray ();
			foreach (Component c in live.Where (c => !c.started && c.isLive)) {
				c.started = true;
				c.Call ("Start");
			}
			if (Time.timeScale > 0f)
				Update (live, "FixedUpdate");
			Update (live, "Update");
			foreach (Coroutine routine in coroutines.ToArray ())
				if (Time.time >= routine.resumeAt)
					Resume (routine);
			Update (live, "LateUpdate");
			Time.time += Time.deltaTime;
			down.Clear ();
			Object.DestroyPending ();
		}

		static void Update (Component[] live, string method)
		{
			foreach (Component c in live)
				if (c.started && c.isLive)
					c.Call (method);
		}

		internal static void Resume (Coroutine routine)
		{
			// Only a destroyed owner ends the routine here, whereas Unity also stops coroutines
			// when the owner's object is deactivated.
			if (routine.owner == null || !routine.routine.MoveNext ()) {
				coroutines.Remove (routine);
			} else if (routine.routine.Current is WaitForSeconds wait) {
				routine.resumeAt = Time.time + wait.seconds;
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time;
		public static readonly float fixedDeltaTime = 0.02f;

		/// <summary>
		/// Every frame lasts the fixed step scaled by timeScale, unlike Unity, where deltaTime is
		/// the measured frame time.
		/// </summary>
		public static float deltaTime {
			get { return fixedDeltaTime * timeScale; }
		}

		public static float unscaledDeltaTime {
			get { return fixedDeltaTime; }
		}
	}

	public enum KeyCode
	{
		None,
		Escape,
	}

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key)
		{
			return Engine.down.Contains (key);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Application
	{
		public static string loadedLevelName = string.Empty;

		public static void OpenURL (string url)
		{
			Console.WriteLine ("OpenURL " + url);
		}

		public static void LoadLevel (string name)
		{
			// Destroys the root objects at once and loads nothing, unlike Unity, which builds the
			// named scene's objects.
			foreach (GameObject go in Object.scene.Where (go => go.transform.parent == null).ToArray ())
				Object.DestroyNow (go);
			loadedLevelName = name;
		}
	}

	public static class Resources
	{
		// A Sprite from path.png, or a TextAsset from the data file of that name; null when none.
		public static T Load<T> (string path) where T : Object
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path);
			if (typeof(T) == typeof(Sprite)) {
				if (!File.Exists (file + ".png"))
					return null;
				byte[] header = new byte[24];
				using (FileStream stream = File.OpenRead (file + ".png"))
					stream.ReadExactly (header);
				Texture2D texture = new Texture2D { width = Pixels (header, 16), height = Pixels (header, 20) };
				return new Sprite { name = Path.GetFileName (path), texture = texture, rect = new Rect (0, 0, texture.width, texture.height) } as T;
			}
			string folder = Path.GetDirectoryName (file);
			string found = Directory.Exists (folder) ? Directory.GetFiles (folder, Path.GetFileName (file) + ".*").FirstOrDefault (f => !f.EndsWith (".png")) : null;
			return found == null ? null : new TextAsset { name = Path.GetFileName (path), text = File.ReadAllText (found) } as T;
		}

		static int Pixels (byte[] header, int offset)
		{
			return header [offset] << 24 | header [offset + 1] << 16 | header [offset + 2] << 8 | header [offset + 3];
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Texture2D : Object
	{
		public int width, height;
	}

	public class Sprite : Object
	{
		public Rect rect;
		public Texture2D texture;

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public class Renderer : Component
	{
		public virtual Bounds bounds {
			get { return new Bounds (transform.position, new Vector3 ()); }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;

		// The sprite's size at 100 pixels a unit, times localScale, around the position.
		public override Bounds bounds {
			get {
				if (sprite == null)
					return base.bounds;
				Vector3 scale = transform.localScale;
				return new Bounds (transform.position, new Vector3 (sprite.rect.width / 100f * scale.x, sprite.rect.height / 100f * scale.y, 0f));
			}
		}
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds (Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 extents {
			get { return size * 0.5f; }
		}

		public Vector3 min {
			get { return center - extents; }
		}
	}

	public class BoxCollider2D : Component
	{
		public Vector2 size;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public float aspect {
			// Fixed at 16:9, unlike Unity, where the aspect follows the screen or render target.
			get { return 16f / 9f; }
		}

		public static Camera main {
			// Any active Camera counts, unlike Unity, which looks for an enabled camera tagged
			// MainCamera.
			get { return Object.FindObjectOfType<Camera> (); }
		}

		public Vector3 WorldToViewportPoint (Vector3 point)
		{
			Vector3 offset = point - transform.position;
			return new Vector3 (offset.x / (2f * orthographicSize * aspect) + 0.5f, offset.y / (2f * orthographicSize) + 0.5f, offset.z);
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		void OnEnable ()
		{
			isPlaying = true;
		}

		public void Stop (bool withChildren)
		{
			isPlaying = false;
			for (int i = 0; withChildren && i < transform.childCount; i++)
				if (transform.GetChild (i).GetComponent<ParticleSystem> () != null)
					transform.GetChild (i).GetComponent<ParticleSystem> ().Stop (true);
		}
	}

	public static class LayerMask
	{
		static List<string> layers;

		// The layer's number from the project's settings, -1 for an unknown name.
		public static int NameToLayer (string name)
		{
			if (layers == null) {
				string[] lines = File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"));
				layers = lines.SkipWhile (l => l.Trim () != "layers:").Skip (1).TakeWhile (l => l.Trim ().StartsWith ("-")).Select (l => l.Trim ().Substring (1).Trim ()).ToList ();
			}
			return name.Length == 0 ? -1 : layers.IndexOf (name);
		}
	}

	// Kept in a plain file, PlayerPrefs.txt in the working folder, one key=value a line.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Values {
			get {
				if (values == null)
					values = File.Exists (file) ? File.ReadAllLines (file).Where (l => l.Contains ('=')).ToDictionary (l => l.Split ('=') [0].Trim (), l => int.Parse (l.Split ('=') [1])) : new Dictionary<string, int> ();
				return values;
			}
		}

		public static int GetInt (string key)
		{
			return Values.TryGetValue (key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			Values [key] = value;
			File.WriteAllLines (file, values.Select (pair => pair.Key + "=" + pair.Value));
		}

		public static void DeleteAll ()
		{
			values = new Dictionary<string, int> ();
			File.Delete (file);
		}
	}

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so AddComponent adds no required component, unlike Unity.
		/// </summary>
		public RequireComponent (Type type)
		{
		}
	}

	public class SerializeField : Attribute
	{
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity = new Quaternion ();
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white {
			get { return new Color (1f, 1f, 1f, 1f); }
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Rect (Rect source) : this (source.x, source.y, source.width, source.height)
		{
		}

		public float xMin {
			get { return x; }
		}

		public float yMin {
			get { return y; }
			set { height += y - value; y = value; }
		}

		public float xMax {
			get { return x + width; }
		}

		public float yMax {
			get { return y + height; }
		}

		public Vector2 center {
			get { return new Vector2 (x + width * 0.5f, y + height * 0.5f); }
		}
	}

	public static class Mathf
	{
		public static float Max (float a, float b)
		{
			return Math.Max (a, b);
		}

		public static float Min (float a, float b)
		{
			return Math.Min (a, b);
		}

		public static float Abs (float f)
		{
			return Math.Abs (f);
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;

		// The stand-in reaches the alpha at once.
		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale)
		{
			// This sets color.a, whereas Unity fades the CanvasRenderer's alpha and leaves color
			// unchanged.
			color.a = alpha;
		}
	}

	public class Image : Graphic
	{
		public enum Type
		{
			Simple,
			Filled,
		}

		public Sprite sprite;
		public float fillAmount = 1f;
		public Type type;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
