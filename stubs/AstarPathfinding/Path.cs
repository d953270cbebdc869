// Stand-in for the A* Pathfinding Project's Path and OnPathDelegate: a computed path's points.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public List<Vector3> vectorPath = new List<Vector3>();
    }
}
