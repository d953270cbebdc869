// Stand-in for UnityEngine.Physics queries, with no physics solver: rays and box sweeps are tested
// against the world-space bounds (axis-aligned boxes) of the enabled colliders on active objects
// whose layer is in the mask; the nearest hit wins. As in Unity, a collider that the ray or box
// starts inside or touching is not hit.
using System.Linq;
using Stubs;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Sweep(origin, Vector3.zero, direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, Quaternion orientation, float maxDistance, int layerMask)
        {
            // The turned box is swept as the axis-aligned box around it.
            Vector3 extents = Vector3.zero;
            foreach (Vector3 axis in new[] { Vector3.right * halfExtents.x, Vector3.up * halfExtents.y, Vector3.forward * halfExtents.z })
            {
                Vector3 turned = orientation * axis;
                extents += new Vector3(Mathf.Abs(turned.x), Mathf.Abs(turned.y), Mathf.Abs(turned.z));
            }
            return Sweep(center, extents, direction, out hitInfo, maxDistance, layerMask);
        }

        // A box of the given extents moving along the ray touches a collider's bounds where the
        // ray meets those bounds grown by the extents (slab test).
        private static bool Sweep(Vector3 origin, Vector3 extents, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            bool found = false;
            foreach (Collider collider in Host.Objects().Where(go => go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0).SelectMany(go => go.GetComponents<Collider>()))
            {
                if (!collider.enabled) continue;
                Bounds b = collider.bounds;
                Vector3 min = b.min - extents;
                Vector3 max = b.max + extents;
                float near = 0f;
                float far = maxDistance;
                Vector3 normal = -dir;
                bool inside = true;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    if (origin[axis] < min[axis] || origin[axis] > max[axis]) inside = false;
                    if (Mathf.Abs(dir[axis]) < 1e-8f)
                    {
                        miss = origin[axis] < min[axis] || origin[axis] > max[axis];
                        continue;
                    }
                    float t1 = (min[axis] - origin[axis]) / dir[axis];
                    float t2 = (max[axis] - origin[axis]) / dir[axis];
                    if (Mathf.Min(t1, t2) > near)
                    {
                        // The face the ray enters through: its normal points back against the ray.
                        near = Mathf.Min(t1, t2);
                        normal = Vector3.zero;
                        normal[axis] = dir[axis] > 0f ? -1f : 1f;
                    }
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                    miss = near > far;
                }
                if (miss || inside || (found && near >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = collider, distance = near, point = origin + dir * near, normal = normal };
                found = true;
            }
            return found;
        }
    }
}
