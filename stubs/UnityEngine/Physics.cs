// Stand-in for the Unity engine: camera, colliders, bodies, renderers, sound.
using N = System.Numerics;

namespace UnityEngine
{
	public class Camera : Component
	{
		const float tan = 0.57735026f; // half of the vertical field of view of 60°
		public float nearClipPlane = 0.3f, farClipPlane;
		/// <summary>
		/// This takes the first active camera whatever its tag and throws when there is none, while
		/// Unity picks the camera tagged MainCamera and gives null without one.
		/// </summary>
		public static Camera main => Object.FindObjectsOfType<Camera>()[0];

		public Vector3 ScreenToWorldPoint(Vector3 s) => transform.position + new Vector3((2 * s.x - Screen.width) / Screen.height * s.z * tan, (2 * s.y / Screen.height - 1) * s.z * tan, s.z);

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var d = p - transform.position;
			return new Vector3((d.x / (d.z * tan) * Screen.height + Screen.width) / 2, (d.y / (d.z * tan) + 1) * Screen.height / 2, d.z);
		}

		public Ray ScreenPointToRay(Vector3 s) => new(transform.position, ScreenToWorldPoint(s with { z = 1 }) - transform.position);
	}

	public record struct Ray(Vector3 origin, Vector3 direction);

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = default;
			float nearest = float.MaxValue;
			var direction = N.Vector3.Normalize(ray.direction);
			foreach (var sphere in Object.FindObjectsOfType<SphereCollider>())
			{
				N.Vector3 m = sphere.transform.position - ray.origin;
				float along = N.Vector3.Dot(m, direction);
				float t = along - MathF.Sqrt(sphere.radius * sphere.radius - m.LengthSquared() + along * along); // NaN when the ray misses
				if (t > 0 && t < nearest)
				{
					nearest = t;
					hit.collider = sphere;
				}
			}
			return hit.collider != null;
		}
	}

	public class Collider : Component
	{
	}

	public class SphereCollider : Collider
	{
		public float radius;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public enum RigidbodyConstraints { None, FreezeAll }

	/// <summary>
	/// There is no gravity here, unlike Unity's default.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public RigidbodyConstraints constraints;
		public Vector3 position { get => transform.position; set => transform.position = value; }
	}

	public class ConstantForce : Component
	{
		public Vector3 relativeForce;
	}

	public class Renderer : Component
	{
		public Material material = new();
		internal bool seen;
	}

	public class TrailRenderer : Renderer
	{
		public float time;
	}

	public class Material
	{
		public Dictionary<string, Color> colors = new();
		public Color color { get => colors.GetValueOrDefault("_Color"); set => colors["_Color"] = value; }
		public void SetColor(string name, Color value) => colors[name] = value;
	}

	public class ParticleSystem : Component
	{
		public Color startColor;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) => this.name = name;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public void Play() => Console.WriteLine("sound: " + clip.name);
	}
}
