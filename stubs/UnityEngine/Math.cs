// Stand-in for Unity's value types: Vector2, Vector3, Quaternion (held as Euler angles),
// Color, Rect and the Mathf functions that the game calls.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero {
			get { return new Vector2 (0f, 0f); }
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 (float x, float y) : this (x, y, 0f) {
		}

		public static Vector3 zero {
			get { return new Vector3 (0f, 0f, 0f); }
		}

		public static Vector3 up {
			get { return new Vector3 (0f, 1f, 0f); }
		}

		public float magnitude {
			get { return Mathf.Sqrt (x * x + y * y + z * z); }
		}

		public Vector3 normalized {
			get { float m = magnitude; return m > 1e-5f ? this / m : zero; }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator / (Vector3 a, float d) {
			return new Vector3 (a.x / d, a.y / d, a.z / d);
		}

		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}
	}

	/// <summary>
	/// A default Quaternion here holds zero angles and acts as no rotation, unlike Unity, where new
	/// Quaternion() has all four components zero.
	/// </summary>
	public struct Quaternion {
		Vector3 euler;

		public Vector3 eulerAngles {
			get { return euler; }
			set { euler = new Vector3 (Transform.Wrap (value.x), Transform.Wrap (value.y), Transform.Wrap (value.z)); }
		}

		public static Quaternion Euler (float x, float y, float z) {
			Quaternion q = new Quaternion ();
			q.eulerAngles = new Vector3 (x, y, z);
			return q;
		}

		// The rotation about the axis normal to both vectors, taken back to Z, X, Y Euler angles.
		public static Quaternion FromToRotation (Vector3 fromDirection, Vector3 toDirection) {
			Vector3 a = fromDirection.normalized, b = toDirection.normalized;
			Vector3 k = Vector3.Cross (a, b);
			float s = k.magnitude, c = Vector3.Dot (a, b);
			k = s > 1e-6f ? k / s : new Vector3 (1f, 0f, 0f);
			if (s <= 1e-6f && c > 0f)
				return Euler (0f, 0f, 0f);
			float t = 1f - c;
			float m02 = t * k.x * k.z + s * k.y, m10 = t * k.x * k.y + s * k.z, m11 = t * k.y * k.y + c;
			float m12 = t * k.y * k.z - s * k.x, m22 = t * k.z * k.z + c;
			return Euler (Mathf.Asin (Mathf.Clamp (-m12, -1f, 1f)) * Mathf.Rad2Deg,
				Mathf.Atan2 (m02, m22) * Mathf.Rad2Deg, Mathf.Atan2 (m10, m11) * Mathf.Rad2Deg);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color (float r, float g, float b) : this (r, g, b, 1f) {
		}

		public static Color red { get { return new Color (1f, 0f, 0f); } }
		public static Color green { get { return new Color (0f, 1f, 0f); } }
		public static Color white { get { return new Color (1f, 1f, 1f); } }

		// Equal when each channel is within Unity's tolerance.
		public static bool operator == (Color x, Color y) {
			return Mathf.Abs (x.r - y.r) < 1e-5f && Mathf.Abs (x.g - y.g) < 1e-5f
				&& Mathf.Abs (x.b - y.b) < 1e-5f && Mathf.Abs (x.a - y.a) < 1e-5f;
		}

		public static bool operator != (Color x, Color y) {
			return !(x == y);
		}

		public override bool Equals (object other) {
			return other is Color && this == (Color)other;
		}

		public override int GetHashCode () {
			return r.GetHashCode () ^ g.GetHashCode () ^ b.GetHashCode () ^ a.GetHashCode ();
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

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / Math.PI);

		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Cos (float f) { return (float)Math.Cos (f); }
		public static float Asin (float f) { return (float)Math.Asin (f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
		public static float Sqrt (float f) { return (float)Math.Sqrt (f); }
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Round (float f) { return (float)Math.Round (f, MidpointRounding.ToEven); }

		public static float Clamp (float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}

		public static float Clamp01 (float value) {
			return Clamp (value, 0f, 1f);
		}
	}
}
