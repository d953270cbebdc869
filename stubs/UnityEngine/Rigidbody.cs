// Stand-in for UnityEngine.Rigidbody, with no physics solver: it keeps the settings the code gives
// it.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
    }
}
