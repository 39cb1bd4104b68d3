// Stand-in for UnityEngine.Random: the engine's random numbers over System.Random; InitState makes a run repeatable.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }

        // in [0, 1], both ends included
        public static float value => (float)(rng.Next(0, int.MaxValue) / (double)(int.MaxValue - 1));

        // maximum included
        public static float Range(float min, float max) => min + (max - min) * value;

        // maximum excluded; min when max equals min; (max, min] when max is the smaller
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return rng.Next(min, max);
            return (int)(min - rng.NextInt64(0, (long)min - max));
        }
    }
}
