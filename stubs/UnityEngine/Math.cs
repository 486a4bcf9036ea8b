// A stand-in for the Unity engine: the value types and maths the game's scripts compute with,
// done for real.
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

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 right { get { return new Vector2(1, 0); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

        public Vector2 normalized
        {
            get
            {
                float length = magnitude;
                return length > 0 ? new Vector2(x / length, y / length) : zero;
            }
        }

        // The unsigned angle in degrees, 0 to 180, between two directions.
        public static float Angle(Vector2 from, Vector2 to)
        {
            float lengths = from.magnitude * to.magnitude;
            if (lengths == 0)
            {
                return 0;
            }
            float cos = Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1f, 1f);
            return (float)(Math.Acos(cos) * 180.0 / Math.PI);
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
    }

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
    }

    // Nothing reads a rotation back, so none is kept.
    public struct Quaternion
    {
        /// <summary>
        /// Ignores its three angles and returns the default value, unlike Unity, which builds the
        /// rotation they describe.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion();
        }
    }

    // Keeps only its translation, by which the GUI record places a drawing.
    public struct Matrix4x4
    {
        public Vector3 translation;

        /// <summary>
        /// Keeps only the position and ignores the rotation and scale, unlike Unity, which builds
        /// the full transform from all three.
        /// </summary>
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            return new Matrix4x4 { translation = pos };
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Rect(Rect source) : this(source.x, source.y, source.width, source.height)
        {
        }

        public float xMax { get { return x + width; } }
        public float yMax { get { return y + height; } }

        public Vector2 center
        {
            get { return new Vector2(x + width * 0.5f, y + height * 0.5f); }
            set
            {
                x = value.x - width * 0.5f;
                y = value.y - height * 0.5f;
            }
        }

        public bool Overlaps(Rect other)
        {
            return other.xMax > x && other.x < xMax && other.yMax > y && other.y < yMax;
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

        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }

        public static Color operator *(Color c, float d) { return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }
    }

    public static class Mathf
    {
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    }

    public static class Random
    {
        private static readonly System.Random Generator = new System.Random();

        // Between min and max, either way round, as Unity's float Range.
        public static float Range(float min, float max)
        {
            return min + (float)Generator.NextDouble() * (max - min);
        }
    }
}
