// Stand-in for the Unity engine: Random, the game's random numbers, from one System.Random.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random source = new System.Random();

        public static void InitState(int seed) { source = new System.Random(seed); }

        // A number from 0 to 1, both included.
        public static float value => (float)(source.Next() / (double)(int.MaxValue - 1));

        // A number from min to max, both included.
        public static float Range(float min, float max) => min + (max - min) * value;

        // A whole number from min (included) to max (excluded); reversed bounds are swapped; min when
        // they are equal.
        public static int Range(int min, int max) => max == min ? min : source.Next(System.Math.Min(min, max), System.Math.Max(min, max));

        internal static void Reseed() { source = new System.Random(); }
    }
}
