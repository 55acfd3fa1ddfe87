// Stands in for the Unity engine's Debug: the log goes to standard output; lines and rays draw nothing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }

        /// <summary>
        /// The context is ignored here; Unity uses it to highlight that object when the log entry
        /// is selected.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }

        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }

        public static void LogWarning(object message, Object context) { LogWarning(message); }

        public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }

        public static void LogError(object message, Object context) { LogError(message); }

        public static void LogException(Exception exception) { Console.Out.WriteLine("Exception: " + exception); }

        public static void DrawLine(Vector3 start, Vector3 end) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }

        public static void DrawRay(Vector3 start, Vector3 dir) { }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
    }
}
