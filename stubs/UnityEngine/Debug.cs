// Stand-in for Unity's Debug (messages to the console) and Gizmos (editor drawing: does nothing).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Writes log messages to the console: logs to standard output, warnings and errors to standard error.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message ?? "Null");
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + (message ?? "Null"));
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + (message ?? "Null"));
        }
    }

    /// <summary>
    /// Editor scene drawing; nothing is drawn here.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
