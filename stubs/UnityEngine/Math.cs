// Stand-in for the Unity engine: vectors, rotations, colours and the math helpers the game's
// scripts call. Left-handed axes and Euler angles applied z, then x, then y, as in the engine.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => $"({x:F2}, {y:F2})";
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0) { }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 up => new Vector3(0, 1, 0);

		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 toTarget = target - current;
			float distance = toTarget.magnitude;
			return distance <= maxDistanceDelta || distance == 0 ? target : current + toTarget / distance * maxDistanceDelta;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		public static Quaternion Euler(float x, float y, float z) {
			return Axis(y, new Vector3(0, 1, 0)) * Axis(x, new Vector3(1, 0, 0)) * Axis(z, new Vector3(0, 0, 1));
		}

		static Quaternion Axis(float degrees, Vector3 axis) {
			float half = degrees * Mathf.Deg2Rad / 2;
			float s = MathF.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
		}

		/// <summary>
		/// Angles in degrees, each within 0 to 360.
		/// </summary>
		public Vector3 eulerAngles {
			get {
				float ex = MathF.Asin(Mathf.Clamp(-2 * (y * z - w * x), -1, 1));
				float ey = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float ez = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees(float radians) {
			float d = radians * Mathf.Rad2Deg % 360;
			return d < 0 ? d + 360 : d;
		}

		/// <summary>
		/// The rotation whose forward is the given direction and whose up leans toward upwards.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross(upwards, f).normalized;
			Vector3 u = Vector3.Cross(f, r);
			return Euler(MathF.Asin(-f.y) * Mathf.Rad2Deg, MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, MathF.Atan2(r.y, u.y) * Mathf.Rad2Deg);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 axis = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(axis, v) * 2;
			return v + t * q.w + Vector3.Cross(axis, t);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1, 1, 1);
		public static Color red => new Color(1, 0, 0);
		public static Color blue => new Color(0, 0, 1);
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color32(Color c) => new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		static byte Byte(float f) => (byte)MathF.Round(Mathf.Clamp01(f) * 255);
	}

	public static class Mathf {
		public const float Rad2Deg = 180 / MathF.PI;
		public const float Deg2Rad = MathF.PI / 180;

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
		public static float Clamp01(float value) => Clamp(value, 0, 1);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
	}

	/// <summary>
	/// InitState makes runs repeatable.
	/// </summary>
	public static class Random {
		static System.Random generator = new System.Random();

		/// <summary>
		/// A seed makes runs repeat here, but the numbers come from System.Random, so a given seed
		/// draws a different sequence than Unity's generator gives for that seed.
		/// </summary>
		public static void InitState(int seed) => generator = new System.Random(seed);

		/// <summary>
		/// Both ends included.
		/// </summary>
		public static float Range(float minInclusive, float maxInclusive) {
			return minInclusive + (maxInclusive - minInclusive) * (float)(generator.Next() / (double)(int.MaxValue - 1));
		}

		/// <summary>
		/// The maximum is excluded.
		/// </summary>
		public static int Range(int minInclusive, int maxExclusive) {
			// When minInclusive is not below maxExclusive, this stub always returns minInclusive.
			// Unity returns min only when the two are equal; for a reversed range it draws a value
			// from between the two ends instead.
			return minInclusive < maxExclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;
		}
	}
}
