// Stands in for UnityEngine.Debug: writes to the console; counts errors and exceptions for tests (Debug.errorCount).
using System;

namespace UnityEngine
{
    public partial class Debug
    {
        /// Stand-in only: errors and exceptions logged since the last EngineLoop.Reset.
        public static int errorCount { get; internal set; }
        public static bool isDebugBuild => true;

        public static void Log(object message) => Write("", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogWarning(object message, Object context) => Write("Warning: ", message);
        public static void LogError(object message) { errorCount++; Write("Error: ", message); }
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception exception) { errorCount++; Write("Exception: ", exception); }

        static void Write(string level, object message) => Console.WriteLine(level + (message ?? "Null"));
    }
}
