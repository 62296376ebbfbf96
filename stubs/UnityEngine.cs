// Stand-in for the Unity engine, which can't run here: not Unity itself, only the types and members
// that the scripts in src/ call, plus the frame loop, messages, scene loading, sphere physics and
// per-frame input that the start (game/Program.cs) drives them with.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public float magnitude => System.MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => this * (1 / magnitude);
		public override string ToString() => $"({x:0.0},{y:0.0},{z:0.0})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		static Quaternion Axis(float x, float y, float z, float degrees)
		{
			float h = degrees * System.MathF.PI / 360, s = System.MathF.Sin(h);
			return new Quaternion(x * s, y * s, z * s, System.MathF.Cos(h));
		}
		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(Vector3 e) => Axis(0, 1, 0, e.y) * Axis(1, 0, 0, e.x) * Axis(0, 0, 1, e.z);
		public static Quaternion LookRotation(Vector3 f) => Euler(new Vector3(
			-System.MathF.Atan2(f.y, System.MathF.Sqrt(f.x * f.x + f.z * f.z)), System.MathF.Atan2(f.x, f.z), 0) * (180 / System.MathF.PI));
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public class Object
	{
		public string name;
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The cast lets only GameObjects be copied here, and Destroy casts the same way; Unity
			// accepts any Object for both, components included.
			var copy = ((GameObject)original).Copy(null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		// Deferred to the end of the frame, or of the frame t seconds later.
		public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add(((GameObject)obj, Engine.frame + (int)System.MathF.Round(t / Time.deltaTime)));
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag);
		public void SendMessage(string method, object value = null)
		{
			if (!Engine.Send(this, method, value)) Engine.log.Add("SendMessage " + method + " has no receiver!");
		}
		internal GameObject Copy(Transform parent)
		{
			var copy = new GameObject(name) { tag = tag };
			copy.transform.SetParent(parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.components.AddRange(components.Select(c => c.Clone(copy)));
			foreach (var child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string method, object value = null) => gameObject.SendMessage(method, value);
		internal Component Clone(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			c.started = false;
			return c;
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component
	{
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent { get; private set; }
		internal List<Transform> children = new List<Transform>();
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public Vector3 right => rotation * new Vector3(1, 0, 0);
		public Transform root => parent == null ? this : parent.root;
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
		public void SetParent(Transform p)
		{
			var pos = position;
			var rot = rotation;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = pos;
			rotation = rot;
		}
		public void DetachChildren() { foreach (var c in children.ToList()) c.SetParent(null); }
		public void LookAt(Vector3 target) => rotation = Quaternion.LookRotation(target - position);
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
	}

	public class RectTransform : Transform { }

	public enum ForceMode { Impulse }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		/// <summary>
		/// There is no gravity, no drag and no mode but Impulse: velocity changes only here. A
		/// Unity Rigidbody falls under gravity by default.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force * (1 / mass);
	}

	// A sphere round its object's position.
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public struct Ray { public Vector3 origin, direction; }

	public class Camera : Component
	{
		public static Camera main => Engine.objects.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		// A 60 degree tall view.
		public Ray ScreenPointToRay(Vector3 p)
		{
			float t = System.MathF.Tan(System.MathF.PI / 6) / (Screen.height / 2f);
			var d = new Vector3((p.x - Screen.width / 2f) * t, (p.y - Screen.height / 2f) * t, 1);
			return new Ray { origin = transform.position, direction = (transform.rotation * d).normalized };
		}
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public void PlayOneShot(AudioClip clip) => Engine.sounds.Add(clip?.name);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a)
		{
			// Channels are clamped to 0..1 here, while Unity's Color keeps values outside that
			// range.
			this.r = System.Math.Clamp(r, 0, 1);
			this.g = System.Math.Clamp(g, 0, 1);
			this.b = System.Math.Clamp(b, 0, 1);
			this.a = System.Math.Clamp(a, 0, 1);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class GUI
	{
		// GUI y counts from the top, the mouse's from the bottom.
		public static bool Button(Rect r, string text)
		{
			Engine.buttons.Add(text);
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			return Input.GetMouseButtonDown(0) && x >= r.x && x < r.x + r.width && y >= r.y && y < r.y + r.height;
		}
	}

	public enum KeyCode { W, A, S, D }

	// Set by the start before each frame.
	public static class Input
	{
		public static Vector3 mousePosition = new Vector3(400, 300, 0);
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool[] buttons = new bool[2], last = new bool[2];
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetMouseButton(int button) => buttons[button];
		public static bool GetMouseButtonDown(int button) => buttons[button] && !last[button];
		public static bool GetMouseButtonUp(int button) => !buttons[button] && last[button];
		/// <summary>
		/// Axes jump straight to -1, 0 or 1, while Unity by default smooths keyboard axes over
		/// several frames.
		/// </summary>
		public static float GetAxis(string axis) => axis == "Horizontal" ? Held(KeyCode.D) - Held(KeyCode.A) : Held(KeyCode.W) - Held(KeyCode.S);
		static float Held(KeyCode key) => GetKey(key) ? 1 : 0;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 800 by 600 screen, while in Unity these follow the window.
		/// </summary>
		public static int width = 800, height = 600;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static float value => random.Next(1000001) / 1000000f;
	}

	public static class Time
	{
		/// <summary>
		/// A fixed 1/60 s step, while Unity measures deltaTime each frame.
		/// </summary>
		public static float deltaTime => 1f / 60;
	}

	public static class Application
	{
		public static bool quit;
		public static void LoadLevel(string name) => Engine.next = name;
		public static void Quit() => quit = true;
	}

	// What Unity's player does with the scene: one frame at a time, messages by name, scene loading.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		public static List<string> sounds = new List<string>(), buttons = new List<string>(), log = new List<string>();
		public static string scene, next;
		internal static List<(GameObject obj, int frame)> doomed = new List<(GameObject, int)>();
		internal static int frame;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Load(string name)
		{
			objects.Clear();
			doomed.Clear();
			touching.Clear();
			scene = name;
			next = null;
			buttons.Clear();
			scenes[name]();
		}

		// Keeps a built object out of the scene, as a prefab to copy.
		public static GameObject Prefab(GameObject obj)
		{
			foreach (var t in Tree(obj.transform)) objects.Remove(t.gameObject);
			return obj;
		}

		static IEnumerable<Transform> Tree(Transform t) => t.children.SelectMany(Tree).Prepend(t);

		public static void Frame()
		{
			var live = objects.SelectMany(g => g.components).ToList();
			foreach (var c in live.Where(c => !c.started).ToList())
			{
				c.started = true;
				Call(c, "Start", null);
			}
			Physics();
			foreach (var c in live) Call(c, "Update", null);
			buttons.Clear();
			// OnGUI runs once a frame here, while Unity calls it for each GUI event, often several
			// times a frame.
			foreach (var c in live) Call(c, "OnGUI", null);
			foreach (var d in doomed.Where(d => d.frame <= frame).ToList())
			{
				doomed.Remove(d);
				foreach (var t in Tree(d.obj.transform)) objects.Remove(t.gameObject);
			}
			frame++;
			Input.last = (bool[])Input.buttons.Clone();
			if (next != null) Load(next);
		}

		static bool Call(Component c, string method, object value)
		{
			var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			return m != null;
		}

		internal static bool Send(GameObject obj, string method, object value = null) =>
			obj.components.ToList().Count(c => Call(c, method, value)) > 0;

		// Rigidbodies move, then overlapping spheres under different roots meet.
		static void Physics()
		{
			foreach (var b in objects.SelectMany(g => g.components).OfType<Rigidbody>().ToList())
				b.transform.position += b.velocity * Time.deltaTime;
			var cs = objects.SelectMany(g => g.components).OfType<Collider>()
				.Select(c => (c, root: c.transform.root, at: c.transform.position)).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
					if (cs[i].root != cs[j].root && (cs[i].at - cs[j].at).magnitude < cs[i].c.radius + cs[j].c.radius)
						now.Add((cs[i].c, cs[j].c));
			foreach (var p in now)
			{
				bool enter = !touching.Contains(p);
				Meet(p, enter ? "OnTriggerEnter" : "OnTriggerStay", enter);
			}
			foreach (var p in touching.Where(p => !now.Contains(p) && objects.Contains(p.Item1.gameObject) && objects.Contains(p.Item2.gameObject)))
				Meet(p, "OnTriggerExit", false);
			touching = now;
		}

		static void Meet((Collider a, Collider b) p, string trigger, bool enter)
		{
			if (p.a.isTrigger || p.b.isTrigger)
			{
				Send(p.a.gameObject, trigger, p.b);
				Send(p.b.gameObject, trigger, p.a);
			}
			else if (enter)
			{
				// Solid pairs get only OnCollisionEnter, while Unity also sends OnCollisionStay
				// and OnCollisionExit.
				Send(p.a.gameObject, "OnCollisionEnter", new Collision { gameObject = Body(p.b) });
				Send(p.b.gameObject, "OnCollisionEnter", new Collision { gameObject = Body(p.a) });
			}
		}

		// A collision names the object that holds the other collider's rigidbody, as Unity does.
		static GameObject Body(Collider c)
		{
			for (var t = c.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>() != null) return t.gameObject;
			return c.gameObject;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Color color = new Color(1, 1, 1, 1);
		public Sprite sprite;
		/// <summary>
		/// This is a separate RectTransform with no GameObject, unlike Unity, where it is the
		/// object's own transform. Scaling it here leaves transform untouched.
		/// </summary>
		public RectTransform rectTransform = new RectTransform();
	}

	public class Text : Component
	{
		public string text = "";
	}
}
