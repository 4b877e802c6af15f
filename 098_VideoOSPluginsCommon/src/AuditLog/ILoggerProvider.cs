/*
 * Exposes the Log Server writer and the diagnostic log that audit logging uses, plus whether setup
 * has happened.
 */
using VideoOS.Diagnostics.Logging;
using VideoOS.LogServer.Communication.Writers;

// ReSharper disable once CheckNamespace
namespace VideoOS.Plugins.Common.AuditLog
{
    public interface ILoggerProvider
    {
        bool IsInitialized { get; }
        ILogWriter LogWritter { get; }
        ILog Logger { get; }
    }
}
