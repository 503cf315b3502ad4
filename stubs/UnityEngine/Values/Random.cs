// Stand-in for UnityEngine.Random (Unity can't be had here): a xorshift128 generator with a fixed
// seed, reseeded whenever the engine resets, so that runs and tests repeat.
namespace UnityEngine
{
    using System;

    public static class Random
    {
        /// <summary>The seed that every run and every reset starts from.</summary>
        internal const int DefaultSeed = 12345;

        private static readonly object Gate = new object();
        private static uint s0;
        private static uint s1;
        private static uint s2;
        private static uint s3;

        static Random()
        {
            InitState(DefaultSeed);
            Engine.Resetting += () => InitState(DefaultSeed);
        }

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        /// <summary>
        /// An int in [min, max): max is excluded; min == max gives min; when min &gt; max the
        /// result lies in (max, min].
        /// </summary>
        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }

            uint span = min < max ? (uint)(max - min) : (uint)(min - max);
            int offset = (int)(NextUInt() % span);
            return min < max ? min + offset : min - offset;
        }

        /// <summary>A point spread evenly over the disc of radius 1.</summary>
        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Range(0f, 2f * MathF.PI);
                float radius = MathF.Sqrt(value);
                return new Vector2(radius * MathF.Cos(angle), radius * MathF.Sin(angle));
            }
        }

        /// <summary>A float in [0, 1], both ends included.</summary>
        internal static float value
        {
            get { return (NextUInt() & 0x7FFFFF) / 8388607f; }
        }

        /// <summary>Sets the generator's state from a seed, spread over the four words.</summary>
        internal static void InitState(int seed)
        {
            lock (Gate)
            {
                s0 = (uint)seed;
                s1 = s0 * 1812433253u + 1u;
                s2 = s1 * 1812433253u + 1u;
                s3 = s2 * 1812433253u + 1u;
            }
        }

        private static uint NextUInt()
        {
            lock (Gate)
            {
                uint t = s0 ^ (s0 << 11);
                s0 = s1;
                s1 = s2;
                s2 = s3;
                s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
                return s3;
            }
        }
    }
}
