// Stand-in for Unity's UnityEngine.Random.
using System;

namespace UnityEngine
{
    /// <summary>
    /// All values come from one static xorshift128 state, seeded from the tick count unless
    /// InitState is called, so the same seed repeats the same sequence.
    /// </summary>
    public static class Random
    {
        static uint s0, s1, s2, s3;

        static Random() { InitState(Environment.TickCount); }

        public static void InitState(int seed)
        {
            s0 = (uint)seed;
            s1 = s0 * 1812433253u + 1u;
            s2 = s1 * 1812433253u + 1u;
            s3 = s2 * 1812433253u + 1u;
        }

        // xorshift128
        static uint Next()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1; s1 = s2; s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }

        // Uniform in [0, 1], both ends included.
        static float Value() => (Next() & 0x7FFFFFu) / (float)0x7FFFFF;

        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * Value();

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            if (minInclusive < maxExclusive)
                return (int)(minInclusive + (long)(Next() % (uint)((long)maxExclusive - minInclusive)));
            return (int)(minInclusive - (long)(Next() % (uint)((long)minInclusive - maxExclusive)));
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f), phi = Value() * 2f * MathF.PI;
                float rxy = MathF.Sqrt(MathF.Max(0f, 1f - z * z)), rad = MathF.Cbrt(Value());
                return new Vector3(rxy * MathF.Cos(phi), rxy * MathF.Sin(phi), z) * rad;
            }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float phi = Value() * 2f * MathF.PI, rad = MathF.Sqrt(Value());
                return new Vector2(MathF.Cos(phi) * rad, MathF.Sin(phi) * rad);
            }
        }

        // Uniformly distributed rotation.
        public static Quaternion rotation
        {
            get
            {
                float u1 = Value(), u2 = Value() * 2f * MathF.PI, u3 = Value() * 2f * MathF.PI;
                float a = MathF.Sqrt(1f - u1), b = MathF.Sqrt(u1);
                return new Quaternion(a * MathF.Sin(u2), a * MathF.Cos(u2), b * MathF.Sin(u3), b * MathF.Cos(u3));
            }
        }
    }
}
