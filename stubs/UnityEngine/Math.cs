// Stand-in for the Unity engine's math value types (Vector2/3/4, Quaternion, Color, Rect, Mathf,
// Random): only what the game's scripts call. Not the real engine.
using System;

namespace UnityEngine {
    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float aX, float aY) {
            x = aX;
            y = aY;
        }

        public static implicit operator Vector2(Vector3 aVector) {
            return new Vector2(aVector.x, aVector.y);
        }

        public override string ToString() {
            return "(" + x + ", " + y + ")";
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float aX, float aY, float aZ) {
            x = aX;
            y = aY;
            z = aZ;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public Vector3 normalized {
            get {
                float m = magnitude;
                return m > 1e-5f ? this / m : zero;
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        /// <summary>
        /// Unity clamps t to the range 0 to 1 before it interpolates; this stub does not, so a t
        /// outside that range extrapolates past a or b.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            return a + (b - a) * t;
        }

        public static Vector3 MoveTowards(Vector3 aCurrent, Vector3 aTarget, float aMaxDistanceDelta) {
            Vector3 delta = aTarget - aCurrent;
            float distance = delta.magnitude;
            if (distance <= aMaxDistanceDelta || distance == 0f) {
                return aTarget;
            }
            return aCurrent + delta / distance * aMaxDistanceDelta;
        }

        /// <summary>
        /// Unity prints each component rounded to a fixed number of decimals; this stub prints the
        /// float's default text.
        /// </summary>
        public override string ToString() {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public struct Vector4 {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float aX, float aY, float aZ, float aW) {
            x = aX;
            y = aY;
            z = aZ;
            w = aW;
        }
    }

    public struct Quaternion {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float aX, float aY, float aZ, float aW) {
            x = aX;
            y = aY;
            z = aZ;
            w = aW;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion AngleAxis(float aAngle, Vector3 aAxis) {
            Vector3 n = aAxis.normalized;
            double half = aAngle * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
        }

        public static Vector3 operator *(Quaternion q, Vector3 v) {
            // v + 2w(u x v) + 2u x (u x v), with u the vector part of q.
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = cross(u, v) * 2f;
            return v + t * q.w + cross(u, t);
        }

        private static Vector3 cross(Vector3 a, Vector3 b) {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float aR, float aG, float aB, float aA) {
            r = aR;
            g = aG;
            b = aB;
            a = aA;
        }

        public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }
        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

        public override string ToString() {
            return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
        }
    }

    public struct Rect {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float aX, float aY, float aWidth, float aHeight) {
            x = aX;
            y = aY;
            width = aWidth;
            height = aHeight;
        }
    }

    public static class Mathf {
        public static int Clamp(int aValue, int aMin, int aMax) { return Math.Min(Math.Max(aValue, aMin), aMax); }
        public static float Floor(float aValue) { return (float)Math.Floor(aValue); }
        public static int FloorToInt(float aValue) { return (int)Math.Floor(aValue); }
    }

    public static class Random {
        private static readonly System.Random s_random = new System.Random();

        /// <summary>
        /// An int range excludes aMax.
        /// </summary>
        public static int Range(int aMin, int aMax) {
            return aMax <= aMin ? aMin : s_random.Next(aMin, aMax);
        }

        /// <summary>
        /// Unity's float Range can return aMax itself; here NextDouble stays below 1, so the result
        /// stays below aMax whenever aMax &gt; aMin.
        /// </summary>
        public static float Range(float aMin, float aMax) {
            return aMin + (float)s_random.NextDouble() * (aMax - aMin);
        }
    }
}
