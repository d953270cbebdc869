// Stand-in for UnityEngine.SphereCollider: a sphere by its local centre and radius (queried as its
// bounding box).
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override Bounds LocalBounds()
        {
            return new Bounds(center, Vector3.one * radius * 2f);
        }
    }
}
