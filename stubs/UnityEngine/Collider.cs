// Stand-in for UnityEngine.Collider: the shape that trigger and collision messages name. With no
// physics solver, the host delivers those messages (GameObject.SendMessage). Its bounds are the
// world-space axis-aligned box around its shape, empty while it is disabled or inactive; Physics
// queries test against them.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public Bounds bounds
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy) return new Bounds();
                Bounds local = LocalBounds();
                Vector3 min = Vector3.one * float.MaxValue;
                Vector3 max = Vector3.one * float.MinValue;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = local.center + Vector3.Scale(local.extents, new Vector3((i & 1) != 0 ? 1 : -1, (i & 2) != 0 ? 1 : -1, (i & 4) != 0 ? 1 : -1));
                    Vector3 world = transform.TransformPoint(corner);
                    for (int axis = 0; axis < 3; axis++)
                    {
                        min[axis] = Mathf.Min(min[axis], world[axis]);
                        max[axis] = Mathf.Max(max[axis], world[axis]);
                    }
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        /// <summary>The shape's box in the collider's own space.</summary>
        internal virtual Bounds LocalBounds()
        {
            return new Bounds();
        }
    }
}
