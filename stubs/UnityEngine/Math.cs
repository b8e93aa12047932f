// Stand-in for the Unity engine: vectors, rotations and colours, done with System.Numerics.
using N = System.Numerics;

namespace UnityEngine
{
	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero => new(0, 0, 0);
		public static Vector3 right => new(1, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
		public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
	}

	public record struct Quaternion(float x, float y, float z, float w)
	{
		const float rad = MathF.PI / 180;
		internal N.Quaternion Q => new(x, y, z, w);
		public static implicit operator Quaternion(N.Quaternion q) => new(q.X, q.Y, q.Z, q.W);
		public static Quaternion identity => new(0, 0, 0, 1);
		public static Quaternion Euler(float x, float y, float z) => N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad);
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => N.Quaternion.Lerp(a.Q, b.Q, Math.Clamp(t, 0, 1));
		public static Quaternion operator *(Quaternion a, Quaternion b) => a.Q * b.Q;
		public static Vector3 operator *(Quaternion q, Vector3 v) => N.Vector3.Transform(v, q.Q);
	}

	/// <summary>
	/// Colours here have no alpha channel, unlike Unity's four-channel Color.
	/// </summary>
	public record struct Color(float r, float g, float b)
	{
		public static readonly Color white = new(1, 1, 1), blue = new(0, 0, 1), green = new(0, 1, 0), red = new(1, 0, 0), yellow = new(1, 1, 0);
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	}

	public static class Random
	{
		static readonly System.Random rng = new();
		public static int Range(int min, int max) => rng.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * rng.Next(16777217) / 16777216f;
	}
}
