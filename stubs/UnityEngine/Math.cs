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

		public override bool Equals(object aOther) { return aOther is Vector2 && ((Vector2)aOther).x.Equals(x) && ((Vector2)aOther).y.Equals(y); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public const float kEpsilon = 1E-05f;
		public float x;
		public float y;
		public float z;

		public Vector3(float aX, float aY, float aZ) { x = aX; y = aY; z = aZ; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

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

		public void Normalize() { this = Normalize(this); }

		public static Vector3 Normalize(Vector3 aValue)
		{
			float lMag = aValue.magnitude;
			return lMag > kEpsilon ? aValue / lMag : zero;
		}
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 MoveTowards(Vector3 aCurrent, Vector3 aTarget, float aMaxDistanceDelta)
		{
			Vector3 lDelta = aTarget - aCurrent;
			float lMag = lDelta.magnitude;
			if (lMag <= aMaxDistanceDelta || lMag == 0f) return aTarget;
			return aCurrent + lDelta / lMag * aMaxDistanceDelta;
		}
		public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
		public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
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
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float aX, float aY, float aZ, float aW) { x = aX; y = aY; z = aZ; w = aW; }

		public static Vector4 one { get { return new Vector4(1f, 1f, 1f, 1f); } }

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

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

		public static Color operator /(Color x, float d) { return new Color(x.r / d, x.g / d, x.b / d, x.a / d); }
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

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float aX, float aY, float aZ, float aW) { x = aX; y = aY; z = aZ; w = aW; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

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

		public static Quaternion LookRotation(Vector3 aForward, Vector3 aUp)
		{
			Vector3 lF = aForward.normalized;
			// A zero forward gives identity here without any message, whereas Unity also logs a
			// warning that the look rotation viewing vector is zero.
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

		public static Quaternion Inverse(Quaternion aRotation)
		{
			float lN = Dot(aRotation, aRotation);
			if (lN < 1E-12f) return identity;
			return new Quaternion(-aRotation.x / lN, -aRotation.y / lN, -aRotation.z / lN, aRotation.w / lN);
		}

		public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		internal static Quaternion Normalize(Quaternion q)
		{
			float lMag = (float)Math.Sqrt(Dot(q, q));
			if (lMag < 1E-12f) return identity;
			return new Quaternion(q.x / lMag, q.y / lMag, q.z / lMag, q.w / lMag);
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

		public Vector3 MultiplyPoint(Vector3 v)
		{
			float lX = m00 * v.x + m01 * v.y + m02 * v.z + m03;
			float lY = m10 * v.x + m11 * v.y + m12 * v.z + m13;
			float lZ = m20 * v.x + m21 * v.y + m22 * v.z + m23;
			float lW = m30 * v.x + m31 * v.y + m32 * v.z + m33;
			// In this stub a w of zero is treated as 1, so the point comes back undivided. Unity's
			// MultiplyPoint divides by w without this check, so the same input gives infinite or
			// NaN components there.
			if (lW == 0f) lW = 1f;
			return new Vector3(lX / lW, lY / lW, lZ / lW);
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

	// World-space box of a collider, for the trigger checks (Physics).
	internal struct Bounds
	{
		private Vector3 myCenter;
		private Vector3 myExtents;

		public Bounds(Vector3 aCenter, Vector3 aSize) { myCenter = aCenter; myExtents = aSize * 0.5f; }

		public Vector3 min { get { return myCenter - myExtents; } }
		public Vector3 max { get { return myCenter + myExtents; } }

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
	}

	public static class Mathf
	{
		public const float Deg2Rad = 0.0174532924f;
		public const float Rad2Deg = 57.29578f;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int value) { return Math.Abs(value); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }
	}

	// UnityEngine.Random: Range(float, float) includes max, Range(int, int) excludes max.
	public sealed class Random
	{
		/// <summary>
		/// Numbers come from System.Random, not Unity's own generator, so setting the same seed
		/// gives a different sequence from Unity's. When no seed is set, the sequence starts from
		/// Environment.TickCount.
		/// </summary>
		private static System.Random sRandom = new System.Random(Environment.TickCount);

		// Setting it restarts the sequence from that seed (the host fixes it for a repeatable run).
		public static int seed { set { sRandom = new System.Random(value); } }

		public static float value { get { return (float)(sRandom.Next(0, 16777217) / 16777216.0); } }

		public static float Range(float aMin, float aMax) { return aMin + (aMax - aMin) * value; }

		public static int Range(int aMin, int aMax)
		{
			if (aMax <= aMin) return aMin;
			return sRandom.Next(aMin, aMax);
		}
	}
}
