// Stand-in for UnityEngine.Screen: the size of the device's screen, in pixels.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1920;

        public static int height { get; internal set; } = 1080;
    }
}
