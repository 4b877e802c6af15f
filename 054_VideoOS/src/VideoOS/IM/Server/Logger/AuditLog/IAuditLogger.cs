using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using VideoOS.LogServer.Communication.Writers;

namespace VideoOS.IM.Server.Logger.AuditLog
{
    /// <summary>
    /// Used to log audit log messages.
    /// </summary>
    public interface IAuditLogger
    {
        /// <summary>
        /// Initializes the specified log server URI.
        /// </summary>
        /// <param name="logServerUri">The log server URI.</param>
        void Initialize([NotNull] Uri logServerUri);

        /// <summary>
        /// Initializes the specified log writer.
        /// </summary>
        /// <param name="logWriter">The log writer.</param>
        void Initialize([NotNull] ILogWriter logWriter);

        /// <summary>
        /// Writes the audit log entry.
        /// </summary>
        /// <param name="messageId">The message identifier.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="source">The source.</param>
        /// <param name="user">The user.</param>
        /// <param name="userLocation">The user location.</param>
        Task WriteAuditLogEntryAsync(Guid messageId, IDictionary<string, string> parameters, string source, string user, string userLocation);
    }
}
