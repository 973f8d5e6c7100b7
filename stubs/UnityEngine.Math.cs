// Stand-in for Unity's math types (Vector2, Vector3, Color, Bounds, Mathf, Random) and the rotation
// maths the engine stand-in needs; plain C#, written from what src/ calls.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// Any vector longer than 1e-9 is scaled to unit length here, while Unity's normalized
        /// returns zero for magnitudes up to 1e-5.
        /// </summary>
        public Vector3 normalized { get { float m = magnitude; return m > 1e-9f ? this / m : zero; } }
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        /// <summary>
        /// Unlike Unity's Vector3.Lerp, which clamps t to 0..1, this stub extrapolates for t
        /// outside that range, as LerpUnclamped does.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.###}, {y:0.###})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    }

    public static class Mathf
    {
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
        public static float Clamp01(float v) => Clamp(v, 0, 1);
        public static float DeltaAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d <= -180f) d += 360f;
            return d;
        }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 1, and reseeded with 1 by Reset, so every run gives the same sequence,
        /// unlike Unity, which seeds its generator differently each launch.
        /// </summary>
        static System.Random rng = new System.Random(1);
        /// <summary>
        /// NextDouble never reaches 1, so max is never returned here, while Unity's float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        internal static void Reset() => rng = new System.Random(1);
    }

    /// <summary>Rotation in Unity's Euler order (Z, then X, then Y), for the world values of Transform.</summary>
    internal struct Quaternion
    {
        public double x, y, z, w;
        public Quaternion(double x, double y, double z, double w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        static Quaternion Axis(double ax, double ay, double az, double deg)
        {
            double h = deg * Math.PI / 360.0, s = Math.Sin(h);
            return new Quaternion(ax * s, ay * s, az * s, Math.Cos(h));
        }
        public static Quaternion Euler(Vector3 e) => Axis(0, 1, 0, e.y) * Axis(1, 0, 0, e.x) * Axis(0, 0, 1, e.z);
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        public Quaternion Inverse => new Quaternion(-x, -y, -z, w);
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * q.Inverse;
            return new Vector3((float)r.x, (float)r.y, (float)r.z);
        }
        public Vector3 ToEuler()
        {
            double m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
            double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z), m20 = 2 * (x * z - w * y), m00 = 1 - 2 * (y * y + z * z);
            double ex = Math.Asin(Math.Max(-1, Math.Min(1, -m12))), ey, ez;
            if (Math.Abs(Math.Cos(ex)) > 1e-6) { ey = Math.Atan2(m02, m22); ez = Math.Atan2(m10, m11); }
            else { ey = Math.Atan2(-m20, m00); ez = 0; }
            const double d = 180.0 / Math.PI;
            return new Vector3(Norm(ex * d), Norm(ey * d), Norm(ez * d));
        }
        public static float Norm(double a)
        {
            double r = a % 360.0;
            if (r < 0) r += 360.0;
            if (r > 359.9999) r = 0;
            return (float)r;
        }
    }
}
