// Stand-in for UnityEngine.Random: pseudo-random numbers with Unity's ranges.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        public static float value
        {
            get { return (float)generator.NextDouble(); }
        }

        public static float Range(float min, float max)
        {
            // Never returns max here; Unity's float Range includes max.
            return min + (float)generator.NextDouble() * (max - min);
        }

        /// <summary>max is exclusive.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }
    }
}
