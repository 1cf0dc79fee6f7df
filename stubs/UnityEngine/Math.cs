// Stand-in for the Unity engine: vectors, quaternions, Mathf, Color and Random.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public override string ToString() => $"({x:F1}, {y:F1})";
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 right => new Vector3(1, 0, 0);

    public float sqrMagnitude => x * x + y * y + z * z;
    public float magnitude => MathF.Sqrt(sqrMagnitude);

    public Vector3 normalized
    {
        get
        {
            float m = magnitude;
            return m > 1e-5f ? this / m : zero;
        }
    }

    public void Normalize() { this = normalized; }

    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static Vector3 Cross(Vector3 a, Vector3 b) =>
        new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    /// <summary>Approximate equality, as Unity's.</summary>
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

    public override bool Equals(object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
    public override int GetHashCode() => HashCode.Combine(x, y, z);
    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct Vector4
{
    public float x, y, z, w;

    public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Vector4 operator *(Vector4 a, float d) => new Vector4(a.x * d, a.y * d, a.z * d, a.w * d);

    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1}, {w:F1})";
}

/// <summary>A rotation; Euler angles apply z, then x, then y, as Unity's.</summary>
public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    static Quaternion Axis(Vector3 axis, float degrees)
    {
        float h = degrees * Mathf.Deg2Rad * 0.5f, s = MathF.Sin(h);
        return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(h));
    }

    public static Quaternion Euler(float x, float y, float z) =>
        Axis(Vector3.up, y) * Axis(Vector3.right, x) * Axis(Vector3.forward, z);

    public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    /// <summary>Angles in 0..360, as Unity gives them.</summary>
    public Vector3 eulerAngles
    {
        get
        {
            Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
            float ax, ay, az;
            if (MathF.Abs(f.y) > 0.99999f)
            {
                ax = f.y < 0 ? 90 : -90;
                ay = MathF.Atan2(-r.z, r.x) * Mathf.Rad2Deg;
                az = 0;
            }
            else
            {
                ax = MathF.Asin(-f.y) * Mathf.Rad2Deg;
                ay = MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg;
                az = MathF.Atan2(r.y, u.y) * Mathf.Rad2Deg;
            }
            return new Vector3(Wrap(ax), Wrap(ay), Wrap(az));
        }
        set { this = Euler(value); }
    }

    static float Wrap(float a)
    {
        a = Mathf.Repeat(a, 360f);
        return a >= 359.9999f ? 0 : a;
    }

    /// <summary>Faces forward with the world up kept up (no roll).</summary>
    public static Quaternion LookRotation(Vector3 forward)
    {
        Vector3 f = forward.normalized;
        // A zero forward vector returns identity here without any message, whereas Unity also logs
        // that the look rotation viewing vector is zero.
        if (f == Vector3.zero) return identity;
        return Euler(MathF.Asin(-f.y) * Mathf.Rad2Deg, MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
    }

    /// <summary>Normalized linear blend along the shorter arc; t is clamped to 0..1.</summary>
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
    {
        t = Mathf.Clamp01(t);
        float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
        return new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t,
            a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t).Normalized();
    }

    internal Quaternion Normalized()
    {
        float n = MathF.Sqrt(x * x + y * y + z * z + w * w);
        return n < 1e-6f ? identity : new Quaternion(x / n, y / n, z / n, w / n);
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        Vector3 t = Vector3.Cross(u, v) * 2;
        return v + t * q.w + Vector3.Cross(u, t);
    }

    public override string ToString() => $"({x:F5}, {y:F5}, {z:F5}, {w:F5})";
}

public static class Mathf
{
    public const float PI = MathF.PI;
    public const float Deg2Rad = MathF.PI / 180f;
    public const float Rad2Deg = 180f / MathF.PI;

    public static float Sin(float f) => MathF.Sin(f);
    public static float Cos(float f) => MathF.Cos(f);
    public static float Abs(float f) => MathF.Abs(f);
    /// <summary>Rounds halves to even, as Unity's.</summary>
    public static float Round(float f) => MathF.Round(f);
    public static float Min(float a, float b) => a < b ? a : b;
    public static float Max(float a, float b) => a > b ? a : b;
    public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
    public static float Clamp01(float v) => Clamp(v, 0, 1);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    public static float Repeat(float t, float length) => Clamp(t - MathF.Floor(t / length) * length, 0, length);

    /// <summary>The shortest signed difference between two angles in degrees.</summary>
    public static float DeltaAngle(float current, float target)
    {
        float d = Repeat(target - current, 360f);
        return d > 180f ? d - 360f : d;
    }

    /// <summary>Critically damped spring toward target (Game Programming Gems 4, 1.10), over Time.deltaTime.</summary>
    public static float SmoothDamp(float current, float target, ref float velocity, float smoothTime)
    {
        float dt = Time.deltaTime;
        if (dt <= 0) return current;
        smoothTime = Max(0.0001f, smoothTime);
        float omega = 2f / smoothTime, x = omega * dt;
        float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
        float change = current - target, goal = target;
        float temp = (velocity + omega * change) * dt;
        velocity = (velocity - omega * temp) * exp;
        float output = current - change + (change + temp) * exp;
        if (goal - current > 0f == output > goal)
        {
            output = goal;
            velocity = 0;
        }
        return output;
    }

    public static float SmoothDampAngle(float current, float target, ref float velocity, float smoothTime) =>
        SmoothDamp(current, current + DeltaAngle(current, target), ref velocity, smoothTime);
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public Color(float r, float g, float b) : this(r, g, b, 1f) { }

    public static Color green => new Color(0, 1, 0);
    public static Color white => new Color(1, 1, 1);
    public static Color clear => new Color(0, 0, 0, 0);

    public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
}

/// <summary>A seeded random source; the host reseeds it with 0 on Reset.</summary>
public static class Random
{
    /// <summary>
    /// The generator starts from seed 0, so every run gives the same sequence, whereas Unity seeds
    /// its generator differently on each run. Because this uses System.Random, a given seed also
    /// yields different numbers than Unity's own generator does for that seed.
    /// </summary>
    static System.Random rng = new System.Random(0);

    public static void InitState(int seed) { rng = new System.Random(seed); }

    /// <summary>An int from min up to max, max excluded (min when max &lt;= min).</summary>
    public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

    /// <summary>A float from min to max, both included.</summary>
    public static float Range(float min, float max) => min + (max - min) * (rng.Next(0x1000001) / (float)0x1000000);
}
