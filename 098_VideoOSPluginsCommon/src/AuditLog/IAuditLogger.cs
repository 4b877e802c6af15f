/*
 * Contract for writing one audit entry, identified by message id, with named parameters.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VideoOS.Plugins.Common.AuditLog
{
    public interface IAuditLogger
    {
        Task WriteAuditLogEntryAsync(Guid messageId, IDictionary<string, string> parameters);
    }
}
