// The program's own log front: levelled, formatted messages handed to the engine's log handler, so that switching the
// engine's own logger off (AssetBundleConfig.Init does) does not silence the program's log.
using System;
using UnityEngine;

public static class QLog
{
    /// <summary>
    /// Levels are ordered: a message is written when the current level is at least its own, so
    /// LEVEL_NONE (0) silences every method and LEVEL_PERFORMANCE (5) lets them all through.
    /// </summary>
    public const int LEVEL_NONE = 0;
    public const int LEVEL_ERROR = 1;
    public const int LEVEL_WARNING = 2;
    public const int LEVEL_LOG = 3;
    public const int LEVEL_DEBUG = 4;
    public const int LEVEL_PERFORMANCE = 5;

    /// <summary>
    /// Starts at LEVEL_LOG, so LogDebug and PerformanceLog stay silent until OpenLog raises the
    /// level.
    /// </summary>
    private static int s_level = LEVEL_LOG;

    public static void OpenLog(int level)
    {
        s_level = level;
    }

    // The game quits: from now on only errors are logged.
    public static void QuitGame()
    {
        // The notice goes out before the level drops, and only if the level still allows ordinary
        // messages; the level then becomes LEVEL_ERROR even if OpenLog had chosen LEVEL_NONE, so
        // errors are written again.
        Log("QLog: quit game, only errors are logged from now on");
        s_level = LEVEL_ERROR;
    }

    internal static string Format(string fmt, object[] args)
    {
        if (fmt == null)
        {
            return "null";
        }
        // With no arguments fmt is returned untouched, so braces in a plain message are never
        // parsed as placeholders.
        if (args == null || args.Length == 0)
        {
            return fmt;
        }
        try
        {
            return string.Format(fmt, args);
        }
        catch (FormatException)
        {
            // A malformed format, such as "{2}" with one argument, does not throw: the result is
            // fmt followed by each argument separated by spaces, with null arguments shown as
            // "null".
            return fmt + " " + string.Join(" ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString()));
        }
    }

    private static void Write(LogType type, string text)
    {
        // The text goes in as the argument to "{0}", so braces left in already formatted text are
        // not read a second time as placeholders.
        Debug.unityLogger.logHandler.LogFormat(type, null, "{0}", text);
    }

    private static bool Enabled(int level)
    {
        return s_level >= level;
    }

    public static void Log(string fmt, params object[] args)
    {
        if (Enabled(LEVEL_LOG))
        {
            Write(LogType.Log, Format(fmt, args));
        }
    }

    public static void LogDebug(string fmt, params object[] args)
    {
        if (Enabled(LEVEL_DEBUG))
        {
            Write(LogType.Log, Format(fmt, args));
        }
    }

    public static void PerformanceLog(string fmt, params object[] args)
    {
        if (Enabled(LEVEL_PERFORMANCE))
        {
            Write(LogType.Log, Format(fmt, args));
        }
    }

    public static void LogWarning(string fmt, params object[] args)
    {
        if (Enabled(LEVEL_WARNING))
        {
            Write(LogType.Warning, Format(fmt, args));
        }
    }

    public static void LogError(string fmt, params object[] args)
    {
        if (Enabled(LEVEL_ERROR))
        {
            Write(LogType.Error, Format(fmt, args));
        }
    }

    public static void LogException(Exception e)
    {
        if (Enabled(LEVEL_ERROR))
        {
            Debug.unityLogger.logHandler.LogException(e, null);
        }
    }

    // level: 1 error, 2 warning, else log
    public static void LuaLog(int level, string message)
    {
        string text = "[lua] " + message;
        // Lua levels map as follows: 0 and below become errors, 2 becomes a warning, and 3 and
        // above become ordinary logs; each call then still passes the current level check.
        if (level <= LEVEL_ERROR)
        {
            LogError(text);
        }
        else if (level == LEVEL_WARNING)
        {
            LogWarning(text);
        }
        else
        {
            Log(text);
        }
    }
}

// A log handle for a worker thread: formats with its own buffer and hands the line to QLog.
public class QLogThread
{
    private readonly System.Text.StringBuilder m_buffer = new System.Text.StringBuilder();
    private readonly string m_name;

    public QLogThread(string name = null)
    {
        m_name = name;
    }

    public void Log(string fmt, params object[] args)
    {
        string line;
        // The lock keeps two threads that share one handle from writing into the buffer at the
        // same time; the QLog call is made after the lock is released.
        lock (m_buffer)
        {
            m_buffer.Length = 0;
            if (!string.IsNullOrEmpty(m_name))
            {
                m_buffer.Append('[').Append(m_name).Append("] ");
            }
            m_buffer.Append(QLog.Format(fmt, args));
            line = m_buffer.ToString();
        }
        QLog.Log(line);
    }
}
