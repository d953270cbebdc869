// Stand-in for UnityEngine.Rigidbody, with no physics solver: it keeps its velocity, and a force
// added at a point changes the velocity over one physics step as on a body of mass 1 (no torque).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            velocity += force * Time.fixedDeltaTime;
        }
    }
}
