/*
 * Log calls go through one shared Logger.Instance, which hands each message to its replaceable
 * Implementer. The default TraceLog writes a timestamped line to System.Diagnostics.Trace. The
 * static Log class and SimpleLogger pick a LogContent level and call Logger.Instance.Log, so
 * setting Implementer once redirects all output. A null Implementer drops every message.
 */
using System;
using System.Diagnostics;

namespace VideoOS.Mobile.Portable.Log
{
    public enum LogContent
    {
        Error,
        ErrorClient,
        Warning,
        Info,
        Tracing,
        IL,
        Verbose
    }

    /// <summary>
    /// The sink a host plugs into Logger.Instance.Implementer.
    /// </summary>
    public interface ILog
    {
        void Log(LogContent content, string origin, string text, object dump = null);
    }

    /// <summary>
    /// Writes to System.Diagnostics.Trace until a host sets its own implementer.
    /// </summary>
    public class TraceLog : ILog
    {
        public void Log(LogContent content, string origin, string text, object dump = null)
        {
            // The line holds the UTC time in round-trip ("O") format, then level, origin and text,
            // so Info, "AuditLog", "x" ends "Info AuditLog: x". " dump : " and the dump's string
            // are appended only when dump is set.
            Trace.WriteLine($"{DateTime.UtcNow:O} {content} {origin}: {text}{(dump != null ? " dump : " + dump : string.Empty)}");
        }
    }

    public class Logger
    {
        public static Logger Instance { get; } = new Logger();

        public ILog Implementer { get; set; } = new TraceLog();

        public void Log(LogContent content, string origin, string text, object dump = null)
        {
            Implementer?.Log(content, origin, text, dump);
        }
    }

    /// <summary>
    /// Static shortcuts over Logger.Instance.
    /// </summary>
    public static class Log
    {
        public static void Error(string origin, string text, object dump = null, bool client = false)
        {
            Logger.Instance.Log(client ? LogContent.ErrorClient : LogContent.Error, origin, text, dump);
        }

        public static void Info(string origin, string text, object dump = null)
        {
            Logger.Instance.Log(LogContent.Info, origin, text, dump);
        }

        public static void Exception(Exception ex)
        {
            // The origin is the name of the method the exception came from, or "Exception" when
            // TargetSite is null; the exception goes as dump, so TraceLog appends its ToString
            // text.
            Logger.Instance.Log(LogContent.Error, ex.TargetSite?.Name ?? "Exception", ex.Message, ex);
        }

        public static void Close()
        {
            // Flushes Trace whatever Implementer is set.
            Trace.Flush();
        }
    }

    /// <summary>
    /// Logger instance handed to a plug-in's classes; writes through Logger.Instance.
    /// </summary>
    public class SimpleLogger
    {
        public void Debug(string origin, string text)
        {
            Logger.Instance.Log(LogContent.Verbose, origin, text);
        }

        public void Error(string origin, string text)
        {
            Logger.Instance.Log(LogContent.Error, origin, text);
        }

        public void Exception(Exception ex)
        {
            Log.Exception(ex);
        }
    }
}
