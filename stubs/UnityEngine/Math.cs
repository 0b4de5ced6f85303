// Stand-in for the Unity engine's value types and maths: Vector2, Vector3, Quaternion, Rect, Color,
// Mathf and Random. A plain replacement so the scripts run outside the engine.
using System;

namespace UnityEngine {
	/// <summary>
	/// Holds only fields, a constructor, conversion to Vector3 and a formatted ToString; Unity's
	/// Vector2 also has arithmetic operators.
	/// </summary>
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0);
		}

		public override string ToString () {
			return string.Format ("({0:0.###}, {1:0.###})", x, y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 v, float f) {
			return new Vector3 (v.x * f, v.y * f, v.z * f);
		}

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

		// Rotates z degrees around z, then x around x, then y around y.
		public static Quaternion Euler (float x, float y, float z) {
			float h = (float)Math.PI / 360;
			float cx = (float)Math.Cos (x * h), sx = (float)Math.Sin (x * h);
			float cy = (float)Math.Cos (y * h), sy = (float)Math.Sin (y * h);
			float cz = (float)Math.Cos (z * h), sz = (float)Math.Sin (z * h);
			return new Quaternion {
				x = cy * sx * cz + sy * cx * sz,
				y = sy * cx * cz - cy * sx * sz,
				z = cy * cx * sz - sy * sx * cz,
				w = cy * cx * cz + sy * sx * sz
			};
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

		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString () {
			return string.Format ("({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", x, y, width, height);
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

		public static Color Lerp (Color from, Color to, float t) {
			return new Color (Mathf.Lerp (from.r, to.r, t), Mathf.Lerp (from.g, to.g, t), Mathf.Lerp (from.b, to.b, t), Mathf.Lerp (from.a, to.a, t));
		}
	}

	public static class Mathf {
		public static float Lerp (float from, float to, float t) {
			return from + (to - from) * Math.Clamp (t, 0, 1);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static float Range (float min, float max) {
			// Never returns max, since NextDouble stays below 1; Unity's float Range can return
			// max.
			return min + (float)random.NextDouble () * (max - min);
		}
	}
}
