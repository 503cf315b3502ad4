// Stand-in for UnityEngine.Mathf (Unity can't be had here): the float helpers that the game uses,
// with Unity's semantics (Lerp clamps t, Round rounds halves to even, Approximately compares
// relative to the size of the values).
namespace UnityEngine
{
    using System;

    public static class Mathf
    {
        internal const float Deg2Rad = MathF.PI / 180f;
        internal const float Rad2Deg = 180f / MathF.PI;

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        /// <summary>True when a and b differ by less than a millionth of the larger one.</summary>
        public static bool Approximately(float a, float b)
        {
            return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
        }

        public static float Clamp(float value, float min, float max)
        {
            if (value < min)
            {
                return min;
            }

            return value > max ? max : value;
        }

        public static int Clamp(int value, int min, int max)
        {
            if (value < min)
            {
                return min;
            }

            return value > max ? max : value;
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0f, 1f);
        }

        /// <summary>a + (b - a) * t with t clamped to 0..1.</summary>
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }

        public static float Max(float a, float b)
        {
            return a > b ? a : b;
        }

        public static int Max(int a, int b)
        {
            return a > b ? a : b;
        }

        public static float Min(float a, float b)
        {
            return a < b ? a : b;
        }

        /// <summary>Rounds to the nearest integer; a half goes to the even one (2.5 gives 2).</summary>
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }
    }
}
