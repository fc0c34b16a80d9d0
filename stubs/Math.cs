// Stand-in for the Unity engine: the value types that the game calls.
using System;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
    public static Vector3 zero => new(0, 0, 0);
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public float magnitude => MathF.Sqrt(Dot(this, this));
    /// <summary>
    /// A zero vector gives NaN parts here, since 1 / 0 is infinity and 0 times infinity is NaN;
    /// Unity instead returns the zero vector for a vector too small to normalize.
    /// </summary>
    public Vector3 normalized => this * (1 / magnitude);
    public void Normalize() => this = normalized;
    public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public struct Quaternion(float x, float y, float z, float w)
{
    public float x = x, y = y, z = z, w = w;
    public static Quaternion identity => new(0, 0, 0, 1);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Vector3 u = new(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2;
        return v + t * q.w + Vector3.Cross(u, t);
    }

    public static Quaternion LookRotation(Vector3 forward, Vector3 up)
    {
        N.Quaternion q = N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(default, forward * -1, up));
        return new(q.X, q.Y, q.Z, q.W);
    }
}

public struct Matrix4x4
{
    public N.Matrix4x4 m;
    public static Matrix4x4 TRS(Vector3 p, Quaternion q, Vector3 s) => new() { m = N.Matrix4x4.CreateScale(s) * N.Matrix4x4.CreateFromQuaternion(new(q.x, q.y, q.z, q.w)) * N.Matrix4x4.CreateTranslation(p) };
}

public struct Rect(float x, float y, float width, float height) { public float x = x, y = y, width = width, height = height; }

public struct Color { public float r, g, b, a; public static Color red => new() { r = 1, a = 1 }; }

public static class Mathf
{
    public static int FloorToInt(float f) => (int)MathF.Floor(f);
    public static float Pow(float f, float p) => MathF.Pow(f, p);
}
