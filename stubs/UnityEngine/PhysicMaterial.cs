// Stand-in for UnityEngine.PhysicMaterial: a surface's material asset, compared by reference.
namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
    }
}
