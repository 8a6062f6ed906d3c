// Stand-in for the game engine's math types: 2D and 3D vectors, rectangles, colours and random numbers.
using System;

namespace UnityEngine
{
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		/// <summary>
		/// Any nonzero length is divided out here, both here and in Vector3's normalized; Unity
		/// returns the zero vector once the length is under 1e-5.
		/// </summary>
		public Vector2 normalized { get { float m = magnitude; return m > 0 ? this / m : this; } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float f) { return new Vector2(a.x * f, a.y * f); }
		public static Vector2 operator /(Vector2 a, float f) { return new Vector2(a.x / f, a.y / f); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return string.Format("({0:0.##}, {1:0.##})", x, y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { float m = magnitude; return m > 0 ? this / m : this; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static float Angle(Vector3 from, Vector3 to) {
			float d = Dot(from.normalized, to.normalized);
			return (float)(Math.Acos(Mathf.Clamp(d, -1, 1)) * 180 / Math.PI);
		}

		// Turns the direction and blends the length, as a point on an arc from a to b.
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp(t, 0, 1);
			Vector3 na = a.normalized, nb = b.normalized;
			float d = Mathf.Clamp(Dot(na, nb), -1, 1);
			Vector3 side = nb - na * d;
			if (side.magnitude < 1e-5f)
				return a + (b - a) * t;
			double turn = Math.Acos(d) * t;
			Vector3 dir = na * (float)Math.Cos(turn) + side.normalized * (float)Math.Sin(turn);
			return dir * Mathf.Lerp(a.magnitude, b.magnitude, t);
		}

		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		/// <summary>
		/// Both far edges count as inside here; Unity's Rect.Contains excludes x + width and y +
		/// height.
		/// </summary>
		public bool Contains(Vector2 p) { return p.x >= x && p.x <= x + width && p.y >= y && p.y <= y + height; }
		public override string ToString() { return string.Format("({0:0}, {1:0}, {2:0}x{3:0})", x, y, width, height); }
	}

	public struct Color {
		public float r, g, b, a;
		public static Color clear { get { return new Color(); } }
	}

	public static class Mathf {
		public static float Abs(float value) { return Math.Abs(value); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}
}
