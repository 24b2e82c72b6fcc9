// Lua host stand-in: the callback delegate and attributes of the wraps, Debugger and LuaFileUtils.
using System;
using System.IO;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class NoToLuaAttribute : Attribute
    {
    }

    public static class Debugger
    {
        public static bool useLog = true;

        public static void Log(string message)
        {
            if (useLog)
                UnityEngine.Debug.Log(message);
        }

        public static void LogError(object message)
        {
            UnityEngine.Debug.LogError(message);
        }

        public static void LogError(string message)
        {
            UnityEngine.Debug.LogError(message);
        }

        public static void LogError(string format, params object[] args)
        {
            UnityEngine.Debug.LogError(string.Format(format, args));
        }
    }

    /// <summary>
    /// Reads the scripts for DoFile and require; the game sets its own loader as the instance.
    /// </summary>
    public class LuaFileUtils
    {
        protected static LuaFileUtils instance;

        public static LuaFileUtils Instance
        {
            get
            {
                if (instance == null)
                    instance = new LuaFileUtils();
                return instance;
            }
        }

        public virtual byte[] ReadFile(string fileName)
        {
            return File.Exists(fileName) ? File.ReadAllBytes(fileName) : null;
        }
    }
}
