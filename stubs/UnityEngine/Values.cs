// Stand-in for the Unity engine, which is not on these machines: the value types and Random, with
// only the members that the game calls.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 up { get { return new Vector2(0, 1); } }
        public static Vector2 down { get { return new Vector2(0, -1); } }

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return System.MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    /// <summary>
    /// Keeps only its Euler angles, which is all the game reads.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; set; }
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color clear { get { return new Color(0, 0, 0, 0); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color magenta { get { return new Color(1, 0, 1, 1); } }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color Lerp(Color from, Color to, float t)
        {
            t = System.Math.Clamp(t, 0f, 1f);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    /// <summary>
    /// One System.Random, so that InitState(seed) repeats the same draws.
    /// </summary>
    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            // This wraps System.Random, so a seed gives different draws from Unity's own
            // generator.
            random = new System.Random(seed);
        }

        /// <summary>
        /// The top is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // This never returns max, while Unity's float Range can return either end.
            return min + (float)random.NextDouble() * (max - min);
        }
    }
}
