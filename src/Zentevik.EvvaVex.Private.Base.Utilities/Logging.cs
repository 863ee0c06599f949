/*
 * Writes log lines through System.Diagnostics.Trace. Each public method passes a level name to
 * Write, which joins the level, the text and any exception and uses the event name as the trace
 * category.
 */
using System;
using System.Diagnostics;

namespace Zentevik.EvvaVex.Private.Base.Utilities.Logging
{
    public enum LogEvent
    {
        Com
    }

    /// <summary>
    /// Writes the framework's log lines through System.Diagnostics.Trace, with the event as category.
    /// </summary>
    public static class Log
    {
        public static void LogInfo(LogEvent logEvent, string text, Exception exception)
        {
            Write(logEvent, "Info", text, exception);
        }

        public static void LogWarning(LogEvent logEvent, string text)
        {
            Write(logEvent, "Warning", text, null);
        }

        public static void LogWarning(LogEvent logEvent, string text, Exception exception)
        {
            Write(logEvent, "Warning", text, exception);
        }

        private static void Write(LogEvent logEvent, string level, string text, Exception exception)
        {
            // For example, LogWarning(LogEvent.Com, "x") writes "Warning: x" under category "Com",
            // which a listener shows as "Com: Warning: x". Trace calls are dropped unless TRACE is
            // defined at compile time.
            Trace.WriteLine(level + ": " + text + (exception == null ? "" : " - " + exception), logEvent.ToString());
        }
    }
}
