// Stand-in for the A* Pathfinding Project's Seeker: with no navigation graph, a path request is
// answered at once with the straight path from start to end, handed to pathCallback.
using UnityEngine;

namespace Pathfinding
{
    public class Seeker : MonoBehaviour
    {
        public OnPathDelegate pathCallback;

        public Path StartPath(Vector3 start, Vector3 end)
        {
            Path path = new Path();
            path.vectorPath.Add(start);
            path.vectorPath.Add(end);
            if (pathCallback != null)
            {
                pathCallback(path);
            }
            return path;
        }
    }
}
