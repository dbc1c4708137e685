// Stand-in for the Unity engine: math value types (only the members the game calls).
//
// Conventions follow the engine the game was written for: a left-handed space with +Y up and
// +Z forward, angles in degrees at the API surface, and Euler angles applied Z first, then X,
// then Y (so Euler(x, y, z) == AngleAxis(y, up) * AngleAxis(x, right) * AngleAxis(z, forward)).
using System;
using System.Globalization;

namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }

		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

		// Equal when closer than 1e-5, like Vector3.
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < Vector3.kEpsilon * Vector3.kEpsilon; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

		public override bool Equals(object other) {
			if (!(other is Vector2)) {
				return false;
			}
			Vector2 v = (Vector2)other;
			return x.Equals(v.x) && y.Equals(v.y);
		}

		public override int GetHashCode() { return HashCode.Combine(x, y); }

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}

	public struct Vector3 {
		// Distance under which two vectors compare equal and a vector counts as zero length.
		public const float kEpsilon = 1e-5f;

		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) {
			this.x = x;
			this.y = y;
			this.z = 0f;
		}

		public float this[int index] {
			get {
				switch (index) {
					case 0: return x;
					case 1: return y;
					case 2: return z;
					default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
				}
			}
			set {
				switch (index) {
					case 0: x = value; break;
					case 1: y = value; break;
					case 2: z = value; break;
					default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
				}
			}
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		/// Unit vector in the same direction, or zero when the vector is (nearly) zero.
		public Vector3 normalized { get { return Normalize(this); } }

		public void Normalize() {
			this = Normalize(this);
		}

		public static Vector3 Normalize(Vector3 v) {
			float mag = v.magnitude;
			if (mag > kEpsilon) {
				return v / mag;
			}
			return zero;
		}

		public static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(
				a.y * b.z - a.z * b.y,
				a.z * b.x - a.x * b.z,
				a.x * b.y - a.y * b.x);
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		/// Straight blend from a to b; t is clamped to 0..1.
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		/// Turns the direction of a toward b by t of the angle between them while the length
		/// blends linearly from |a| to |b|; t is clamped to 0..1.
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp01(t);
			float magA = a.magnitude;
			float magB = b.magnitude;
			if (magA < kEpsilon || magB < kEpsilon) {
				return Lerp(a, b, t);
			}
			Vector3 dirA = a / magA;
			Vector3 dirB = b / magB;
			float cos = Mathf.Clamp(Dot(dirA, dirB), -1f, 1f);
			float length = magA + (magB - magA) * t;
			if (cos > 0.9995f) {
				// Nearly parallel: the blended direction is well defined by a normalized lerp.
				return Normalize(dirA + (dirB - dirA) * t) * length;
			}
			Vector3 ortho;
			if (cos < -0.9995f) {
				// Nearly opposite: any axis perpendicular to a will do.
				ortho = Cross(dirA, right);
				if (ortho.sqrMagnitude < 1e-6f) {
					ortho = Cross(dirA, up);
				}
				ortho = Normalize(ortho);
			} else {
				ortho = Normalize(dirB - dirA * cos);
			}
			float angle = (float)Math.Acos(cos) * t;
			Vector3 dir = dirA * (float)Math.Cos(angle) + ortho * (float)Math.Sin(angle);
			return dir * length;
		}

		/// Unsigned angle between the two vectors, in degrees (0..180).
		public static float Angle(Vector3 from, Vector3 to) {
			double denom = Math.Sqrt((double)from.sqrMagnitude * to.sqrMagnitude);
			if (denom < 1e-15) {
				return 0f;
			}
			double cos = Math.Clamp(Dot(from, to) / denom, -1.0, 1.0);
			return (float)(Math.Acos(cos) * Mathf.Rad2Deg);
		}

		/// Old engine API: the angle between the two vectors in radians.
		[Obsolete("Use Vector3.Angle instead. AngleBetween uses radians instead of degrees.")]
		public static float AngleBetween(Vector3 from, Vector3 to) {
			float cos = Mathf.Clamp(Dot(from.normalized, to.normalized), -1f, 1f);
			return (float)Math.Acos(cos);
		}

		/// Component-wise product.
		public static Vector3 Scale(Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public void Scale(Vector3 s) {
			x *= s.x;
			y *= s.y;
			z *= s.z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		// Equal when closer than kEpsilon, so rounding noise does not break comparisons.
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < kEpsilon * kEpsilon; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object other) {
			if (!(other is Vector3)) {
				return false;
			}
			Vector3 v = (Vector3)other;
			return x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		}

		public override int GetHashCode() { return HashCode.Combine(x, y, z); }

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		/// Rotation of angle degrees about axis.
		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			Vector3 n = axis.normalized;
			if (n.sqrMagnitude == 0f) {
				return identity;
			}
			double half = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		/// Rotation by z degrees about Z, then x about X, then y about Y (all world axes).
		public static Quaternion Euler(float x, float y, float z) {
			double hx = x * Mathf.Deg2Rad * 0.5;
			double hy = y * Mathf.Deg2Rad * 0.5;
			double hz = z * Mathf.Deg2Rad * 0.5;
			double sx = Math.Sin(hx), cx = Math.Cos(hx);
			double sy = Math.Sin(hy), cy = Math.Cos(hy);
			double sz = Math.Sin(hz), cz = Math.Cos(hz);
			// Expanded product qY * qX * qZ.
			return new Quaternion(
				(float)(cy * sx * cz + sy * cx * sz),
				(float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz),
				(float)(cy * cx * cz + sy * sx * sz));
		}

		public static Quaternion Euler(Vector3 euler) {
			return Euler(euler.x, euler.y, euler.z);
		}

		/// Euler angles in degrees, each in 0..360, such that Euler(eulerAngles) is this rotation.
		public Vector3 eulerAngles {
			get {
				Quaternion q = Normalized(this);
				// Matrix entries of R = Ry * Rx * Rz that pin down the three angles:
				// m12 = -sin x; m02 / m22 = tan y; m10 / m11 = tan z.
				double m12 = 2.0 * ((double)q.y * q.z - (double)q.w * q.x);
				double sinX = Math.Clamp(-m12, -1.0, 1.0);
				double ax, ay, az;
				if (Math.Abs(sinX) < 0.9999995) {
					double m02 = 2.0 * ((double)q.x * q.z + (double)q.w * q.y);
					double m22 = 1.0 - 2.0 * ((double)q.x * q.x + (double)q.y * q.y);
					double m10 = 2.0 * ((double)q.x * q.y + (double)q.w * q.z);
					double m11 = 1.0 - 2.0 * ((double)q.x * q.x + (double)q.z * q.z);
					ax = Math.Asin(sinX);
					ay = Math.Atan2(m02, m22);
					az = Math.Atan2(m10, m11);
				} else {
					// Looking straight up or down: Y and Z turn about the same axis, so all of it
					// goes to Y and Z is 0.
					double m00 = 1.0 - 2.0 * ((double)q.y * q.y + (double)q.z * q.z);
					double m20 = 2.0 * ((double)q.x * q.z - (double)q.w * q.y);
					ax = Math.Sign(sinX) * Math.PI * 0.5;
					ay = Math.Atan2(-m20, m00);
					az = 0.0;
				}
				return new Vector3(WrapDegrees(ax), WrapDegrees(ay), WrapDegrees(az));
			}
			set {
				this = Euler(value.x, value.y, value.z);
			}
		}

		static float WrapDegrees(double radians) {
			double deg = radians * (180.0 / Math.PI);
			deg %= 360.0;
			// <= also turns -0 into +0.
			if (deg <= 0.0) {
				deg += 360.0;
			}
			float f = (float)deg;
			return f >= 360f ? 0f : f;
		}

		/// Rotation whose +Z points along forward and whose +Y lies in the plane of forward and up.
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			Vector3 f = forward.normalized;
			if (f.sqrMagnitude == 0f) {
				return identity;
			}
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1e-12f) {
				// forward is parallel to up: take the shortest turn from +Z onto forward.
				return FromTo(Vector3.forward, f);
			}
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			return FromBasis(r, u, f);
		}

		public static Quaternion LookRotation(Vector3 forward) {
			return LookRotation(forward, Vector3.up);
		}

		/// Blend of a and b (the shorter way round) renormalized; t is clamped to 0..1.
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01(t);
			float sign = Dot(a, b) < 0f ? -1f : 1f;
			float s = 1f - t;
			Quaternion q = new Quaternion(
				a.x * s + b.x * t * sign,
				a.y * s + b.y * t * sign,
				a.z * s + b.z * t * sign,
				a.w * s + b.w * t * sign);
			return Normalized(q);
		}

		/// Constant-speed rotation from a to b (the shorter way round); t is clamped to 0..1.
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01(t);
			a = Normalized(a);
			b = Normalized(b);
			double cos = Dot(a, b);
			if (cos < 0.0) {
				cos = -cos;
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			}
			double wa, wb;
			if (cos > 0.9995) {
				wa = 1.0 - t;
				wb = t;
			} else {
				double theta = Math.Acos(cos);
				double sin = Math.Sin(theta);
				wa = Math.Sin((1.0 - t) * theta) / sin;
				wb = Math.Sin(t * theta) / sin;
			}
			Quaternion q = new Quaternion(
				(float)(a.x * wa + b.x * wb),
				(float)(a.y * wa + b.y * wb),
				(float)(a.z * wa + b.z * wb),
				(float)(a.w * wa + b.w * wb));
			return Normalized(q);
		}

		/// Angle in degrees of the rotation that takes a to b.
		public static float Angle(Quaternion a, Quaternion b) {
			float d = Math.Min(Math.Abs(Dot(a, b)), 1f);
			if (d > 1f - 1e-6f) {
				return 0f;
			}
			return (float)(Math.Acos(d) * 2.0 * Mathf.Rad2Deg);
		}

		public static Quaternion Inverse(Quaternion q) {
			float n = Dot(q, q);
			if (n == 0f) {
				return q;
			}
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static float Dot(Quaternion a, Quaternion b) {
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		/// Applies b first, then a.
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		/// The vector v rotated by q.
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			// v' = v + 2w (u x v) + 2 u x (u x v), with u the vector part of q.
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 c = Vector3.Cross(u, v) * 2f;
			return v + c * q.w + Vector3.Cross(u, c);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}

		static Quaternion Normalized(Quaternion q) {
			float n = (float)Math.Sqrt(Dot(q, q));
			if (n < Mathf.Epsilon) {
				return identity;
			}
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		// Shortest rotation carrying unit vector from onto unit vector to.
		static Quaternion FromTo(Vector3 from, Vector3 to) {
			float d = Vector3.Dot(from, to);
			if (d < -0.999999f) {
				Vector3 axis = Vector3.Cross(Vector3.right, from);
				if (axis.sqrMagnitude < 1e-6f) {
					axis = Vector3.Cross(Vector3.up, from);
				}
				return AngleAxis(180f, axis);
			}
			Vector3 c = Vector3.Cross(from, to);
			return Normalized(new Quaternion(c.x, c.y, c.z, 1f + d));
		}

		// Rotation whose matrix has the orthonormal columns r, u, f.
		internal static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f) {
			float m00 = r.x, m01 = u.x, m02 = f.x;
			float m10 = r.y, m11 = u.y, m12 = f.y;
			float m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f) {
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			} else if (m00 > m11 && m00 > m22) {
				float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			} else if (m11 > m22) {
				float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			} else {
				float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalized(q);
		}
	}

	/// Row-major names: mRC is row R, column C. Points are column vectors (M * p).
	public struct Matrix4x4 {
		public float m00, m01, m02, m03;
		public float m10, m11, m12, m13;
		public float m20, m21, m22, m23;
		public float m30, m31, m32, m33;

		public static Matrix4x4 identity {
			get {
				Matrix4x4 m = new Matrix4x4();
				m.m00 = 1f;
				m.m11 = 1f;
				m.m22 = 1f;
				m.m33 = 1f;
				return m;
			}
		}

		/// Translation * rotation * scale: scales first, then rotates, then moves.
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) {
			// Columns of the rotation are the rotated unit axes.
			Vector3 cx = q * Vector3.right;
			Vector3 cy = q * Vector3.up;
			Vector3 cz = q * Vector3.forward;
			Matrix4x4 m = new Matrix4x4();
			m.m00 = cx.x * s.x; m.m01 = cy.x * s.y; m.m02 = cz.x * s.z; m.m03 = pos.x;
			m.m10 = cx.y * s.x; m.m11 = cy.y * s.y; m.m12 = cz.y * s.z; m.m13 = pos.y;
			m.m20 = cx.z * s.x; m.m21 = cy.z * s.y; m.m22 = cz.z * s.z; m.m23 = pos.z;
			m.m33 = 1f;
			return m;
		}

		/// The inverse matrix, or the zero matrix when this one is singular.
		public Matrix4x4 inverse {
			get {
				double[] a = ToArray();
				double[] inv = new double[16];
				// Cofactor expansion, 2x2 minors of the top and bottom row pairs.
				double s0 = a[0] * a[5] - a[4] * a[1];
				double s1 = a[0] * a[6] - a[4] * a[2];
				double s2 = a[0] * a[7] - a[4] * a[3];
				double s3 = a[1] * a[6] - a[5] * a[2];
				double s4 = a[1] * a[7] - a[5] * a[3];
				double s5 = a[2] * a[7] - a[6] * a[3];
				double c5 = a[10] * a[15] - a[14] * a[11];
				double c4 = a[9] * a[15] - a[13] * a[11];
				double c3 = a[9] * a[14] - a[13] * a[10];
				double c2 = a[8] * a[15] - a[12] * a[11];
				double c1 = a[8] * a[14] - a[12] * a[10];
				double c0 = a[8] * a[13] - a[12] * a[9];
				double det = s0 * c5 - s1 * c4 + s2 * c3 + s3 * c2 - s4 * c1 + s5 * c0;
				if (det == 0.0 || double.IsNaN(det)) {
					return new Matrix4x4();
				}
				double id = 1.0 / det;
				// a is row-major: a[row * 4 + col].
				inv[0] = (a[5] * c5 - a[6] * c4 + a[7] * c3) * id;
				inv[1] = (-a[1] * c5 + a[2] * c4 - a[3] * c3) * id;
				inv[2] = (a[13] * s5 - a[14] * s4 + a[15] * s3) * id;
				inv[3] = (-a[9] * s5 + a[10] * s4 - a[11] * s3) * id;
				inv[4] = (-a[4] * c5 + a[6] * c2 - a[7] * c1) * id;
				inv[5] = (a[0] * c5 - a[2] * c2 + a[3] * c1) * id;
				inv[6] = (-a[12] * s5 + a[14] * s2 - a[15] * s1) * id;
				inv[7] = (a[8] * s5 - a[10] * s2 + a[11] * s1) * id;
				inv[8] = (a[4] * c4 - a[5] * c2 + a[7] * c0) * id;
				inv[9] = (-a[0] * c4 + a[1] * c2 - a[3] * c0) * id;
				inv[10] = (a[12] * s4 - a[13] * s2 + a[15] * s0) * id;
				inv[11] = (-a[8] * s4 + a[9] * s2 - a[11] * s0) * id;
				inv[12] = (-a[4] * c3 + a[5] * c1 - a[6] * c0) * id;
				inv[13] = (a[0] * c3 - a[1] * c1 + a[2] * c0) * id;
				inv[14] = (-a[12] * s3 + a[13] * s1 - a[14] * s0) * id;
				inv[15] = (a[8] * s3 - a[9] * s1 + a[10] * s0) * id;
				return FromArray(inv);
			}
		}

		/// Transform of a point by the affine part only (bottom row ignored).
		public Vector3 MultiplyPoint3x4(Vector3 p) {
			return new Vector3(
				m00 * p.x + m01 * p.y + m02 * p.z + m03,
				m10 * p.x + m11 * p.y + m12 * p.z + m13,
				m20 * p.x + m21 * p.y + m22 * p.z + m23);
		}

		/// a * b applies b first, then a.
		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) {
			double[] x = a.ToArray();
			double[] y = b.ToArray();
			double[] r = new double[16];
			for (int row = 0; row < 4; row++) {
				for (int col = 0; col < 4; col++) {
					double sum = 0.0;
					for (int k = 0; k < 4; k++) {
						sum += x[row * 4 + k] * y[k * 4 + col];
					}
					r[row * 4 + col] = sum;
				}
			}
			return FromArray(r);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture,
				"{0:F5}\t{1:F5}\t{2:F5}\t{3:F5}\n{4:F5}\t{5:F5}\t{6:F5}\t{7:F5}\n{8:F5}\t{9:F5}\t{10:F5}\t{11:F5}\n{12:F5}\t{13:F5}\t{14:F5}\t{15:F5}\n",
				m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33);
		}

		double[] ToArray() {
			return new double[] {
				m00, m01, m02, m03,
				m10, m11, m12, m13,
				m20, m21, m22, m23,
				m30, m31, m32, m33
			};
		}

		static Matrix4x4 FromArray(double[] a) {
			Matrix4x4 m;
			m.m00 = (float)a[0]; m.m01 = (float)a[1]; m.m02 = (float)a[2]; m.m03 = (float)a[3];
			m.m10 = (float)a[4]; m.m11 = (float)a[5]; m.m12 = (float)a[6]; m.m13 = (float)a[7];
			m.m20 = (float)a[8]; m.m21 = (float)a[9]; m.m22 = (float)a[10]; m.m23 = (float)a[11];
			m.m30 = (float)a[12]; m.m31 = (float)a[13]; m.m32 = (float)a[14]; m.m33 = (float)a[15];
			return m;
		}
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / Math.PI);
		public const float Infinity = float.PositiveInfinity;
		/// Smallest positive float.
		public const float Epsilon = float.Epsilon;

		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Floor(float f) { return (float)Math.Floor(f); }

		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }

		public static float Clamp(float value, float min, float max) {
			if (value < min) {
				return min;
			}
			if (value > max) {
				return max;
			}
			return value;
		}

		public static int Clamp(int value, int min, int max) {
			if (value < min) {
				return min;
			}
			if (value > max) {
				return max;
			}
			return value;
		}

		public static float Clamp01(float value) {
			return Clamp(value, 0f, 1f);
		}

		/// a + (b - a) * t with t clamped to 0..1.
		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Clamp01(t);
		}

		/// Like Lerp, but for angles in degrees: goes the short way round the circle.
		public static float LerpAngle(float a, float b, float t) {
			return a + DeltaAngle(a, b) * Clamp01(t);
		}

		/// t wrapped into 0..length.
		public static float Repeat(float t, float length) {
			return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);
		}

		/// Shortest signed difference target - current in degrees, in -180..180.
		public static float DeltaAngle(float current, float target) {
			float delta = Repeat(target - current, 360f);
			if (delta > 180f) {
				delta -= 360f;
			}
			return delta;
		}

		/// True when a and b are equal up to float rounding.
		public static bool Approximately(float a, float b) {
			return Math.Abs(b - a) < Max(1e-6f * Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8f);
		}

		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime) {
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime);
		}

		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed) {
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
		}

		/// Moves current toward target like a critically damped spring that takes about
		/// smoothTime to arrive, carrying currentVelocity from call to call. The speed is capped
		/// at maxSpeed and the result never passes the target.
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime) {
			smoothTime = Max(0.0001f, smoothTime);
			// Spring constant for critical damping; the exponential decay e^-(omega*dt) is taken
			// from a cubic fit that stays stable for large steps.
			float omega = 2f / smoothTime;
			float k = omega * deltaTime;
			float decay = 1f / (1f + k + 0.48f * k * k + 0.235f * k * k * k);

			float goal = target;
			float offset = current - target;
			float maxOffset = maxSpeed * smoothTime;
			offset = Clamp(offset, -maxOffset, maxOffset);
			float anchor = current - offset;

			float impulse = (currentVelocity + omega * offset) * deltaTime;
			currentVelocity = (currentVelocity - omega * impulse) * decay;
			float result = anchor + (offset + impulse) * decay;

			// Never overshoot: if the step crossed the goal, stop on it.
			if ((goal - current > 0f) == (result > goal)) {
				result = goal;
				currentVelocity = 0f;
			}
			return result;
		}

		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime) {
			return SmoothDampAngle(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime);
		}

		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed) {
			return SmoothDampAngle(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
		}

		/// SmoothDamp for angles in degrees: heads for the nearest equivalent of target. The
		/// result is not wrapped, so it may leave 0..360.
		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime) {
			target = current + DeltaAngle(current, target);
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, deltaTime);
		}
	}

	public struct Rect {
		float m_X;
		float m_Y;
		float m_Width;
		float m_Height;

		public Rect(float x, float y, float width, float height) {
			m_X = x;
			m_Y = y;
			m_Width = width;
			m_Height = height;
		}

		public float x { get { return m_X; } set { m_X = value; } }
		public float y { get { return m_Y; } set { m_Y = value; } }
		public float width { get { return m_Width; } set { m_Width = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }

		// Setting an edge moves only that edge; the opposite one stays put.
		public float xMin { get { return m_X; } set { float max = xMax; m_X = value; m_Width = max - m_X; } }
		public float yMin { get { return m_Y; } set { float max = yMax; m_Y = value; m_Height = max - m_Y; } }
		public float xMax { get { return m_X + m_Width; } set { m_Width = value - m_X; } }
		public float yMax { get { return m_Y + m_Height; } set { m_Height = value - m_Y; } }

		/// True when the point is inside; the left and top edges count, the right and bottom do not.
		public bool Contains(Vector2 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f) {
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }

		/// Component-wise blend; t is clamped to 0..1.
		public static Color Lerp(Color a, Color b, float t) {
			t = Mathf.Clamp01(t);
			return new Color(
				a.r + (b.r - a.r) * t,
				a.g + (b.g - a.g) * t,
				a.b + (b.b - a.b) * t,
				a.a + (b.a - a.a) * t);
		}

		public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
		public static Color operator -(Color x, Color y) { return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
		/// Component-wise product (tinting).
		public static Color operator *(Color x, Color y) { return new Color(x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a); }
		public static Color operator *(Color x, float d) { return new Color(x.r * d, x.g * d, x.b * d, x.a * d); }
		public static Color operator *(float d, Color x) { return new Color(x.r * d, x.g * d, x.b * d, x.a * d); }
		public static Color operator /(Color x, float d) { return new Color(x.r / d, x.g / d, x.b / d, x.a / d); }

		// Equal within the same tiny tolerance as vectors.
		public static bool operator ==(Color x, Color y) {
			float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
			return dr * dr + dg * dg + db * db + da * da < Vector3.kEpsilon * Vector3.kEpsilon;
		}

		public static bool operator !=(Color x, Color y) { return !(x == y); }

		public override bool Equals(object other) {
			if (!(other is Color)) {
				return false;
			}
			Color c = (Color)other;
			return r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
		}

		public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	/// Infinite plane: points p with Dot(normal, p) + distance == 0.
	public struct Plane {
		Vector3 m_Normal;
		float m_Distance;

		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }

		public void SetNormalAndPosition(Vector3 inNormal, Vector3 inPoint) {
			m_Normal = inNormal.normalized;
			m_Distance = -Vector3.Dot(m_Normal, inPoint);
		}

		/// True when the point is strictly on the side the normal points to.
		public bool GetSide(Vector3 point) {
			return Vector3.Dot(m_Normal, point) + m_Distance > 0f;
		}
	}

	/// Random numbers for the game, backed by System.Random. Starts from a fixed seed so runs
	/// repeat; set seed to change it.
	public static class Random {
		const int DefaultSeed = 0;

		static int s_Seed = DefaultSeed;
		static System.Random s_Rng = new System.Random(DefaultSeed);

		/// Setting the seed restarts the sequence.
		public static int seed {
			get { return s_Seed; }
			set {
				s_Seed = value;
				s_Rng = new System.Random(value);
			}
		}

		/// Restores the starting seed (for the host, e.g. between tests).
		internal static void Reset() {
			seed = DefaultSeed;
		}

		/// Random number in 0..1, both ends included.
		public static float value {
			get { return (float)(s_Rng.Next() / (double)(int.MaxValue - 1)); }
		}

		/// Random float between min and max, both included.
		public static float Range(float min, float max) {
			return min + (max - min) * value;
		}

		/// Random int from min (included) to max (excluded); min when they are equal. With
		/// max < min it returns a value in (max, min].
		public static int Range(int min, int max) {
			if (max > min) {
				return (int)s_Rng.NextInt64(min, max);
			}
			if (max < min) {
				return (int)(min - s_Rng.NextInt64(0, (long)min - max));
			}
			return min;
		}

		[Obsolete("Use Random.Range instead")]
		public static float RandomRange(float min, float max) {
			return Range(min, max);
		}

		[Obsolete("Use Random.Range instead")]
		public static int RandomRange(int min, int max) {
			return Range(min, max);
		}
	}
}
