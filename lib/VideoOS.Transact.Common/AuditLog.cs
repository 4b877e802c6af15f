// The transaction add-on's audit log (VideoOS.Transact.Common.AuditLog): one entry per change of a source or a
// definition, written to the given log with the server it was made on.
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Transact.Common.AuditLog
{
    public interface IAuditLogger
    {
        void TransactionSourceAdded(string name);
        void TransactionSourceRemoved(string name);
        void TransactionDefinitionSaved(string name);
        void TransactionDefinitionRemoved(string name);
    }

    public class AuditLogger : IAuditLogger
    {
        private readonly ILog _log;
        private readonly string _serverHostname;

        public AuditLogger(ILog log, string serverHostname)
        {
            _log = log;
            _serverHostname = serverHostname;
        }

        public void TransactionSourceAdded(string name) => Write("Transaction source " + name + " added");
        public void TransactionSourceRemoved(string name) => Write("Transaction source '" + name + "' removed");
        public void TransactionDefinitionSaved(string name) => Write("Transaction definition '" + name + "' saved");
        public void TransactionDefinitionRemoved(string name) => Write("Transaction definition '" + name + "' removed");

        private void Write(string text) => _log.LogInfo("Audit [" + _serverHostname + "]: " + text);
    }
}
