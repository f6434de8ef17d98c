// Engine stand-in (not Unity): plain Vector2/3/4, Quaternion (holds Euler angles only), Color and Mathf.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Plain value types with no rotation maths: Quaternion keeps only Euler angles, each wrapped
	/// to [0, 360) on its own, unlike Unity, which stores x, y, z, w and may read an equivalent
	/// rotation back as a different angle triple.
	/// </summary>
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) => (this.x, this.y) = (x, y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0f) => (this.x, this.y, this.z) = (x, y, z);

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);
	}

	public struct Quaternion
	{
		// Each angle within [0, 360), as Unity reads them back.
		public Vector3 eulerAngles;

		public static Quaternion identity => new Quaternion();

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };

		static float Wrap(float angle)
		{
			angle %= 360f;
			if (angle < 0) angle += 360f;
			return angle >= 360f ? 0f : angle;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

		public static Color white => new Color(1, 1, 1);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f);
		public static Color clear => new Color(0, 0, 0, 0);

		public static void RGBToHSV(Color c, out float h, out float s, out float v)
		{
			float max = Math.Max(c.r, Math.Max(c.g, c.b)), d = max - Math.Min(c.r, Math.Min(c.g, c.b));
			v = max;
			s = max == 0 ? 0 : d / max;
			if (d == 0) h = 0;
			else if (max == c.r) h = ((c.g - c.b) / d + 6) % 6 / 6;
			else if (max == c.g) h = ((c.b - c.r) / d + 2) / 6;
			else h = ((c.r - c.g) / d + 4) / 6;
		}

		public static Color HSVToRGB(float h, float s, float v)
		{
			float h6 = (h - (float)Math.Floor(h)) * 6;
			int i = (int)h6;
			float f = h6 - i, p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
			switch (i % 6)
			{
				case 0: return new Color(v, t, p);
				case 1: return new Color(q, v, p);
				case 2: return new Color(p, v, t);
				case 3: return new Color(p, q, v);
				case 4: return new Color(t, p, v);
				default: return new Color(v, p, q);
			}
		}
	}

	public static class Mathf
	{
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		// Unity rounds halves to even, like Math.Round.
		public static int RoundToInt(float f) => (int)Math.Round(f);
		public static float Ceil(float f) => (float)Math.Ceiling(f);
		public static int Min(int a, int b) => Math.Min(a, b);
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Clamp01(float value) => Clamp(value, 0f, 1f);
		public static float LerpUnclamped(float a, float b, float t) => a + (b - a) * t;
	}
}
