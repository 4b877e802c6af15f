using System;
using VideoOS.Platform;

namespace SELRANO.ExportManager.Shared
{
    /// <summary>
    /// One export processing server (an export manager service) as it is registered in the
    /// management server's configuration and in the local server-id file.
    /// </summary>
    public class ExportServerService
    {
        public ExportServerService(string name, string url, Guid serverId, string exportPath, int maxRetainDays, int maxRetainSize)
        {
            Name = name;
            URL = url;
            ServerId = serverId;
            ExportPath = exportPath;
            MaxRetainDays = maxRetainDays;
            MaxRetainSize = maxRetainSize;
        }

        public string Name { get; set; }
        public string URL { get; set; }
        public Guid ServerId { get; set; }
        public string ExportPath { get; set; }
        /// <summary>Days an unlocked export is kept.</summary>
        public int MaxRetainDays { get; set; }
        /// <summary>Storage for all exports, in GB.</summary>
        public int MaxRetainSize { get; set; }
        /// <summary>Trigger events raised when the service connects or disconnects.</summary>
        public Item TriggerConnected { get; set; }
        public Item TriggerDisconnected { get; set; }
        public int CurrentExportJobsPending { get; set; }
        public int CurrentExportJobsExecuting { get; set; }
    }
}
