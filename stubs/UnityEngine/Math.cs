// Stand-in for the Unity engine (UnityEngine): vectors, colours, quaternions, matrices, rays, Mathf and Random with real math.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float aX, float aY) { x = aX; y = aY; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }
		public static Vector2 up { get { return new Vector2(0f, 1f); } }
		public static Vector2 right { get { return new Vector2(1f, 0f); } }

		public float this[int aIndex]
		{
			get { return aIndex == 0 ? x : aIndex == 1 ? y : throw new IndexOutOfRangeException("Invalid Vector2 index!"); }
			set { if (aIndex == 0) x = value; else if (aIndex == 1) y = value; else throw new IndexOutOfRangeException("Invalid Vector2 index!"); }
		}

		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public Vector2 normalized { get { Vector2 lV = this; lV.Normalize(); return lV; } }

		public void Set(float aX, float aY) { x = aX; y = aY; }

		public void Normalize()
		{
			float lMag = magnitude;
			if (lMag > 1E-05f) { x /= lMag; y /= lMag; }
			else { x = 0f; y = 0f; }
		}

		public void Scale(Vector2 aScale) { x *= aScale.x; y *= aScale.y; }
		public static Vector2 Scale(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
		public static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
		public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01(t); return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); }
		public static Vector2 MoveTowards(Vector2 aCurrent, Vector2 aTarget, float aMaxDistanceDelta)
		{
			Vector2 lDelta = aTarget - aCurrent;
			float lMag = lDelta.magnitude;
			if (lMag <= aMaxDistanceDelta || lMag == 0f) return aTarget;
			return aCurrent + lDelta / lMag * aMaxDistanceDelta;
		}
		public static Vector2 Min(Vector2 a, Vector2 b) { return new Vector2(Math.Min(a.x, b.x), Math.Min(a.y, b.y)); }
		public static Vector2 Max(Vector2 a, Vector2 b) { return new Vector2(Math.Max(a.x, b.x), Math.Max(a.y, b.y)); }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

		public override bool Equals(object aOther) { return aOther is Vector2 && ((Vector2)aOther).x.Equals(x) && ((Vector2)aOther).y.Equals(y); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
		public string ToString(string aFormat) { return "(" + x.ToString(aFormat, CultureInfo.InvariantCulture) + ", " + y.ToString(aFormat, CultureInfo.InvariantCulture) + ")"; }
	}

	public struct Vector3
	{
		public const float kEpsilon = 1E-05f;
		public float x;
		public float y;
		public float z;

		public Vector3(float aX, float aY, float aZ) { x = aX; y = aY; z = aZ; }
		public Vector3(float aX, float aY) { x = aX; y = aY; z = 0f; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

		public float this[int aIndex]
		{
			get
			{
				switch (aIndex)
				{
					case 0: return x;
					case 1: return y;
					case 2: return z;
					default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
				}
			}
			set
			{
				switch (aIndex)
				{
					case 0: x = value; break;
					case 1: y = value; break;
					case 2: z = value; break;
					default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
				}
			}
		}

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return Normalize(this); } }

		public void Set(float aX, float aY, float aZ) { x = aX; y = aY; z = aZ; }
		public void Normalize() { this = Normalize(this); }
		public void Scale(Vector3 aScale) { x *= aScale.x; y *= aScale.y; z *= aScale.z; }

		public static Vector3 Normalize(Vector3 aValue)
		{
			float lMag = aValue.magnitude;
			return lMag > kEpsilon ? aValue / lMag : zero;
		}
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Magnitude(Vector3 a) { return a.magnitude; }
		public static float SqrMagnitude(Vector3 a) { return a.sqrMagnitude; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
		public static Vector3 MoveTowards(Vector3 aCurrent, Vector3 aTarget, float aMaxDistanceDelta)
		{
			Vector3 lDelta = aTarget - aCurrent;
			float lMag = lDelta.magnitude;
			if (lMag <= aMaxDistanceDelta || lMag == 0f) return aTarget;
			return aCurrent + lDelta / lMag * aMaxDistanceDelta;
		}
		public static Vector3 Project(Vector3 aVector, Vector3 aOnNormal)
		{
			float lSqr = Dot(aOnNormal, aOnNormal);
			return lSqr < float.Epsilon ? zero : aOnNormal * Dot(aVector, aOnNormal) / lSqr;
		}
		public static Vector3 Reflect(Vector3 aDirection, Vector3 aNormal) { return -2f * Dot(aNormal, aDirection) * aNormal + aDirection; }
		public static float Angle(Vector3 aFrom, Vector3 aTo)
		{
			float lDen = (float)Math.Sqrt(aFrom.sqrMagnitude * aTo.sqrMagnitude);
			if (lDen < 1E-15f) return 0f;
			return (float)Math.Acos(Mathf.Clamp(Dot(aFrom, aTo) / lDen, -1f, 1f)) * Mathf.Rad2Deg;
		}
		public static Vector3 ClampMagnitude(Vector3 aVector, float aMaxLength)
		{
			return aVector.sqrMagnitude > aMaxLength * aMaxLength ? aVector.normalized * aMaxLength : aVector;
		}
		public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
		public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object aOther)
		{
			if (!(aOther is Vector3)) return false;
			Vector3 lO = (Vector3)aOther;
			return x.Equals(lO.x) && y.Equals(lO.y) && z.Equals(lO.z);
		}
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
		public string ToString(string aFormat)
		{
			return "(" + x.ToString(aFormat, CultureInfo.InvariantCulture) + ", " + y.ToString(aFormat, CultureInfo.InvariantCulture) + ", " + z.ToString(aFormat, CultureInfo.InvariantCulture) + ")";
		}
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float aX, float aY, float aZ, float aW) { x = aX; y = aY; z = aZ; w = aW; }
		public Vector4(float aX, float aY, float aZ) { x = aX; y = aY; z = aZ; w = 0f; }
		public Vector4(float aX, float aY) { x = aX; y = aY; z = 0f; w = 0f; }

		public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }
		public static Vector4 one { get { return new Vector4(1f, 1f, 1f, 1f); } }

		public float this[int aIndex]
		{
			get
			{
				switch (aIndex)
				{
					case 0: return x;
					case 1: return y;
					case 2: return z;
					case 3: return w;
					default: throw new IndexOutOfRangeException("Invalid Vector4 index!");
				}
			}
			set
			{
				switch (aIndex)
				{
					case 0: x = value; break;
					case 1: y = value; break;
					case 2: z = value; break;
					case 3: w = value; break;
					default: throw new IndexOutOfRangeException("Invalid Vector4 index!");
				}
			}
		}

		public float sqrMagnitude { get { return x * x + y * y + z * z + w * w; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector4 normalized { get { float lM = magnitude; return lM > 1E-05f ? this / lM : zero; } }
		public void Set(float aX, float aY, float aZ, float aW) { x = aX; y = aY; z = aZ; w = aW; }

		public static float Dot(Vector4 a, Vector4 b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
		public static Vector4 Lerp(Vector4 a, Vector4 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static Vector4 Scale(Vector4 a, Vector4 b) { return new Vector4(a.x * b.x, a.y * b.y, a.z * b.z, a.w * b.w); }

		public static Vector4 operator +(Vector4 a, Vector4 b) { return new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w); }
		public static Vector4 operator -(Vector4 a, Vector4 b) { return new Vector4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w); }
		public static Vector4 operator -(Vector4 a) { return new Vector4(-a.x, -a.y, -a.z, -a.w); }
		public static Vector4 operator *(Vector4 a, float d) { return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d); }
		public static Vector4 operator *(float d, Vector4 a) { return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d); }
		public static Vector4 operator /(Vector4 a, float d) { return new Vector4(a.x / d, a.y / d, a.z / d, a.w / d); }
		public static bool operator ==(Vector4 a, Vector4 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector4 a, Vector4 b) { return !(a == b); }
		public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0f); }
		public static implicit operator Vector3(Vector4 v) { return new Vector3(v.x, v.y, v.z); }
		public static implicit operator Vector4(Vector2 v) { return new Vector4(v.x, v.y, 0f, 0f); }
		public static implicit operator Vector2(Vector4 v) { return new Vector2(v.x, v.y); }

		public override bool Equals(object aOther)
		{
			if (!(aOther is Vector4)) return false;
			Vector4 lO = (Vector4)aOther;
			return x.Equals(lO.x) && y.Equals(lO.y) && z.Equals(lO.z) && w.Equals(lO.w);
		}
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float aR, float aG, float aB, float aA) { r = aR; g = aG; b = aB; a = aA; }
		public Color(float aR, float aG, float aB) { r = aR; g = aG; b = aB; a = 1f; }

		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.921568632f, 0.0156862754f, 1f); } }
		public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }
		public static Color magenta { get { return new Color(1f, 0f, 1f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

		public float this[int aIndex]
		{
			get
			{
				switch (aIndex)
				{
					case 0: return r;
					case 1: return g;
					case 2: return b;
					case 3: return a;
					default: throw new IndexOutOfRangeException("Invalid Color index!");
				}
			}
			set
			{
				switch (aIndex)
				{
					case 0: r = value; break;
					case 1: g = value; break;
					case 2: b = value; break;
					case 3: a = value; break;
					default: throw new IndexOutOfRangeException("Invalid Color index!");
				}
			}
		}

		public float grayscale { get { return 0.299f * r + 0.587f * g + 0.114f * b; } }

		public static Color Lerp(Color aA, Color aB, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(aA.r + (aB.r - aA.r) * t, aA.g + (aB.g - aA.g) * t, aA.b + (aB.b - aA.b) * t, aA.a + (aB.a - aA.a) * t);
		}

		public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
		public static Color operator -(Color x, Color y) { return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
		public static Color operator *(Color x, Color y) { return new Color(x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a); }
		public static Color operator *(Color x, float d) { return new Color(x.r * d, x.g * d, x.b * d, x.a * d); }
		public static Color operator *(float d, Color x) { return new Color(x.r * d, x.g * d, x.b * d, x.a * d); }
		public static Color operator /(Color x, float d) { return new Color(x.r / d, x.g / d, x.b / d, x.a / d); }
		public static bool operator ==(Color x, Color y) { return (Vector4)x == (Vector4)y; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public static implicit operator Vector4(Color c) { return new Vector4(c.r, c.g, c.b, c.a); }
		public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }

		public override bool Equals(object aOther)
		{
			if (!(aOther is Color)) return false;
			Color lO = (Color)aOther;
			return r.Equals(lO.r) && g.Equals(lO.g) && b.Equals(lO.b) && a.Equals(lO.a);
		}
		public override int GetHashCode() { return ((Vector4)this).GetHashCode(); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte aR, byte aG, byte aB, byte aA) { r = aR; g = aG; b = aB; a = aA; }

		public static implicit operator Color32(Color c)
		{
			return new Color32((byte)(Mathf.Clamp01(c.r) * 255f), (byte)(Mathf.Clamp01(c.g) * 255f), (byte)(Mathf.Clamp01(c.b) * 255f), (byte)(Mathf.Clamp01(c.a) * 255f));
		}
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
		public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
	}

	public struct Quaternion
	{
		public const float kEpsilon = 1E-06f;
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float aX, float aY, float aZ, float aW) { x = aX; y = aY; z = aZ; w = aW; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public float this[int aIndex]
		{
			get
			{
				switch (aIndex)
				{
					case 0: return x;
					case 1: return y;
					case 2: return z;
					case 3: return w;
					default: throw new IndexOutOfRangeException("Invalid Quaternion index!");
				}
			}
			set
			{
				switch (aIndex)
				{
					case 0: x = value; break;
					case 1: y = value; break;
					case 2: z = value; break;
					case 3: w = value; break;
					default: throw new IndexOutOfRangeException("Invalid Quaternion index!");
				}
			}
		}

		public void Set(float aX, float aY, float aZ, float aW) { x = aX; y = aY; z = aZ; w = aW; }

		// Unity's Euler order: rotate around z, then x, then y (q = qy * qx * qz).
		public static Quaternion Euler(float aX, float aY, float aZ)
		{
			Quaternion lX = AngleAxis(aX, Vector3.right);
			Quaternion lY = AngleAxis(aY, Vector3.up);
			Quaternion lZ = AngleAxis(aZ, Vector3.forward);
			return lY * lX * lZ;
		}
		public static Quaternion Euler(Vector3 aEuler) { return Euler(aEuler.x, aEuler.y, aEuler.z); }

		public Vector3 eulerAngles
		{
			get
			{
				Quaternion lQ = Normalize(this);
				// Rotation matrix elements needed for the Y*X*Z decomposition.
				float lM12 = 2f * (lQ.y * lQ.z - lQ.w * lQ.x);
				float lM02 = 2f * (lQ.x * lQ.z + lQ.w * lQ.y);
				float lM22 = 1f - 2f * (lQ.x * lQ.x + lQ.y * lQ.y);
				float lM10 = 2f * (lQ.x * lQ.y + lQ.w * lQ.z);
				float lM11 = 1f - 2f * (lQ.x * lQ.x + lQ.z * lQ.z);
				float lM20 = 2f * (lQ.x * lQ.z - lQ.w * lQ.y);
				float lM00 = 1f - 2f * (lQ.y * lQ.y + lQ.z * lQ.z);
				float lX, lY, lZ;
				float lSinX = Mathf.Clamp(-lM12, -1f, 1f);
				lX = (float)Math.Asin(lSinX);
				if (Math.Abs(lSinX) < 0.99999f)
				{
					lY = (float)Math.Atan2(lM02, lM22);
					lZ = (float)Math.Atan2(lM10, lM11);
				}
				else
				{
					lY = (float)Math.Atan2(-lM20, lM00);
					lZ = 0f;
				}
				return new Vector3(WrapDegrees(lX * Mathf.Rad2Deg), WrapDegrees(lY * Mathf.Rad2Deg), WrapDegrees(lZ * Mathf.Rad2Deg));
			}
			set { this = Euler(value); }
		}

		private static float WrapDegrees(float aDegrees)
		{
			aDegrees = aDegrees % 360f;
			if (aDegrees < 0f) aDegrees += 360f;
			if (aDegrees >= 359.9999f) aDegrees = 0f;
			return aDegrees;
		}

		public static Quaternion AngleAxis(float aAngle, Vector3 aAxis)
		{
			Vector3 lAxis = aAxis.normalized;
			double lHalf = aAngle * Mathf.Deg2Rad * 0.5;
			float lSin = (float)Math.Sin(lHalf);
			return new Quaternion(lAxis.x * lSin, lAxis.y * lSin, lAxis.z * lSin, (float)Math.Cos(lHalf));
		}

		public void ToAngleAxis(out float aAngle, out Vector3 aAxis)
		{
			Quaternion lQ = Normalize(this);
			aAngle = 2f * (float)Math.Acos(Mathf.Clamp(lQ.w, -1f, 1f)) * Mathf.Rad2Deg;
			float lS = (float)Math.Sqrt(1f - lQ.w * lQ.w);
			aAxis = lS < 0.0001f ? Vector3.right : new Vector3(lQ.x / lS, lQ.y / lS, lQ.z / lS);
		}

		public static Quaternion LookRotation(Vector3 aForward) { return LookRotation(aForward, Vector3.up); }

		public static Quaternion LookRotation(Vector3 aForward, Vector3 aUp)
		{
			Vector3 lF = aForward.normalized;
			if (lF.sqrMagnitude < 1E-10f) return identity;
			Vector3 lR = Vector3.Cross(aUp, lF);
			if (lR.sqrMagnitude < 1E-10f)
			{
				// Forward parallel to up: pick any perpendicular right axis.
				lR = Vector3.Cross(Math.Abs(lF.y) < 0.9f ? Vector3.up : Vector3.forward, lF);
			}
			lR = lR.normalized;
			Vector3 lU = Vector3.Cross(lF, lR);
			// Matrix columns: right, up, forward.
			float lM00 = lR.x, lM01 = lU.x, lM02 = lF.x;
			float lM10 = lR.y, lM11 = lU.y, lM12 = lF.y;
			float lM20 = lR.z, lM21 = lU.z, lM22 = lF.z;
			return FromMatrix(lM00, lM01, lM02, lM10, lM11, lM12, lM20, lM21, lM22);
		}

		internal static Quaternion FromMatrix(float m00, float m01, float m02, float m10, float m11, float m12, float m20, float m21, float m22)
		{
			Quaternion lQ;
			float lTrace = m00 + m11 + m22;
			if (lTrace > 0f)
			{
				float lS = (float)Math.Sqrt(lTrace + 1f) * 2f;
				lQ = new Quaternion((m21 - m12) / lS, (m02 - m20) / lS, (m10 - m01) / lS, 0.25f * lS);
			}
			else if (m00 > m11 && m00 > m22)
			{
				float lS = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				lQ = new Quaternion(0.25f * lS, (m01 + m10) / lS, (m02 + m20) / lS, (m21 - m12) / lS);
			}
			else if (m11 > m22)
			{
				float lS = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				lQ = new Quaternion((m01 + m10) / lS, 0.25f * lS, (m12 + m21) / lS, (m02 - m20) / lS);
			}
			else
			{
				float lS = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
				lQ = new Quaternion((m02 + m20) / lS, (m12 + m21) / lS, 0.25f * lS, (m10 - m01) / lS);
			}
			return Normalize(lQ);
		}

		public static Quaternion FromToRotation(Vector3 aFrom, Vector3 aTo)
		{
			Vector3 lF = aFrom.normalized;
			Vector3 lT = aTo.normalized;
			float lDot = Vector3.Dot(lF, lT);
			if (lDot > 0.999999f) return identity;
			if (lDot < -0.999999f)
			{
				Vector3 lAxis = Vector3.Cross(Vector3.right, lF);
				if (lAxis.sqrMagnitude < 1E-6f) lAxis = Vector3.Cross(Vector3.up, lF);
				return AngleAxis(180f, lAxis);
			}
			Vector3 lC = Vector3.Cross(lF, lT);
			return Normalize(new Quaternion(lC.x, lC.y, lC.z, 1f + lDot));
		}

		public static Quaternion Inverse(Quaternion aRotation)
		{
			float lN = Dot(aRotation, aRotation);
			if (lN < 1E-12f) return identity;
			return new Quaternion(-aRotation.x / lN, -aRotation.y / lN, -aRotation.z / lN, aRotation.w / lN);
		}

		public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		public static float Angle(Quaternion a, Quaternion b)
		{
			float lDot = Math.Min(Math.Abs(Dot(Normalize(a), Normalize(b))), 1f);
			return lDot > 0.999999f ? 0f : (float)Math.Acos(lDot) * 2f * Mathf.Rad2Deg;
		}

		internal static Quaternion Normalize(Quaternion q)
		{
			float lMag = (float)Math.Sqrt(Dot(q, q));
			if (lMag < 1E-12f) return identity;
			return new Quaternion(q.x / lMag, q.y / lMag, q.z / lMag, q.w / lMag);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return SlerpUnclamped(a, b, Mathf.Clamp01(t)); }

		private static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
		{
			float lDot = Dot(a, b);
			if (lDot < 0f) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); lDot = -lDot; }
			if (lDot > 0.9995f) return Lerp(a, b, t);
			double lTheta = Math.Acos(lDot);
			double lSin = Math.Sin(lTheta);
			float lA = (float)(Math.Sin((1 - t) * lTheta) / lSin);
			float lB = (float)(Math.Sin(t * lTheta) / lSin);
			return Normalize(new Quaternion(a.x * lA + b.x * lB, a.y * lA + b.y * lB, a.z * lA + b.z * lB, a.w * lA + b.w * lB));
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			return Normalize(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
		}

		public static Quaternion RotateTowards(Quaternion aFrom, Quaternion aTo, float aMaxDegreesDelta)
		{
			float lAngle = Angle(aFrom, aTo);
			if (lAngle == 0f) return aTo;
			return SlerpUnclamped(aFrom, aTo, Math.Min(1f, aMaxDegreesDelta / lAngle));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion aRotation, Vector3 aPoint)
		{
			float lX = aRotation.x * 2f, lY = aRotation.y * 2f, lZ = aRotation.z * 2f;
			float lXX = aRotation.x * lX, lYY = aRotation.y * lY, lZZ = aRotation.z * lZ;
			float lXY = aRotation.x * lY, lXZ = aRotation.x * lZ, lYZ = aRotation.y * lZ;
			float lWX = aRotation.w * lX, lWY = aRotation.w * lY, lWZ = aRotation.w * lZ;
			return new Vector3(
				(1f - (lYY + lZZ)) * aPoint.x + (lXY - lWZ) * aPoint.y + (lXZ + lWY) * aPoint.z,
				(lXY + lWZ) * aPoint.x + (1f - (lXX + lZZ)) * aPoint.y + (lYZ - lWX) * aPoint.z,
				(lXZ - lWY) * aPoint.x + (lYZ + lWX) * aPoint.y + (1f - (lXX + lYY)) * aPoint.z);
		}

		public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

		public override bool Equals(object aOther)
		{
			if (!(aOther is Quaternion)) return false;
			Quaternion lO = (Quaternion)aOther;
			return x.Equals(lO.x) && y.Equals(lO.y) && z.Equals(lO.z) && w.Equals(lO.w);
		}
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	public struct Matrix4x4
	{
		public float m00, m01, m02, m03;
		public float m10, m11, m12, m13;
		public float m20, m21, m22, m23;
		public float m30, m31, m32, m33;

		public static Matrix4x4 zero { get { return new Matrix4x4(); } }

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 lM = new Matrix4x4();
				lM.m00 = 1f; lM.m11 = 1f; lM.m22 = 1f; lM.m33 = 1f;
				return lM;
			}
		}

		public float this[int aRow, int aColumn]
		{
			get { return this[aRow + aColumn * 4]; }
			set { this[aRow + aColumn * 4] = value; }
		}

		// Column-major index, as Unity.
		public float this[int aIndex]
		{
			get
			{
				switch (aIndex)
				{
					case 0: return m00; case 1: return m10; case 2: return m20; case 3: return m30;
					case 4: return m01; case 5: return m11; case 6: return m21; case 7: return m31;
					case 8: return m02; case 9: return m12; case 10: return m22; case 11: return m32;
					case 12: return m03; case 13: return m13; case 14: return m23; case 15: return m33;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
			set
			{
				switch (aIndex)
				{
					case 0: m00 = value; break; case 1: m10 = value; break; case 2: m20 = value; break; case 3: m30 = value; break;
					case 4: m01 = value; break; case 5: m11 = value; break; case 6: m21 = value; break; case 7: m31 = value; break;
					case 8: m02 = value; break; case 9: m12 = value; break; case 10: m22 = value; break; case 11: m32 = value; break;
					case 12: m03 = value; break; case 13: m13 = value; break; case 14: m23 = value; break; case 15: m33 = value; break;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
		}

		public Vector4 GetColumn(int i) { return new Vector4(this[0, i], this[1, i], this[2, i], this[3, i]); }
		public Vector4 GetRow(int i) { return new Vector4(this[i, 0], this[i, 1], this[i, 2], this[i, 3]); }
		public void SetColumn(int i, Vector4 v) { this[0, i] = v.x; this[1, i] = v.y; this[2, i] = v.z; this[3, i] = v.w; }
		public void SetRow(int i, Vector4 v) { this[i, 0] = v.x; this[i, 1] = v.y; this[i, 2] = v.z; this[i, 3] = v.w; }

		public Vector3 MultiplyPoint(Vector3 v)
		{
			float lX = m00 * v.x + m01 * v.y + m02 * v.z + m03;
			float lY = m10 * v.x + m11 * v.y + m12 * v.z + m13;
			float lZ = m20 * v.x + m21 * v.y + m22 * v.z + m23;
			float lW = m30 * v.x + m31 * v.y + m32 * v.z + m33;
			if (lW == 0f) lW = 1f;
			return new Vector3(lX / lW, lY / lW, lZ / lW);
		}

		public Vector3 MultiplyPoint3x4(Vector3 v)
		{
			return new Vector3(m00 * v.x + m01 * v.y + m02 * v.z + m03, m10 * v.x + m11 * v.y + m12 * v.z + m13, m20 * v.x + m21 * v.y + m22 * v.z + m23);
		}

		public Vector3 MultiplyVector(Vector3 v)
		{
			return new Vector3(m00 * v.x + m01 * v.y + m02 * v.z, m10 * v.x + m11 * v.y + m12 * v.z, m20 * v.x + m21 * v.y + m22 * v.z);
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			Matrix4x4 lR = new Matrix4x4();
			for (int lRow = 0; lRow < 4; lRow++)
			{
				for (int lCol = 0; lCol < 4; lCol++)
				{
					float lSum = 0f;
					for (int k = 0; k < 4; k++) lSum += a[lRow, k] * b[k, lCol];
					lR[lRow, lCol] = lSum;
				}
			}
			return lR;
		}

		public static Vector4 operator *(Matrix4x4 m, Vector4 v)
		{
			return new Vector4(
				m.m00 * v.x + m.m01 * v.y + m.m02 * v.z + m.m03 * v.w,
				m.m10 * v.x + m.m11 * v.y + m.m12 * v.z + m.m13 * v.w,
				m.m20 * v.x + m.m21 * v.y + m.m22 * v.z + m.m23 * v.w,
				m.m30 * v.x + m.m31 * v.y + m.m32 * v.z + m.m33 * v.w);
		}

		public static Matrix4x4 TRS(Vector3 aPos, Quaternion aRot, Vector3 aScale)
		{
			Vector3 lX = aRot * new Vector3(aScale.x, 0f, 0f);
			Vector3 lY = aRot * new Vector3(0f, aScale.y, 0f);
			Vector3 lZ = aRot * new Vector3(0f, 0f, aScale.z);
			Matrix4x4 lM = identity;
			lM.m00 = lX.x; lM.m10 = lX.y; lM.m20 = lX.z;
			lM.m01 = lY.x; lM.m11 = lY.y; lM.m21 = lY.z;
			lM.m02 = lZ.x; lM.m12 = lZ.y; lM.m22 = lZ.z;
			lM.m03 = aPos.x; lM.m13 = aPos.y; lM.m23 = aPos.z;
			return lM;
		}

		public void SetTRS(Vector3 aPos, Quaternion aRot, Vector3 aScale) { this = TRS(aPos, aRot, aScale); }

		public static Matrix4x4 Scale(Vector3 v)
		{
			Matrix4x4 lM = identity;
			lM.m00 = v.x; lM.m11 = v.y; lM.m22 = v.z;
			return lM;
		}

		public Matrix4x4 transpose
		{
			get
			{
				Matrix4x4 lR = new Matrix4x4();
				for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) lR[i, j] = this[j, i];
				return lR;
			}
		}

		public bool isIdentity { get { return this == identity; } }

		public Matrix4x4 inverse { get { return Inverse(this); } }

		public static Matrix4x4 Inverse(Matrix4x4 m)
		{
			double[] lA = new double[16];
			for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) lA[i * 4 + j] = m[i, j];
			double[] lInv = new double[16];
			for (int i = 0; i < 4; i++) lInv[i * 4 + i] = 1.0;
			for (int lCol = 0; lCol < 4; lCol++)
			{
				int lPivot = lCol;
				for (int r = lCol + 1; r < 4; r++) if (Math.Abs(lA[r * 4 + lCol]) > Math.Abs(lA[lPivot * 4 + lCol])) lPivot = r;
				if (Math.Abs(lA[lPivot * 4 + lCol]) < 1E-12) return zero;
				if (lPivot != lCol)
				{
					for (int k = 0; k < 4; k++)
					{
						double lT = lA[lCol * 4 + k]; lA[lCol * 4 + k] = lA[lPivot * 4 + k]; lA[lPivot * 4 + k] = lT;
						lT = lInv[lCol * 4 + k]; lInv[lCol * 4 + k] = lInv[lPivot * 4 + k]; lInv[lPivot * 4 + k] = lT;
					}
				}
				double lD = lA[lCol * 4 + lCol];
				for (int k = 0; k < 4; k++) { lA[lCol * 4 + k] /= lD; lInv[lCol * 4 + k] /= lD; }
				for (int r = 0; r < 4; r++)
				{
					if (r == lCol) continue;
					double lF = lA[r * 4 + lCol];
					if (lF == 0.0) continue;
					for (int k = 0; k < 4; k++) { lA[r * 4 + k] -= lF * lA[lCol * 4 + k]; lInv[r * 4 + k] -= lF * lInv[lCol * 4 + k]; }
				}
			}
			Matrix4x4 lR = new Matrix4x4();
			for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) lR[i, j] = (float)lInv[i * 4 + j];
			return lR;
		}

		public static bool operator ==(Matrix4x4 a, Matrix4x4 b)
		{
			for (int i = 0; i < 16; i++) if (a[i] != b[i]) return false;
			return true;
		}
		public static bool operator !=(Matrix4x4 a, Matrix4x4 b) { return !(a == b); }
		public override bool Equals(object aOther) { return aOther is Matrix4x4 && this == (Matrix4x4)aOther; }
		public override int GetHashCode() { return GetColumn(0).GetHashCode() ^ (GetColumn(1).GetHashCode() << 2) ^ (GetColumn(2).GetHashCode() >> 2) ^ (GetColumn(3).GetHashCode() >> 1); }
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0:F5}\t{1:F5}\t{2:F5}\t{3:F5}\n{4:F5}\t{5:F5}\t{6:F5}\t{7:F5}\n{8:F5}\t{9:F5}\t{10:F5}\t{11:F5}\n{12:F5}\t{13:F5}\t{14:F5}\t{15:F5}\n",
				m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33);
		}
	}

	public struct Ray
	{
		private Vector3 myOrigin;
		private Vector3 myDirection;

		public Ray(Vector3 aOrigin, Vector3 aDirection) { myOrigin = aOrigin; myDirection = aDirection.normalized; }

		public Vector3 origin { get { return myOrigin; } set { myOrigin = value; } }
		public Vector3 direction { get { return myDirection; } set { myDirection = value.normalized; } }
		public Vector3 GetPoint(float aDistance) { return myOrigin + myDirection * aDistance; }
		public override string ToString() { return "Origin: " + myOrigin + ", Dir: " + myDirection; }
	}

	public struct Rect
	{
		private float myX, myY, myWidth, myHeight;

		public Rect(float aLeft, float aTop, float aWidth, float aHeight) { myX = aLeft; myY = aTop; myWidth = aWidth; myHeight = aHeight; }

		public static Rect MinMaxRect(float aLeft, float aTop, float aRight, float aBottom) { return new Rect(aLeft, aTop, aRight - aLeft, aBottom - aTop); }

		public float x { get { return myX; } set { myX = value; } }
		public float y { get { return myY; } set { myY = value; } }
		public float width { get { return myWidth; } set { myWidth = value; } }
		public float height { get { return myHeight; } set { myHeight = value; } }
		public float xMin { get { return myX; } set { float lMax = xMax; myX = value; myWidth = lMax - myX; } }
		public float yMin { get { return myY; } set { float lMax = yMax; myY = value; myHeight = lMax - myY; } }
		public float xMax { get { return myX + myWidth; } set { myWidth = value - myX; } }
		public float yMax { get { return myY + myHeight; } set { myHeight = value - myY; } }
		public Vector2 center { get { return new Vector2(myX + myWidth / 2f, myY + myHeight / 2f); } }

		public bool Contains(Vector2 aPoint) { return aPoint.x >= xMin && aPoint.x < xMax && aPoint.y >= yMin && aPoint.y < yMax; }
		public bool Contains(Vector3 aPoint) { return Contains(new Vector2(aPoint.x, aPoint.y)); }

		public static bool operator ==(Rect a, Rect b) { return a.myX == b.myX && a.myY == b.myY && a.myWidth == b.myWidth && a.myHeight == b.myHeight; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }
		public override bool Equals(object aOther) { return aOther is Rect && this == (Rect)aOther; }
		public override int GetHashCode() { return myX.GetHashCode() ^ (myWidth.GetHashCode() << 2) ^ (myY.GetHashCode() >> 2) ^ (myHeight.GetHashCode() >> 1); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", myX, myY, myWidth, myHeight); }
	}

	public struct Bounds
	{
		private Vector3 myCenter;
		private Vector3 myExtents;

		public Bounds(Vector3 aCenter, Vector3 aSize) { myCenter = aCenter; myExtents = aSize * 0.5f; }

		public Vector3 center { get { return myCenter; } set { myCenter = value; } }
		public Vector3 size { get { return myExtents * 2f; } set { myExtents = value * 0.5f; } }
		public Vector3 extents { get { return myExtents; } set { myExtents = value; } }
		public Vector3 min { get { return myCenter - myExtents; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return myCenter + myExtents; } set { SetMinMax(min, value); } }

		public void SetMinMax(Vector3 aMin, Vector3 aMax) { myExtents = (aMax - aMin) * 0.5f; myCenter = aMin + myExtents; }
		public void Encapsulate(Vector3 aPoint) { SetMinMax(Vector3.Min(min, aPoint), Vector3.Max(max, aPoint)); }
		public void Encapsulate(Bounds aBounds) { Encapsulate(aBounds.min); Encapsulate(aBounds.max); }
		public void Expand(float aAmount) { myExtents += new Vector3(aAmount, aAmount, aAmount) * 0.5f; }
		public void Expand(Vector3 aAmount) { myExtents += aAmount * 0.5f; }

		public bool Contains(Vector3 aPoint)
		{
			Vector3 lMin = min, lMax = max;
			return aPoint.x >= lMin.x && aPoint.x <= lMax.x && aPoint.y >= lMin.y && aPoint.y <= lMax.y && aPoint.z >= lMin.z && aPoint.z <= lMax.z;
		}

		public bool Intersects(Bounds aOther)
		{
			Vector3 lMin = min, lMax = max, lOMin = aOther.min, lOMax = aOther.max;
			return lMin.x <= lOMax.x && lMax.x >= lOMin.x && lMin.y <= lOMax.y && lMax.y >= lOMin.y && lMin.z <= lOMax.z && lMax.z >= lOMin.z;
		}

		public float SqrDistance(Vector3 aPoint)
		{
			Vector3 lMin = min, lMax = max;
			float lDist = 0f;
			for (int i = 0; i < 3; i++)
			{
				float lV = aPoint[i];
				if (lV < lMin[i]) lDist += (lMin[i] - lV) * (lMin[i] - lV);
				else if (lV > lMax[i]) lDist += (lV - lMax[i]) * (lV - lMax[i]);
			}
			return lDist;
		}

		public bool IntersectRay(Ray aRay)
		{
			float lDistance;
			return IntersectRay(aRay, out lDistance);
		}

		public bool IntersectRay(Ray aRay, out float aDistance)
		{
			return Physics.RayAabb(aRay.origin, aRay.direction, min, max, out aDistance);
		}

		public static bool operator ==(Bounds a, Bounds b) { return a.center == b.center && a.extents == b.extents; }
		public static bool operator !=(Bounds a, Bounds b) { return !(a == b); }
		public override bool Equals(object aOther) { return aOther is Bounds && this == (Bounds)aOther; }
		public override int GetHashCode() { return myCenter.GetHashCode() ^ (myExtents.GetHashCode() << 2); }
		public override string ToString() { return "Center: " + myCenter + ", Extents: " + myExtents; }
	}

	public struct Plane
	{
		private Vector3 myNormal;
		private float myDistance;

		public Plane(Vector3 aNormal, Vector3 aPoint) { myNormal = aNormal.normalized; myDistance = -Vector3.Dot(myNormal, aPoint); }
		public Plane(Vector3 aNormal, float aDistance) { myNormal = aNormal.normalized; myDistance = aDistance; }
		public Plane(Vector3 a, Vector3 b, Vector3 c) { myNormal = Vector3.Cross(b - a, c - a).normalized; myDistance = -Vector3.Dot(myNormal, a); }

		public Vector3 normal { get { return myNormal; } set { myNormal = value; } }
		public float distance { get { return myDistance; } set { myDistance = value; } }

		public float GetDistanceToPoint(Vector3 aPoint) { return Vector3.Dot(myNormal, aPoint) + myDistance; }
		public bool GetSide(Vector3 aPoint) { return GetDistanceToPoint(aPoint) > 0f; }

		public bool Raycast(Ray aRay, out float aEnter)
		{
			float lA = Vector3.Dot(aRay.direction, myNormal);
			float lNum = -Vector3.Dot(aRay.origin, myNormal) - myDistance;
			if (Mathf.Approximately(lA, 0f)) { aEnter = 0f; return false; }
			aEnter = lNum / lA;
			return aEnter > 0f;
		}
	}

	public static class Mathf
	{
		public const float PI = 3.14159274f;
		public const float Infinity = float.PositiveInfinity;
		public const float NegativeInfinity = float.NegativeInfinity;
		public const float Deg2Rad = 0.0174532924f;
		public const float Rad2Deg = 57.29578f;
		public static readonly float Epsilon = float.Epsilon;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Asin(float f) { return (float)Math.Asin(f); }
		public static float Acos(float f) { return (float)Math.Acos(f); }
		public static float Atan(float f) { return (float)Math.Atan(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int value) { return Math.Abs(value); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Min(params float[] aValues)
		{
			if (aValues.Length == 0) return 0f;
			float lR = aValues[0];
			for (int i = 1; i < aValues.Length; i++) if (aValues[i] < lR) lR = aValues[i];
			return lR;
		}
		public static int Min(params int[] aValues)
		{
			if (aValues.Length == 0) return 0;
			int lR = aValues[0];
			for (int i = 1; i < aValues.Length; i++) if (aValues[i] < lR) lR = aValues[i];
			return lR;
		}
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Max(params float[] aValues)
		{
			if (aValues.Length == 0) return 0f;
			float lR = aValues[0];
			for (int i = 1; i < aValues.Length; i++) if (aValues[i] > lR) lR = aValues[i];
			return lR;
		}
		public static int Max(params int[] aValues)
		{
			if (aValues.Length == 0) return 0;
			int lR = aValues[0];
			for (int i = 1; i < aValues.Length; i++) if (aValues[i] > lR) lR = aValues[i];
			return lR;
		}
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Exp(float power) { return (float)Math.Exp(power); }
		public static float Log(float f, float p) { return (float)Math.Log(f, p); }
		public static float Log(float f) { return (float)Math.Log(f); }
		public static float Log10(float f) { return (float)Math.Log10(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }
		public static float Lerp(float from, float to, float t) { return from + (to - from) * Clamp01(t); }
		public static float LerpAngle(float a, float b, float t)
		{
			float lDelta = Repeat(b - a, 360f);
			if (lDelta > 180f) lDelta -= 360f;
			return a + lDelta * Clamp01(t);
		}
		public static float InverseLerp(float from, float to, float value)
		{
			if (from == to) return 0f;
			return Clamp01((value - from) / (to - from));
		}
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Math.Abs(target - current) <= maxDelta) return target;
			return current + Sign(target - current) * maxDelta;
		}
		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp01(t);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}
		public static bool Approximately(float a, float b)
		{
			return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), 1.17549435E-38f * 8f);
		}
		public static float Repeat(float t, float length) { return t - Floor(t / length) * length; }
		public static float PingPong(float t, float length)
		{
			t = Repeat(t, length * 2f);
			return length - Math.Abs(t - length);
		}
		public static float DeltaAngle(float current, float target)
		{
			float lDelta = Repeat(target - current, 360f);
			if (lDelta > 180f) lDelta -= 360f;
			return lDelta;
		}
		public static bool IsPowerOfTwo(int value) { return value > 0 && (value & (value - 1)) == 0; }
		public static int NextPowerOfTwo(int value)
		{
			int lR = 1;
			while (lR < value) lR <<= 1;
			return lR;
		}
	}

	// UnityEngine.Random: Range(float, float) includes max, Range(int, int) excludes max; seedable through seed.
	public sealed class Random
	{
		private static int sSeed = Environment.TickCount;
		private static System.Random sRandom = new System.Random(sSeed);

		public static int seed
		{
			get { return sSeed; }
			set { sSeed = value; sRandom = new System.Random(value); }
		}

		public static float value { get { return (float)(sRandom.Next(0, 16777217) / 16777216.0); } }

		public static float Range(float aMin, float aMax) { return aMin + (aMax - aMin) * value; }

		public static int Range(int aMin, int aMax)
		{
			if (aMax <= aMin) return aMin;
			return sRandom.Next(aMin, aMax);
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 lV;
				do { lV = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); } while (lV.sqrMagnitude > 1f);
				return lV;
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				Vector2 lV;
				do { lV = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); } while (lV.sqrMagnitude > 1f);
				return lV;
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				Vector3 lV;
				do { lV = insideUnitSphere; } while (lV.sqrMagnitude < 1E-4f);
				return lV.normalized;
			}
		}

		public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
	}
}
