// Stand-in for Curvy's FluffyUnderware.Curvy.CurvySpline: a spline through its control points
// (the world positions of its child transforms, in order), joined by straight segments; a closed
// spline joins the last point back to the first.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySpline : MonoBehaviour
    {
        public bool Closed;

        public float Length
        {
            get
            {
                var points = Points();
                float length = 0f;
                for (int i = 1; i < points.Count; i++) length += Vector3.Distance(points[i - 1], points[i]);
                return length;
            }
        }

        /// <summary>The TF (0..1 of the length) of the point on the spline nearest to position.</summary>
        public float GetNearestPointTF(Vector3 position)
        {
            var points = Points();
            float best = float.MaxValue, bestDistance = 0f, travelled = 0f;
            for (int i = 1; i < points.Count; i++)
            {
                Vector3 segment = points[i] - points[i - 1];
                float segmentLength = segment.magnitude;
                float along = segmentLength > 0f ? Mathf.Clamp(Vector3.Dot(position - points[i - 1], segment) / segmentLength, 0f, segmentLength) : 0f;
                float distance = (points[i - 1] + segment.normalized * along - position).sqrMagnitude;
                if (distance < best)
                {
                    best = distance;
                    bestDistance = travelled + along;
                }
                travelled += segmentLength;
            }
            return travelled > 0f ? bestDistance / travelled : 0f;
        }

        /// <summary>The world position at distance along the spline, from its first point.</summary>
        internal Vector3 PositionAt(float distance)
        {
            var points = Points();
            for (int i = 1; i < points.Count; i++)
            {
                float segmentLength = Vector3.Distance(points[i - 1], points[i]);
                if (distance <= segmentLength && segmentLength > 0f)
                {
                    return Vector3.Lerp(points[i - 1], points[i], distance / segmentLength);
                }
                distance -= segmentLength;
            }
            return points.Count > 0 ? points[points.Count - 1] : transform.position;
        }

        private List<Vector3> Points()
        {
            var points = new List<Vector3>();
            for (int i = 0; i < transform.childCount; i++) points.Add(transform.GetChild(i).position);
            if (Closed && points.Count > 1) points.Add(points[0]);
            return points;
        }
    }
}
