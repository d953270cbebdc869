// Stand-in for UnityEngine.TerrainData: a real height map of resolution x resolution samples,
// indexed [y, x] and kept within 0..1, scaled to world units by size.y.
using System;

namespace UnityEngine
{
    public class TerrainData : Object
    {
        private float[,] heights = new float[33, 33];

        public Vector3 size { get; set; } = new Vector3(1000f, 600f, 1000f);

        /// <summary>Samples along each side; setting it clears the heights.</summary>
        public int heightmapResolution
        {
            get { return heights.GetLength(0); }
            // This stub takes any value as given, even zero or one below 33, unlike Unity, which
            // clamps the resolution to the range 33 to 4097.
            set { heights = new float[value, value]; }
        }

        public int heightmapWidth
        {
            get { return heights.GetLength(1); }
        }

        public int heightmapHeight
        {
            get { return heights.GetLength(0); }
        }

        public float[,] GetHeights(int xBase, int yBase, int width, int height)
        {
            CheckArea(xBase, yBase, width, height);
            float[,] result = new float[height, width];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    result[y, x] = heights[yBase + y, xBase + x];
                }
            }
            return result;
        }

        public void SetHeights(int xBase, int yBase, float[,] heights)
        {
            CheckArea(xBase, yBase, heights.GetLength(1), heights.GetLength(0));
            for (int y = 0; y < heights.GetLength(0); y++)
            {
                for (int x = 0; x < heights.GetLength(1); x++)
                {
                    this.heights[yBase + y, xBase + x] = Mathf.Clamp01(heights[y, x]);
                }
            }
        }

        /// <summary>The height of sample (x, y) in world units.</summary>
        public float GetHeight(int x, int y)
        {
            return heights[Mathf.Clamp(y, 0, heightmapHeight - 1), Mathf.Clamp(x, 0, heightmapWidth - 1)] * size.y;
        }

        private void CheckArea(int xBase, int yBase, int width, int height)
        {
            if (xBase < 0 || yBase < 0 || width < 0 || height < 0 || xBase + width > heightmapWidth || yBase + height > heightmapHeight)
            {
                throw new ArgumentException("Trying to access out-of-bounds terrain height information.");
            }
        }
    }
}
