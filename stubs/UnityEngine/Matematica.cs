// Substituto do motor (UnityEngine): Vector2, Vector3, Quaternion, Matrix4x4, Color, Mathf e Random.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Matrix4x4
    {
        float[] m;
        float[] M => m ??= new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
        public float this[int linha, int coluna] { get => M[linha * 4 + coluna]; set { m = (float[])M.Clone(); m[linha * 4 + coluna] = value; } }
        public static Matrix4x4 identity => new Matrix4x4();

        public static Matrix4x4 Scale(Vector3 v)
        {
            var r = new Matrix4x4();
            r[0, 0] = v.x; r[1, 1] = v.y; r[2, 2] = v.z;
            return r;
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            var r = new Matrix4x4();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    float s = 0;
                    for (int k = 0; k < 4; k++) s += a[i, k] * b[k, j];
                    r[i, j] = s;
                }
            return r;
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Ceil(float f) => (float)Math.Ceiling(f);
        public static float Clamp01(float f) => Math.Clamp(f, 0, 1);

        public static float PingPong(float t, float comprimento)
        {
            float r = t % (2 * comprimento);
            return r <= comprimento ? r : 2 * comprimento - r;
        }
    }

    public static class Random
    {
        static System.Random gerador = new System.Random();

        /// <summary>Inteiros: o maximo fica de fora.</summary>
        public static int Range(int min, int max) => max <= min ? min : gerador.Next(min, max);

        /// <summary>Reais: o maximo entra.</summary>
        public static float Range(float min, float max) => min + (float)gerador.NextDouble() * (max - min);
    }
}
