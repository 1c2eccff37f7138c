// Stand-in for the Unity engine, not the engine itself: vectors, rotations, colours, Mathf and Random.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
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

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 back => new Vector3 (0, 0, -1);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);

		public float magnitude => (float) Math.Sqrt (x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		// Exact equality, unlike the engine's tolerance.
		public static bool operator == (Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals (object o) => o is Vector3 v && this == v;
		public override int GetHashCode () => HashCode.Combine (x, y, z);

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01 (t);
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
		}

		/// <summary>
		/// Internal in this stub, whereas Unity's Vector3.Cross is public.
		/// </summary>
		internal static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		// Degrees, applied in the engine's order: Z, then X, then Y.
		public static Quaternion Euler (float x, float y, float z) => Turn (y, 1) * Turn (x, 0) * Turn (z, 2);
		public static Quaternion Euler (Vector3 euler) => Euler (euler.x, euler.y, euler.z);

		static Quaternion Turn (float degrees, int axis)
		{
			double h = degrees * Mathf.Deg2Rad / 2;
			float s = (float) Math.Sin (h);
			return new Quaternion (axis == 0 ? s : 0, axis == 1 ? s : 0, axis == 2 ? s : 0, (float) Math.Cos (h));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z), t = 2 * Vector3.Cross (u, v);
			return v + q.w * t + Vector3.Cross (u, t);
		}

		// Rotations are unit quaternions, so the conjugate is the inverse.
		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color (1, 1, 1);
		public static Color grey => new Color (0.5f, 0.5f, 0.5f);

		// Scales all four channels, alpha too, as the engine does.
		public static Color operator * (Color c, float f) => new Color (c.r * f, c.g * f, c.b * f, c.a * f);
		/// <summary>
		/// Compares channels exactly, whereas Unity's Color equality compares the colours as
		/// four-component vectors within a small tolerance.
		/// </summary>
		public static bool operator == (Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		public static bool operator != (Color x, Color y) => !(x == y);
		public override bool Equals (object o) => o is Color c && this == c;
		public override int GetHashCode () => HashCode.Combine (r, g, b, a);
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color (Color32 c) => new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float) (Math.PI / 180), Rad2Deg = (float) (180 / Math.PI);

		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static int Clamp (int value, int min, int max) => value < min ? min : value > max ? max : value;
		public static float Clamp01 (float value) => Clamp (value, 0, 1);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01 (t);
		public static float Abs (float f) => Math.Abs (f);
		public static float Sign (float f) => f >= 0 ? 1 : -1;
		public static float Round (float f) => (float) Math.Round (f);
		public static int FloorToInt (float f) => (int) Math.Floor (f);
		public static int CeilToInt (float f) => (int) Math.Ceiling (f);
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random ();

		// Excludes max.
		public static int Range (int min, int max) => max > min ? rng.Next (min, max) : min;
		/// <summary>
		/// Never returns max here, since NextDouble stays below one, whereas Unity's float Range
		/// can return max.
		/// </summary>
		public static float Range (float min, float max) => min + (float) rng.NextDouble () * (max - min);

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do
					v = new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f));
				while (v.magnitude > 1);
				return v;
			}
		}
	}
}
