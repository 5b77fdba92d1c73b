// Stands in for the engine's math types: vectors, quaternion, matrix, colours, rectangles, Mathf, Random.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;

		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0f, 0f); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y); }
		}

		public float sqrMagnitude
		{
			get { return x * x + y * y; }
		}

		/// <summary>Makes the length 1; a vector too short to scale becomes zero.</summary>
		public void Normalize()
		{
			float length = magnitude;
			this = length > 1E-05f ? new Vector2(x / length, y / length) : zero;
		}

		public static float Dot(Vector2 lhs, Vector2 rhs)
		{
			return lhs.x * rhs.x + lhs.y * rhs.y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static Vector2 operator *(Vector2 a, float d)
		{
			return new Vector2(a.x * d, a.y * d);
		}

		public static Vector2 operator *(float d, Vector2 a)
		{
			return new Vector2(a.x * d, a.y * d);
		}

		/// <summary>Equal when nearly equal, as the engine compares.</summary>
		public static bool operator ==(Vector2 lhs, Vector2 rhs)
		{
			return (lhs - rhs).sqrMagnitude < 9.99999944E-11f;
		}

		public static bool operator !=(Vector2 lhs, Vector2 rhs)
		{
			return !(lhs == rhs);
		}

		public override bool Equals(object other)
		{
			return other is Vector2 && x.Equals(((Vector2)other).x) && y.Equals(((Vector2)other).y);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2);
		}

		public override string ToString()
		{
			return string.Format("({0:F1}, {1:F1})", x, y);
		}
	}

	/// <summary>
	/// Unlike Unity's Vector3, this stub declares no == or != operator, so two Vector3 values
	/// cannot be compared with them here. Unity defines both and treats two vectors as equal when
	/// the squared length of their difference is below 9.99999944E-11, as Vector2 above does.
	/// </summary>
	public struct Vector3
	{
		public float x;

		public float y;

		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y)
		{
			this.x = x;
			this.y = y;
			z = 0f;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1f, 1f, 1f); }
		}

		public static Vector3 up
		{
			get { return new Vector3(0f, 1f, 0f); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public float sqrMagnitude
		{
			get { return x * x + y * y + z * z; }
		}

		/// <summary>Length 1, or zero for a vector too short to scale.</summary>
		public Vector3 normalized
		{
			get
			{
				float length = magnitude;
				return length > 1E-05f ? this / length : zero;
			}
		}

		public static float Dot(Vector3 lhs, Vector3 rhs)
		{
			return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z;
		}

		public static Vector3 Cross(Vector3 lhs, Vector3 rhs)
		{
			return new Vector3(lhs.y * rhs.z - lhs.z * rhs.y, lhs.z * rhs.x - lhs.x * rhs.z, lhs.x * rhs.y - lhs.y * rhs.x);
		}

		/// <summary>t is clamped to 0..1.</summary>
		public static Vector3 Lerp(Vector3 from, Vector3 to, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator *(float d, Vector3 a)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		public override string ToString()
		{
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x;

		public float y;

		public float z;

		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(0f, 0f, 0f, 1f); }
		}

		/// <summary>A rotation of angle degrees about axis.</summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float length = axis.magnitude;
			if (length < 1E-06f)
			{
				return identity;
			}
			double half = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(half) / length;
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		/// <summary>Rotates z degrees about z, then x about x, then y about y.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, new Vector3(0f, 1f, 0f)) * AngleAxis(x, new Vector3(1f, 0f, 0f)) * AngleAxis(z, new Vector3(0f, 0f, 1f));
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		/// <summary>The angles Euler takes, each in 0..360.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				float m01 = 2f * (x * y - w * z), m02 = 2f * (x * z + w * y);
				float m00 = 1f - 2f * (y * y + z * z), m10 = 2f * (x * y + w * z), m11 = 1f - 2f * (x * x + z * z);
				float m12 = 2f * (y * z - w * x), m20 = 2f * (x * z - w * y), m22 = 1f - 2f * (x * x + y * y);
				double ex = Math.Asin(Math.Max(-1f, Math.Min(1f, -m12)));
				double ey, ez;
				if (Math.Abs(m12) < 0.9999f)
				{
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(m10, m11);
				}
				else
				{
					ey = Math.Atan2(-m20, m00);
					ez = 0.0;
				}
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
			set { this = Euler(value); }
		}

		private static float Degrees(double radians)
		{
			float degrees = (float)(radians * Mathf.Rad2Deg);
			return degrees < 0f ? degrees + 360f : degrees;
		}

		internal static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return n > 0f ? new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n) : q;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float x2 = q.x * 2f, y2 = q.y * 2f, z2 = q.z * 2f;
			float xx = q.x * x2, yy = q.y * y2, zz = q.z * z2, xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
			float wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
			return new Vector3(
				(1f - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z,
				(xy + wz) * v.x + (1f - (xx + zz)) * v.y + (yz - wx) * v.z,
				(xz - wy) * v.x + (yz + wx) * v.y + (1f - (xx + yy)) * v.z);
		}
	}

	public struct Matrix4x4
	{
		public float m00, m01, m02, m03;

		public float m10, m11, m12, m13;

		public float m20, m21, m22, m23;

		public float m30, m31, m32, m33;

		/// <summary>Translation, rotation and scale: a point is scaled, then rotated, then moved.</summary>
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Vector3 c0 = q * new Vector3(s.x, 0f, 0f), c1 = q * new Vector3(0f, s.y, 0f), c2 = q * new Vector3(0f, 0f, s.z);
			Matrix4x4 m = new Matrix4x4();
			m.m00 = c0.x; m.m01 = c1.x; m.m02 = c2.x; m.m03 = pos.x;
			m.m10 = c0.y; m.m11 = c1.y; m.m12 = c2.y; m.m13 = pos.y;
			m.m20 = c0.z; m.m21 = c1.z; m.m22 = c2.z; m.m23 = pos.z;
			m.m33 = 1f;
			return m;
		}

		public Vector3 MultiplyPoint(Vector3 v)
		{
			float px = m00 * v.x + m01 * v.y + m02 * v.z + m03;
			float py = m10 * v.x + m11 * v.y + m12 * v.z + m13;
			float pz = m20 * v.x + m21 * v.y + m22 * v.z + m23;
			float pw = 1f / (m30 * v.x + m31 * v.y + m32 * v.z + m33);
			return new Vector3(px * pw, py * pw, pz * pw);
		}

		public Vector3 MultiplyVector(Vector3 v)
		{
			return new Vector3(m00 * v.x + m01 * v.y + m02 * v.z, m10 * v.x + m11 * v.y + m12 * v.z, m20 * v.x + m21 * v.y + m22 * v.z);
		}
	}

	public struct Color
	{
		public float r;

		public float g;

		public float b;

		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public static Color white
		{
			get { return new Color(1f, 1f, 1f, 1f); }
		}

		public static Color black
		{
			get { return new Color(0f, 0f, 0f, 1f); }
		}

		/// <summary>t is clamped to 0..1.</summary>
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public static Color operator *(Color a, float b)
		{
			return new Color(a.r * b, a.g * b, a.b * b, a.a * b);
		}

		internal Color32 ToColor32()
		{
			return new Color32(ToByte(r), ToByte(g), ToByte(b), ToByte(a));
		}

		private static byte ToByte(float f)
		{
			return (byte)Math.Round(Mathf.Clamp01(f) * 255f);
		}

		public override string ToString()
		{
			return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Color32
	{
		public byte r;

		public byte g;

		public byte b;

		public byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		internal Color ToColor()
		{
			return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
		}
	}

	public struct Rect
	{
		private float m_XMin;

		private float m_YMin;

		private float m_Width;

		private float m_Height;

		public Rect(float left, float top, float width, float height)
		{
			m_XMin = left;
			m_YMin = top;
			m_Width = width;
			m_Height = height;
		}

		public float width
		{
			get { return m_Width; }
		}

		public float height
		{
			get { return m_Height; }
		}

		public float xMin
		{
			get { return m_XMin; }
		}

		public float xMax
		{
			get { return m_XMin + m_Width; }
		}

		public float yMin
		{
			get { return m_YMin; }
		}

		public float yMax
		{
			get { return m_YMin + m_Height; }
		}
	}

	public struct Bounds
	{
		private Vector3 m_Center;

		private Vector3 m_Extents;

		internal Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 center
		{
			get { return m_Center; }
		}

		public Vector3 size
		{
			get { return m_Extents * 2f; }
		}
	}

	public static class Mathf
	{
		public const float PI = 3.14159274f;

		public const float Deg2Rad = 0.0174532924f;

		public const float Rad2Deg = 57.29578f;

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static int Abs(int value)
		{
			return Math.Abs(value);
		}

		/// <summary>1 for zero or more, else -1.</summary>
		public static float Sign(float f)
		{
			return f >= 0f ? 1f : -1f;
		}

		public static float Sin(float f)
		{
			return (float)Math.Sin(f);
		}

		public static float Cos(float f)
		{
			return (float)Math.Cos(f);
		}

		public static float Tan(float f)
		{
			return (float)Math.Tan(f);
		}

		public static float Atan2(float y, float x)
		{
			return (float)Math.Atan2(y, x);
		}

		public static float Sqrt(float f)
		{
			return (float)Math.Sqrt(f);
		}

		public static float Pow(float f, float p)
		{
			return (float)Math.Pow(f, p);
		}

		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}

		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}

		public static int CeilToInt(float f)
		{
			return (int)Math.Ceiling(f);
		}

		/// <summary>Halves round to the even integer, as the engine does.</summary>
		public static float Round(float f)
		{
			return (float)Math.Round(f);
		}

		/// <summary>Halves round to the even integer, as the engine does.</summary>
		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}

		public static float Min(float a, float b)
		{
			return a < b ? a : b;
		}

		public static int Min(int a, int b)
		{
			return a < b ? a : b;
		}

		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}

		public static int Max(int a, int b)
		{
			return a > b ? a : b;
		}

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static int Clamp(int value, int min, int max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Clamp01(float value)
		{
			return Clamp(value, 0f, 1f);
		}

		/// <summary>t is clamped to 0..1.</summary>
		public static float Lerp(float from, float to, float t)
		{
			return from + (to - from) * Clamp01(t);
		}

		/// <summary>Lerp that turns the short way round, in degrees.</summary>
		public static float LerpAngle(float a, float b, float t)
		{
			float delta = Repeat(b - a, 360f);
			if (delta > 180f)
			{
				delta -= 360f;
			}
			return a + delta * Clamp01(t);
		}

		/// <summary>t wrapped into 0..length.</summary>
		public static float Repeat(float t, float length)
		{
			// This stub returns the raw remainder. Unity clamps the same expression to 0..length,
			// so here float rounding can give a result of exactly length, or a little outside the
			// range, where Unity would not. For example, t = -1E-08 with length 360 gives 360
			// here, since the floor is -1 and -1E-08 + 360 rounds to 360. LerpAngle takes its
			// delta from this call.
			return t - Floor(t / length) * length;
		}
	}

	/// <summary>The engine's random numbers, from a fixed seed so runs repeat.</summary>
	public static class Random
	{
		private static System.Random s_random = new System.Random(0);

		internal static void Reset()
		{
			s_random = new System.Random(0);
		}

		/// <summary>0..1, both ends included.</summary>
		public static float value
		{
			get { return (float)(s_random.Next(0, 16777217) / 16777216.0); }
		}

		/// <summary>min..max, both ends included.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		/// <summary>min..max-1; min when max is not above min.</summary>
		public static int Range(int min, int max)
		{
			return max > min ? s_random.Next(min, max) : min;
		}
	}
}
