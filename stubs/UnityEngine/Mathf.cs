// Stand-in for UnityEngine.Mathf and UnityEngine.Random: the real arithmetic.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static int Abs(int value) { return Math.Abs(value); }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
        public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : (value > max ? max : value); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float Repeat(float t, float length) { return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length); }
    }

    public static class Random
    {
        /// <summary>
        /// The generator starts from the fixed seed 0, so every run gives the same sequence until
        /// InitState is called; Unity seeds its generator differently at startup.
        /// </summary>
        private static System.Random _random = new System.Random(0);

        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
        }

        /// <summary>Min inclusive, max exclusive.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : _random.Next(min, max);
        }

        /// <summary>Min and max inclusive.</summary>
        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max itself is never returned here, unlike Unity's float
            // Range, which can return max.
            return min + (float)_random.NextDouble() * (max - min);
        }

        public static float value
        {
            get { return (float)_random.NextDouble(); }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double a = _random.NextDouble() * 2 * Math.PI;
                double r = Math.Sqrt(_random.NextDouble());
                return new Vector2((float)(r * Math.Cos(a)), (float)(r * Math.Sin(a)));
            }
        }
    }
}
