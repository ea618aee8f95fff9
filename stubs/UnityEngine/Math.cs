// Stand-in for Unity's engine: Vector3, Vector2, Quaternion, Color, Mathf and Random.
using System.Globalization;
using Num = System.Numerics;

namespace UnityEngine;

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 down => new Vector3(0, -1, 0);
	public static Vector3 left => new Vector3(-1, 0, 0);
	public static Vector3 forward => new Vector3(0, 0, 1);

	public float sqrMagnitude => x * x + y * y + z * z;
	public float magnitude => System.MathF.Sqrt(sqrMagnitude);

	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public static float SqrMagnitude(Vector3 v) => v.sqrMagnitude;

	public static Vector3 Project(Vector3 vector, Vector3 onNormal) {
		float sqr = onNormal.sqrMagnitude;
		return sqr < 1e-15f ? zero : onNormal * (Dot(vector, onNormal) / sqr);
	}

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => a * d;
	public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	public override bool Equals(object other) => other is Vector3 v && x == v.x && y == v.y && z == v.z;
	public override int GetHashCode() => System.HashCode.Combine(x, y, z);
	public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);

	internal Num.Vector3 N => new Num.Vector3(x, y, z);
	internal static Vector3 From(Num.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
}

public struct Vector2 {
	public float x, y;

	public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Quaternion {
	public float x, y, z, w;

	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity => new Quaternion(0, 0, 0, 1);

	// Unity's order: z, then x, then y (q = qy * qx * qz).
	public static Quaternion Euler(float x, float y, float z)
		=> From(Num.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

	public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

	public Vector3 eulerAngles {
		get {
			Num.Quaternion q = Num.Quaternion.Normalize(N);
			float m02 = 2 * (q.X * q.Z + q.Y * q.W), m12 = 2 * (q.Y * q.Z - q.X * q.W);
			float m22 = 1 - 2 * (q.X * q.X + q.Y * q.Y), m10 = 2 * (q.X * q.Y + q.Z * q.W);
			float m11 = 1 - 2 * (q.X * q.X + q.Z * q.Z), m00 = 1 - 2 * (q.Y * q.Y + q.Z * q.Z);
			float m20 = 2 * (q.X * q.Z - q.Y * q.W);
			float ex = System.MathF.Asin(System.Math.Clamp(-m12, -1f, 1f));
			if (System.MathF.Abs(m12) > 0.99999f)
				return new Vector3(Degrees(ex), Degrees(System.MathF.Atan2(-m20, m00)), 0);
			return new Vector3(Degrees(ex), Degrees(System.MathF.Atan2(m02, m22)), Degrees(System.MathF.Atan2(m10, m11)));
		}
	}

	static float Degrees(float radians) {
		float d = radians * Mathf.Rad2Deg;
		if (d <= 0)
			d += 360f;
		return d >= 360f ? d - 360f : d;
	}

	public static Quaternion Inverse(Quaternion q) => From(Num.Quaternion.Inverse(q.N));

	public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(Num.Quaternion.Slerp(a.N, b.N, System.Math.Clamp(t, 0f, 1f)));

	public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

	public static Quaternion LookRotation(Vector3 forward, Vector3 up) {
		// A zero forward normalizes to NaN here, so the whole result is NaN, unlike Unity, which
		// logs that the viewing vector is zero and returns the identity.
		Num.Vector3 f = Num.Vector3.Normalize(forward.N);
		Num.Vector3 r = Num.Vector3.Cross(up.N, f);
		if (r.LengthSquared() < 1e-12f)
			r = Num.Vector3.Cross(System.MathF.Abs(f.X) < 0.9f ? Num.Vector3.UnitX : Num.Vector3.UnitZ, f);
		r = Num.Vector3.Normalize(r);
		Num.Vector3 u = Num.Vector3.Cross(f, r);
		var m = new Num.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
		return From(Num.Quaternion.CreateFromRotationMatrix(m));
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.N * b.N);
	public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(Num.Vector3.Transform(v.N, q.N));

	internal Num.Quaternion N => new Num.Quaternion(x, y, z, w);
	internal static Quaternion From(Num.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
}

public struct Color {
	public float r, g, b, a;

	public Color(float r, float g, float b) : this(r, g, b, 1) { }
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

	public static Color red => new Color(1, 0, 0);
	public static Color green => new Color(0, 1, 0);
	public static Color magenta => new Color(1, 0, 1);
	public static Color white => new Color(1, 1, 1);

	public static Color Lerp(Color a, Color b, float t) {
		t = System.Math.Clamp(t, 0f, 1f);
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}

	public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
}

public static class Mathf {
	public const float Infinity = float.PositiveInfinity;
	public const float Deg2Rad = System.MathF.PI / 180f;
	public const float Rad2Deg = 180f / System.MathF.PI;
}

public static class Random {
	static System.Random random = new System.Random();

	public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
}
