// Stand-in for UnityEngine.Collider: the shape that trigger and collision messages name. With no
// physics solver, the host delivers those messages (GameObject.SendMessage).
namespace UnityEngine
{
    public class Collider : Component
    {
    }
}
