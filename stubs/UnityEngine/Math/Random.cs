// Stand-in for Unity's Random: static pseudo-random numbers.
namespace UnityEngine
{
    /// <summary>Static random numbers, as in Unity.</summary>
    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        /// <summary>Float in [minInclusive, maxInclusive].</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        /// <summary>Int in [minInclusive, maxExclusive); min when the range is empty.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive > minInclusive ? s_Random.Next(minInclusive, maxExclusive) : minInclusive;
        }

        /// <summary>Float in [0, 1].</summary>
        public static float value { get { return (float)s_Random.NextDouble(); } }
    }
}
