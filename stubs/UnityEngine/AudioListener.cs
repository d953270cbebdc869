// Stand-in for UnityEngine.AudioListener: keeps the master volume. No sound is output.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;

        internal static void Reset()
        {
            volume = 1f;
        }
    }
}
