// Stand-in for the engine's Mathf, Random, Color and Time.
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = MathF.PI;
        public const float Deg2Rad = MathF.PI / 180f;
        public const float Rad2Deg = 180f / MathF.PI;

        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int i) => Math.Abs(i);
        public static float Asin(float f) => MathF.Asin(f);
        public static float Tan(float f) => MathF.Tan(f);
        public static float Ceil(float f) => MathF.Ceiling(f);
        public static int FloorToInt(float f) => (int)MathF.Floor(f);

        // Halves round to the even neighbour, as the engine's does.
        public static float Round(float f) => MathF.Round(f);
    }

    // Xorshift128 generator seeded by InitState; Engine.Reset seeds it with 0.
    public static class Random
    {
        private static uint s0, s1, s2, s3;

        static Random()
        {
            // Seeds with a fixed 0, so a run that never calls InitState repeats the same numbers
            // every time, unlike the engine, which seeds its generator differently at each
            // startup.
            InitState(0);
        }

        public static void InitState(int seed)
        {
            s0 = (uint)seed;
            s1 = s0 * 1812433253u + 1u;
            s2 = s1 * 1812433253u + 1u;
            s3 = s2 * 1812433253u + 1u;
        }

        private static uint Next()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1;
            s1 = s2;
            s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }

        // 0..1, both ends included.
        public static float value => (Next() & 0x7FFFFFu) / 8388607f;

        // min included, max excluded (min when they are equal).
        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            uint span = (uint)Math.Abs((long)max - min);
            int r = (int)(Next() % span);
            return min < max ? min + r : min - r;
        }

        // min and max both included.
        public static float Range(float min, float max) => min + (max - min) * value;

        // A uniformly distributed random rotation.
        public static Quaternion rotation
        {
            get
            {
                float u1 = value, u2 = value * 2f * MathF.PI, u3 = value * 2f * MathF.PI;
                float a = MathF.Sqrt(1f - u1), b = MathF.Sqrt(u1);
                return new Quaternion(a * MathF.Sin(u2), a * MathF.Cos(u2), b * MathF.Sin(u3), b * MathF.Cos(u3));
            }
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

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public static Color white => new Color(1f, 1f, 1f);

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    // Game time. Each frame adds Engine.frameStep * timeScale; inside FixedUpdate and the physics
    // step deltaTime is fixedDeltaTime and time is the fixed-step clock, as in the engine.
    public static class Time
    {
        internal static double frameTime;
        internal static double fixedTime;
        internal static float frameDelta = 0.02f;
        internal static bool inFixedStep;
        private static float scale = 1f;

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale
        {
            get => scale;
            set => scale = Math.Max(0f, value);
        }

        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
        public static float time => (float)(inFixedStep ? fixedTime : frameTime);

        internal static void Reset()
        {
            frameTime = 0;
            fixedTime = 0;
            frameDelta = 0.02f;
            inFixedStep = false;
            scale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
