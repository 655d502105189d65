// Stand-in for Unity's UnityEngine.Random, backed by System.Random.
namespace UnityEngine
{
    /// <summary>
    /// Random numbers from one shared, seedable generator.
    /// </summary>
    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // An int from min up to but not including max; min when they are equal.
        public static int Range(int min, int max)
        {
            if (min < max)
                return min + generator.Next(max - min);
            if (min > max)
                return min - generator.Next(min - max);
            return min;
        }

        // A float from min to max, both included.
        public static float Range(float min, float max)
        {
            float t = generator.Next((1 << 24) + 1) / (float)(1 << 24);
            return min + (max - min) * t;
        }
    }
}
