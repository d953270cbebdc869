// Stand-in for UnityEngine.Rigidbody, with no physics solver: it keeps whether it is kinematic,
// whether gravity acts on it and which motions are frozen, as the code sets them, and its velocity,
// which a force added at a point changes over one physics step as on a body of mass 1 (no torque).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;

        public RigidbodyConstraints constraints { get; set; }

        public Vector3 velocity { get; set; }

        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            velocity += force * Time.fixedDeltaTime;
        }
    }
}
