// Stand-in for the Unity engine (not rebuilt here): vectors, rotations, colours and number helpers.
namespace UnityEngine {

    public struct Vector3 {

        public float x, y, z;

        public Vector3 (float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
        public static Vector3 right { get { return new Vector3 (1, 0, 0); } }

        public float magnitude {
            get { return Mathf.Sqrt (x * x + y * y + z * z); }
        }

        public Vector3 normalized {
            get { return magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3 (); }
        }

        public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator * (float d, Vector3 a) { return a * d; }

        public static float Distance (Vector3 a, Vector3 b) {
            return (a - b).magnitude;
        }

        /// <summary>
        /// The angle between the vectors in degrees, from 0 to 180.
        /// </summary>
        public static float Angle (Vector3 from, Vector3 to) {
            float lengths = from.magnitude * to.magnitude;
            if (lengths < 1e-10f) {
                return 0;
            }
            float cos = (from.x * to.x + from.y * to.y + from.z * to.z) / lengths;
            return (float)System.Math.Acos (Mathf.Clamp (cos, -1, 1)) * Mathf.Rad2Deg;
        }

        public static Vector3 Cross (Vector3 a, Vector3 b) {
            return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector3 ClampMagnitude (Vector3 vector, float maxLength) {
            return vector.magnitude > maxLength ? vector.normalized * maxLength : vector;
        }
    }

    public struct Vector2 {

        public float x, y;

        public Vector2 (float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static float Distance (Vector2 a, Vector2 b) {
            return Mathf.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }
    }

    public struct Quaternion {

        public float x, y, z, w;

        public Quaternion (float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

        public static Quaternion AngleAxis (float angle, Vector3 axis) {
            float half = angle * 0.5f / Mathf.Rad2Deg;
            Vector3 v = axis.normalized * Mathf.Sin (half);
            return new Quaternion (v.x, v.y, v.z, Mathf.Cos (half));
        }

        /// <summary>
        /// Rotates the point by the rotation.
        /// </summary>
        public static Vector3 operator * (Quaternion rotation, Vector3 point) {
            Vector3 axis = new Vector3 (rotation.x, rotation.y, rotation.z);
            Vector3 t = 2 * Vector3.Cross (axis, point);
            return point + rotation.w * t + Vector3.Cross (axis, t);
        }
    }

    public static class Mathf {

        public const float PI = (float)System.Math.PI;
        public const float Rad2Deg = 180f / PI;

        public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01 (float value) { return Clamp (value, 0, 1); }
        public static int Min (int a, int b) { return a < b ? a : b; }
        public static float Min (float a, float b) { return a < b ? a : b; }
        public static float Max (float a, float b) { return a > b ? a : b; }
        public static float Abs (float f) { return System.Math.Abs (f); }
        public static float Sign (float f) { return f >= 0 ? 1 : -1; }
        public static float Sin (float f) { return (float)System.Math.Sin (f); }
        public static float Cos (float f) { return (float)System.Math.Cos (f); }
        public static float Atan2 (float y, float x) { return (float)System.Math.Atan2 (y, x); }
        public static float Pow (float f, float p) { return (float)System.Math.Pow (f, p); }
        public static float Sqrt (float f) { return (float)System.Math.Sqrt (f); }
        public static int RoundToInt (float f) { return (int)System.Math.Round (f); }

        /// <summary>
        /// The shortest signed difference from current to target, in degrees from -180 to 180.
        /// </summary>
        public static float DeltaAngle (float current, float target) {
            // An exact half turn back stays -180 in this stub, for example DeltaAngle (180, 0).
            // Unity's DeltaAngle gives 180 for that case.
            float delta = (target - current) % 360;
            if (delta > 180) {
                delta -= 360;
            } else if (delta < -180) {
                delta += 360;
            }
            return delta;
        }
    }

    public static class Random {

        static readonly System.Random random = new System.Random ();

        /// <summary>
        /// A float from min to max, both included.
        /// </summary>
        public static float Range (float min, float max) {
            // NextDouble stays below 1, so in this stub the result stays below max. Unity's float
            // Range can return max itself.
            return min + (float)random.NextDouble () * (max - min);
        }

        /// <summary>
        /// An int from min included to max excluded.
        /// </summary>
        public static int Range (int min, int max) {
            return random.Next (min, max);
        }
    }

    public struct Color {

        public float r, g, b, a;

        public Color (float r, float g, float b, float a = 1) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color (1, 1, 1); } }
        public static Color red { get { return new Color (1, 0, 0); } }
        /// <summary>
        /// In this stub yellow is (1, 1, 0). In Unity, Color.yellow is (1, 0.92, 0.016).
        /// </summary>
        public static Color yellow { get { return new Color (1, 1, 0); } }
        public static Color green { get { return new Color (0, 1, 0); } }

        public static Color operator + (Color a, Color b) { return new Color (a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }
        public static Color operator - (Color a, Color b) { return new Color (a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a); }
        public static Color operator * (Color c, float f) { return new Color (c.r * f, c.g * f, c.b * f, c.a * f); }
        public static Color operator / (Color c, float f) { return new Color (c.r / f, c.g / f, c.b / f, c.a / f); }

        public static Color Lerp (Color a, Color b, float t) {
            return a + (b - a) * Mathf.Clamp01 (t);
        }

        public static implicit operator Color (Color32 c) {
            return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }

        public static implicit operator Color32 (Color c) {
            return new Color32 (ToByte (c.r), ToByte (c.g), ToByte (c.b), ToByte (c.a));
        }

        static byte ToByte (float f) {
            return (byte)Mathf.RoundToInt (Mathf.Clamp01 (f) * 255);
        }
    }

    public struct Color32 {

        public byte r, g, b, a;

        public Color32 (byte r, byte g, byte b, byte a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect {

        public float x, y, width, height;

        public Rect (float x, float y, float width, float height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
