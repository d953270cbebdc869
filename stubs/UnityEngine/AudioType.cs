// Stand-in for UnityEngine.AudioType: the file formats that an audio download can have.
namespace UnityEngine
{
    public enum AudioType
    {
    }
}
