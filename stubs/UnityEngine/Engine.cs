// Stand-in for the Unity engine: objects, transforms, coroutines and the frame loop.
using System.Collections;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal static List<GameObject> doomed = new();

		/// <summary>
		/// Unlike Unity, the copy keeps the original name without "(Clone)", is active even when
		/// the original is inactive, and takes no children of the original.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3? position = null, Quaternion? rotation = null)
		{
			var copy = new GameObject(original.name);
			copy.transform.localPosition = position ?? original.transform.position;
			copy.transform.localRotation = rotation ?? original.transform.rotation;
			foreach (var component in original.components.Skip(1))
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				clone.stage = 0;
				copy.components.Add(clone);
			}
			return copy;
		}

		public static void Destroy(GameObject obj) => doomed.Add(obj);

		public static T[] FindObjectsOfType<T>() => GameObject.all.Where(o => o.active).SelectMany(o => o.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new();
		internal List<Component> components = new();
		internal bool active = true;
		public Transform transform { get; }
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Only this object changes here, and its children stay active, unlike Unity, where an
		/// inactive parent deactivates its whole hierarchy.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

		internal void Send(string message, params object[] args) => components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Send(message, args));

		internal void Remove()
		{
			all.Remove(this);
			transform.p?.children.Remove(transform);
			transform.children.ToList().ForEach(c => c.gameObject.Remove());
		}
	}

	public class Component : Object
	{
		internal int stage; // 0 new, 1 awake, 2 started
		public GameObject gameObject { get; internal set; }
		public new string name => gameObject.name;
		public Transform transform => gameObject.transform;
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentsInChildren<T>().FirstOrDefault();
	}

	public class MonoBehaviour : Component
	{
		internal static List<(MonoBehaviour owner, IEnumerator steps, int due)> routines = new();

		// messages are found by name and parameter types, private or public
		internal void Send(string message, params object[] args) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Array.ConvertAll(args, a => a.GetType()))?.Invoke(this, args);

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				// Every yield other than WaitForSeconds, WaitForEndOfFrame included, resumes one
				// frame later, while Unity resumes WaitForEndOfFrame at the end of the same frame.
				// Seconds become whole frames, at least one.
				routines.Add((this, routine, Time.frame + (routine.Current is WaitForSeconds w ? Math.Max(1, (int)MathF.Round(w.seconds * 60)) : 1)));
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class WaitForEndOfFrame
	{
	}

	public class Transform : Component
	{
		internal Transform p;
		internal List<Transform> children = new();
		public Vector3 localPosition, localScale = new(1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => p;
			set
			{
				var (pos, rot) = (position, rotation);
				p?.children.Remove(this);
				p = value;
				p?.children.Add(this);
				(position, rotation) = (pos, rot);
			}
		}

		public Vector3 position
		{
			// This ignores the scale of the parents, unlike Unity, whose world position applies
			// it.
			get => p == null ? localPosition : p.position + p.rotation * localPosition;
			set => localPosition = p == null ? value : (Quaternion)N.Quaternion.Inverse(p.rotation.Q) * (value - p.position);
		}

		public Quaternion rotation
		{
			get => p == null ? localRotation : p.rotation * localRotation;
			set => localRotation = p == null ? value : N.Quaternion.Inverse(p.rotation.Q) * value.Q;
		}

		public void LookAt(Vector3 point)
		{
			var d = N.Vector3.Normalize(point - position);
			rotation = N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(d.X, d.Z), -MathF.Asin(d.Y), 0);
		}

		public Transform FindChild(string name) => children.Find(c => c.name == name);
	}

	public static class Time
	{
		public const float deltaTime = 1 / 60f, smoothDeltaTime = deltaTime;
		internal static int frame;
	}

	public static class Screen
	{
		public const int width = 1024, height = 768;
	}

	public static class Input
	{
		public static Dictionary<string, float> axes = new();
		public static HashSet<string> pressed = new(); // buttons, keys and "Mouse0", for one frame
		public static Vector3 mousePosition;
		public static bool anyKey => pressed.Count > 0;
		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
		public static bool GetButtonDown(string name) => pressed.Contains(name);
		public static bool GetMouseButtonDown(int button) => pressed.Contains("Mouse" + button);
	}

	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static readonly Dictionary<string, string> Prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new();
		public static string GetString(string key) => Prefs.GetValueOrDefault(key, "");
		public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
		public static void SetInt(string key, int value) => SetString(key, value.ToString());

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class SpaceAttribute : Attribute
	{
		public float height;
		public SpaceAttribute(float height) => this.height = height;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName;
		public static List<(string name, Action build)> levels = new();
		static (string name, Action build)? next;
		static HashSet<(SphereCollider, SphereCollider)> touching = new();

		public static void LoadLevel(int index) => next = levels[index];
		public static void LoadLevel(string name) => next = levels.Find(l => l.name == name);
		public static void OpenURL(string url) => Console.WriteLine("open: " + url);

		public static void Frame()
		{
			var components = Object.FindObjectsOfType<Component>();
			var scripts = components.OfType<MonoBehaviour>().ToList();
			for (int stage = 0; stage < 2; stage++)
			{
				foreach (var s in scripts.Where(s => s.stage == stage))
				{
					s.stage++;
					s.Send(stage == 0 ? "Awake" : "Start");
				}
			}
			foreach (var force in components.OfType<ConstantForce>())
			{
				var body = force.rigidbody;
				if (body.constraints != RigidbodyConstraints.FreezeAll)
				{
					body.velocity += force.transform.rotation * force.relativeForce * Time.deltaTime;
					body.position += body.velocity * Time.deltaTime;
				}
			}
			var spheres = components.OfType<SphereCollider>().ToList();
			var now = new HashSet<(SphereCollider, SphereCollider)>();
			for (int i = 0; i < spheres.Count; i++)
			{
				for (int j = i + 1; j < spheres.Count; j++)
				{
					var (a, b) = (spheres[i], spheres[j]);
					if ((a.rigidbody ?? b.rigidbody) != null && N.Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius && now.Add((a, b)) && !touching.Contains((a, b)))
					{
						a.gameObject.Send("OnCollisionEnter", new Collision { collider = b });
						b.gameObject.Send("OnCollisionEnter", new Collision { collider = a });
					}
				}
			}
			touching = now;
			scripts.ForEach(s => s.Send("Update"));
			foreach (var routine in MonoBehaviour.routines.Where(r => r.due <= Time.frame).ToList())
			{
				MonoBehaviour.routines.Remove(routine);
				routine.owner.StartCoroutine(routine.steps);
			}
			scripts.ForEach(s => s.Send("LateUpdate"));
			var camera = components.OfType<Camera>().FirstOrDefault();
			foreach (var r in components.OfType<Renderer>())
			{
				var p = camera.WorldToScreenPoint(r.transform.position);
				bool seen = p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height && p.z >= camera.nearClipPlane && p.z <= camera.farClipPlane;
				if (r.seen && !seen)
				{
					r.gameObject.Send("OnBecameInvisible");
				}
				r.seen = seen;
			}
			Object.doomed.ForEach(o => o.Remove());
			Object.doomed.Clear();
			if (next is var (name, build))
			{
				next = null;
				GameObject.all.ToList().ForEach(o => o.Remove());
				loadedLevelName = name;
				Console.WriteLine("level: " + name);
				build();
			}
			MonoBehaviour.routines.RemoveAll(r => !GameObject.all.Contains(r.owner.gameObject));
			Input.pressed.Clear();
			Time.frame++;
		}
	}
}
