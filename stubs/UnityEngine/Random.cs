// Stand-in for the Unity engine's Random: the engine's xorshift128 generator, seeded the same way
// on every run (ResetAll, which Player.Reset calls, restarts it) so that a run can be replayed.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private const int DefaultSeed = 0;
        private static uint s0, s1, s2, s3;
        private static int currentSeed;

        static Random() { InitState(DefaultSeed); }

        public static void InitState(int seed)
        {
            currentSeed = seed;
            s0 = (uint)seed;
            s1 = s0 * 1812433253u + 1u;
            s2 = s1 * 1812433253u + 1u;
            s3 = s2 * 1812433253u + 1u;
        }

        public static int seed
        {
            get { return currentSeed; }
            set { InitState(value); }
        }

        /// <summary>Back to the start-of-run state.</summary>
        public static void ResetAll() { InitState(DefaultSeed); }

        private static uint Next()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1; s1 = s2; s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }

        /// <summary>A float from 0 to 1, both ends included.</summary>
        public static float value
        {
            get { return (Next() & 0x7FFFFFu) / 8388607f; }
        }

        /// <summary>A float from min to max, both ends included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        /// <summary>An int from min (included) to max (excluded); min when they are equal; from
        /// max (excluded) to min (included) when max is the smaller.</summary>
        public static int Range(int min, int max)
        {
            if (min < max) return (int)(min + (long)(Next() % (uint)((long)max - min)));
            if (min > max) return (int)(min - (long)(Next() % (uint)((long)min - max)));
            return min;
        }
    }
}
