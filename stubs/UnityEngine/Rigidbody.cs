// Stand-in for UnityEngine.Rigidbody, with no physics solver: it keeps whether it is kinematic,
// whether gravity acts on it and which motions are frozen, as the code sets them.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;

        public RigidbodyConstraints constraints { get; set; }
    }
}
