// Stand-in for UnityEngine.Debug: prints to the console.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Application.Write(LogType.Log, message);
        }

        /// <summary>
        /// The context argument is ignored here; Unity uses it to highlight that object in the
        /// Editor when the logged message is selected.
        /// </summary>
        public static void Log(object message, Object context)
        {
            Log(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Application.Write(LogType.Warning, message);
        }

        public static void LogWarning(object message, Object context)
        {
            LogWarning(message);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            LogWarning(string.Format(format, args));
        }

        public static void LogError(object message)
        {
            Application.Write(LogType.Error, message);
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            Application.Write(LogType.Exception, exception);
        }
    }
}
