// Stand-in for the Unity engine: StackTraceUtility (the managed stack of the caller, as text).
using System.Diagnostics;

namespace UnityEngine
{
    public static partial class StackTraceUtility
    {
        public static string ExtractStackTrace()
        {
            // This gives .NET's stack trace text, not Unity's own per-frame layout.
            return new StackTrace(1, true).ToString();
        }

        public static string ExtractStringFromException(object exception)
        {
            System.Exception e = exception as System.Exception;
            return e == null ? string.Empty : e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
        }
    }
}
