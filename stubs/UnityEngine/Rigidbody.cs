// Stand-in for UnityEngine.Rigidbody, with no physics solver: it keeps whether it is kinematic and
// which motions are frozen, as the code sets them.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }

        public RigidbodyConstraints constraints { get; set; }
    }
}
