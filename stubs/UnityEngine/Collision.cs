// Stand-in for UnityEngine.Collision: what a collision message tells of the other body. With no
// physics solver, the host makes it (Stubs.Host.CollisionWith) and delivers the message.
namespace UnityEngine
{
    public class Collision
    {
        internal Collider m_Collider;

        public GameObject gameObject
        {
            get { return m_Collider.gameObject; }
        }
    }
}
