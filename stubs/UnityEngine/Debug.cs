// Engine stand-in: UnityEngine.Debug writes to the console and hands each message to Application's log callbacks.
using System;

namespace UnityEngine
{
    /// <summary>
    /// DrawLine does nothing here, unlike Unity, which draws the line in the Scene view for the
    /// given duration.
    /// </summary>
    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { Write(message, LogType.Log, null); }

        public static void LogWarning(object message) { Write(message, LogType.Warning, null); }

        public static void LogError(object message) { Write(message, LogType.Error, null); }

        public static void LogException(Exception exception)
        {
            Write(exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace ?? "");
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

        static void Write(object message, LogType type, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Log || type == LogType.Warning)
                Console.WriteLine(text);
            else
                Console.Error.WriteLine(text + (type == LogType.Exception ? "\n" + stackTrace : ""));
            Application.Dispatch(text, stackTrace, type);
        }
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }
}
