// Stand-in for UnityEngine.AudioClip: a sound asset, known by its name. No samples are kept.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
