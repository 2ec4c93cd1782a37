// Stand-in for Unity's Debug log: messages go to the console (errors to stderr).
using System;

namespace UnityEngine
{
    public enum LogType { }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogFormat(string format, params object[] args) => Console.WriteLine(string.Format(format, args));
    }
}
