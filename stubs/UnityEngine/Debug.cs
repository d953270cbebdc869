// Stand-in for UnityEngine.Debug: messages go to the console; drawn lines are not rendered.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Warnings go to standard output and errors to standard error, each with a prefix.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color))
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }
}
