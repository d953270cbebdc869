// Stand-in for UnityEngine.Application: the settings and paths that the game reads and sets.
// OpenURL opens nothing and keeps the last address.
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer = 13,
        WebGLPlayer = 17,
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Game", "persistent")).FullName; }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets"); }
        }

        /// <summary>The address that OpenURL was last given (the stand-in's own record).</summary>
        public static string OpenedURL { get; private set; }

        public static void OpenURL(string url)
        {
            OpenedURL = url;
        }

        internal static void Reset()
        {
            targetFrameRate = -1;
            platform = RuntimePlatform.LinuxPlayer;
            OpenedURL = null;
        }
    }
}
