/*
 * Writes one audit entry through the singleton logger provider and checks what reaches the
 * in-process log store kept for the target URI: message id, user, resolved message text and
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using VideoOS.IM.Server.Logger;
using VideoOS.IM.Server.Logger.AuditLog;
using VideoOS.LogServer.Communication.Writers;
using Xunit;

public class AuditLoggerTests
{
    [Fact]
    public async Task AuditEntry_IsRegisteredAndWrittenToTheLogServer()
    {
        LoggerProvider.Instance.InitLogger(Path.Combine(Path.GetTempPath(), "im-logger-test"));
        // A fresh GUID path gives each run its own store, so Single() sees only this entry.
        var uri = new Uri("http://127.0.0.1:22339/LogServer/" + Guid.NewGuid());
        LoggerProvider.Instance.AuditLogger.Initialize(uri);

        await LoggerProvider.Instance.AuditLogger.WriteAuditLogEntryAsync(AuditLogMessageIds.IncidentCreated, new Dictionary<string, string> { { "id", "42" } }, "HOST", "OPERATOR", "127.0.0.1");

        var entry = LogServerStore.For(uri).Entries.Single();
        Assert.Equal(AuditLogMessageIds.IncidentCreated, entry.MessageId);
        Assert.Equal("OPERATOR", entry.User);
        Assert.Equal("created", entry.Text);
        Assert.Equal("42", entry.Parameters["id"]);
    }
}
