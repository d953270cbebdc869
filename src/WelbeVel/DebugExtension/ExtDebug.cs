using UnityEngine;

namespace WelbeVel.DebugExtension
{
    /// <summary>
    /// Debug lines for physics casts, drawn with Debug.DrawLine (scene view only).
    /// </summary>
    public static class ExtDebug
    {
        /// <summary>
        /// Draws the box where a BoxCast starts, the box where it ends after distance along
        /// direction, and the lines joining their corners.
        /// </summary>
        public static void DrawBoxCastBox(Vector3 origin, Vector3 halfExtents, Quaternion orientation, Vector3 direction, float distance, Color color)
        {
            Vector3[] start = BoxCorners(origin, halfExtents, orientation);
            Vector3[] end = BoxCorners(origin + direction.normalized * distance, halfExtents, orientation);

            DrawBox(start, color);
            DrawBox(end, color);
            for (int i = 0; i < 8; i++)
            {
                Debug.DrawLine(start[i], end[i], color);
            }
        }

        // Corner i takes +x, +y, +z where bits 1, 2, 4 of i are set.
        private static Vector3[] BoxCorners(Vector3 center, Vector3 halfExtents, Quaternion orientation)
        {
            Vector3[] corners = new Vector3[8];
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) != 0 ? halfExtents.x : -halfExtents.x, (i & 2) != 0 ? halfExtents.y : -halfExtents.y, (i & 4) != 0 ? halfExtents.z : -halfExtents.z);
                corners[i] = center + orientation * corner;
            }
            return corners;
        }

        // Each edge joins two corners that differ in one bit.
        private static void DrawBox(Vector3[] corners, Color color)
        {
            for (int i = 0; i < 8; i++)
            {
                for (int bit = 1; bit < 8; bit <<= 1)
                {
                    if ((i & bit) == 0)
                    {
                        Debug.DrawLine(corners[i], corners[i | bit], color);
                    }
                }
            }
        }
    }
}
