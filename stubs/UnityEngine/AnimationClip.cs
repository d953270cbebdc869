// Stand-in for UnityEngine.AnimationClip: a named clip asset, with no keys.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }
}
