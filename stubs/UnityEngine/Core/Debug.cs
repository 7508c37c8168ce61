// Stand-in for the Unity engine: Debug (prints to the console with its type, raises Application.logMessageReceived) and Logger.
using System;
using System.Collections.Generic;
using System.Diagnostics;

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

    public enum LogOption
    {
        None = 0,
        NoStacktrace = 1
    }

    public interface ILogHandler
    {
        void LogFormat(LogType logType, Object context, string format, params object[] args);
        void LogException(Exception exception, Object context);
    }

    public interface ILogger : ILogHandler
    {
        ILogHandler logHandler { get; set; }
        bool logEnabled { get; set; }
        LogType filterLogType { get; set; }
        bool IsLogTypeAllowed(LogType logType);
        void Log(LogType logType, object message);
        void Log(LogType logType, object message, Object context);
        void Log(LogType logType, string tag, object message);
        void Log(object message);
        void Log(string tag, object message);
        void LogWarning(string tag, object message);
        void LogError(string tag, object message);
        void LogFormat(LogType logType, string format, params object[] args);
        void LogException(Exception exception);
    }

    // Writes to the console and raises the Application log events.
    internal sealed class DebugLogHandler : ILogHandler
    {
        public void LogFormat(LogType logType, Object context, string format, params object[] args)
        {
            // With no arguments the format string is printed unchanged, so stray braces or a null
            // args array do not throw, unlike Unity, whose handler always runs the text through
            // string.Format.
            string message = args == null || args.Length == 0 ? format : string.Format(format, args);
            // Here and in LogException the context object is dropped, unlike Unity, where it lets
            // the Console select that object when the message is clicked.
            Debug.Write(logType, message, null, 3);
        }

        public void LogException(Exception exception, Object context)
        {
            if (exception == null)
                exception = new NullReferenceException();
            Debug.Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception, 0);
        }
    }

    public class Logger : ILogger
    {
        public Logger(ILogHandler logHandler)
        {
            this.logHandler = logHandler;
            logEnabled = true;
            filterLogType = LogType.Log;
        }

        public ILogHandler logHandler { get; set; }
        public bool logEnabled { get; set; }
        public LogType filterLogType { get; set; }

        public bool IsLogTypeAllowed(LogType logType)
        {
            if (!logEnabled)
                return false;
            if (logType == LogType.Exception)
                return true;
            if (filterLogType != LogType.Exception)
                return logType <= filterLogType;
            return false;
        }

        static string Str(object message)
        {
            // The message is formatted with its plain ToString, so the current culture applies,
            // unlike Unity, which formats IFormattable messages with the invariant culture.
            return message == null ? "Null" : message.ToString();
        }

        public void Log(LogType logType, object message)
        {
            if (IsLogTypeAllowed(logType))
                logHandler.LogFormat(logType, null, "{0}", Str(message));
        }

        public void Log(LogType logType, object message, Object context)
        {
            if (IsLogTypeAllowed(logType))
                logHandler.LogFormat(logType, context, "{0}", Str(message));
        }

        public void Log(LogType logType, string tag, object message)
        {
            if (IsLogTypeAllowed(logType))
                logHandler.LogFormat(logType, null, "{0}: {1}", tag, Str(message));
        }

        public void Log(LogType logType, string tag, object message, Object context)
        {
            if (IsLogTypeAllowed(logType))
                logHandler.LogFormat(logType, context, "{0}: {1}", tag, Str(message));
        }

        public void Log(object message)
        {
            Log(LogType.Log, message);
        }

        public void Log(string tag, object message)
        {
            Log(LogType.Log, tag, message);
        }

        public void LogWarning(string tag, object message)
        {
            Log(LogType.Warning, tag, message);
        }

        public void LogError(string tag, object message)
        {
            Log(LogType.Error, tag, message);
        }

        public void LogFormat(LogType logType, string format, params object[] args)
        {
            if (IsLogTypeAllowed(logType))
                logHandler.LogFormat(logType, null, format, args);
        }

        public void LogFormat(LogType logType, Object context, string format, params object[] args)
        {
            if (IsLogTypeAllowed(logType))
                logHandler.LogFormat(logType, context, format, args);
        }

        public void LogException(Exception exception)
        {
            if (logEnabled)
                logHandler.LogException(exception, null);
        }

        public void LogException(Exception exception, Object context)
        {
            if (logEnabled)
                logHandler.LogException(exception, context);
        }
    }

    public static class Debug
    {
        static readonly Logger s_Logger = new Logger(new DebugLogHandler());
        static readonly object s_Lock = new object();
        static readonly List<object[]> s_Queued = new List<object[]>();

        public static ILogger unityLogger { get { return s_Logger; } }
        public static ILogger logger { get { return s_Logger; } }
        /// <summary>
        /// Fixed to true in this stub, unlike Unity, where it is false in a non-development player
        /// build.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        /// <summary>
        /// A plain stored flag here that shows or hides nothing, unlike Unity, where setting it
        /// toggles the development console of the player.
        /// </summary>
        public static bool developerConsoleVisible { get; set; }

        internal static void Write(LogType type, string message, Exception exception, int skipFrames)
        {
            string label = type == LogType.Log ? "Log" : type.ToString();
            string stack = string.Empty;
            if (exception != null)
                stack = Trim(exception.StackTrace);
            else if (Application.HasLogHandlers)
                stack = new StackTrace(skipFrames, type == LogType.Error || type == LogType.Assert).ToString();
            lock (s_Lock)
            {
                if (type == LogType.Log || type == LogType.Warning)
                    Console.Out.WriteLine("[" + label + "] " + message);
                else
                    Console.Error.WriteLine("[" + label + "] " + (exception != null ? Trim(exception.ToString()) : message));
            }
            Application.RaiseLog(message, stack, type, false);
            if (PlayerLoop.IsMainThread)
            {
                Application.RaiseLog(message, stack, type, true);
            }
            else
            {
                lock (s_Queued)
                    s_Queued.Add(new object[] { message, stack, type });
            }
        }

        // Drops the reflection frames through which the player loop called the message.
        static string Trim(string trace)
        {
            if (string.IsNullOrEmpty(trace))
                return string.Empty;
            List<string> kept = new List<string>();
            foreach (string line in trace.Split('\n'))
            {
                if (line.Contains("System.Reflection.RuntimeMethodInfo.") || line.Contains("System.Reflection.MonoMethod.") || line.Contains("System.RuntimeMethodHandle.InvokeMethod"))
                    continue;
                kept.Add(line.TrimEnd('\r'));
            }
            return string.Join(Environment.NewLine, kept.ToArray());
        }

        // Raises on the main thread the log events of logs written on other threads.
        internal static void FlushQueued()
        {
            object[][] items;
            lock (s_Queued)
            {
                if (s_Queued.Count == 0)
                    return;
                items = s_Queued.ToArray();
                s_Queued.Clear();
            }
            foreach (object[] i in items)
                Application.RaiseLog((string)i[0], (string)i[1], (LogType)i[2], true);
        }

        public static void Log(object message) { s_Logger.Log(LogType.Log, message); }
        public static void Log(object message, Object context) { s_Logger.Log(LogType.Log, message, context); }
        public static void LogFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Log, format, args); }
        public static void LogFormat(Object context, string format, params object[] args) { s_Logger.LogFormat(LogType.Log, context, format, args); }
        public static void LogWarning(object message) { s_Logger.Log(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { s_Logger.Log(LogType.Warning, message, context); }
        public static void LogWarningFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Warning, format, args); }
        public static void LogWarningFormat(Object context, string format, params object[] args) { s_Logger.LogFormat(LogType.Warning, context, format, args); }
        public static void LogError(object message) { s_Logger.Log(LogType.Error, message); }
        public static void LogError(object message, Object context) { s_Logger.Log(LogType.Error, message, context); }
        public static void LogErrorFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Error, format, args); }
        public static void LogErrorFormat(Object context, string format, params object[] args) { s_Logger.LogFormat(LogType.Error, context, format, args); }
        public static void LogException(Exception exception) { s_Logger.LogException(exception, null); }
        public static void LogException(Exception exception, Object context) { s_Logger.LogException(exception, context); }
        public static void LogAssertion(object message) { s_Logger.Log(LogType.Assert, message); }
        public static void LogAssertion(object message, Object context) { s_Logger.Log(LogType.Assert, message, context); }
        public static void LogAssertionFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Assert, format, args); }

        [Conditional("UNITY_ASSERTIONS")]
        public static void Assert(bool condition)
        {
            if (!condition)
                s_Logger.Log(LogType.Assert, "Assertion failed");
        }

        [Conditional("UNITY_ASSERTIONS")]
        public static void Assert(bool condition, object message)
        {
            if (!condition)
                s_Logger.Log(LogType.Assert, message);
        }

        [Conditional("UNITY_ASSERTIONS")]
        public static void Assert(bool condition, object message, Object context)
        {
            if (!condition)
                s_Logger.Log(LogType.Assert, message, context);
        }

        [Conditional("UNITY_ASSERTIONS")]
        public static void AssertFormat(bool condition, string format, params object[] args)
        {
            if (!condition)
                s_Logger.LogFormat(LogType.Assert, format, args);
        }

        /// <summary>
        /// Every DrawLine and DrawRay overload has an empty body here, so nothing is drawn, unlike
        /// Unity, which draws the line in the Scene view (and in the Game view with gizmos enabled)
        /// for the given duration.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
        /// <summary>
        /// Both are empty in this stub, unlike Unity, where Break pauses the Editor and
        /// ClearDeveloperConsole clears the development console.
        /// </summary>
        public static void Break() { }
        public static void ClearDeveloperConsole() { }
    }
}
