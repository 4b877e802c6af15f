/*
 * Describes a server: its id, name, type and host, the data collector id, and the counter instance
 * ids for CPU and memory.
 */
using System;

namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    public class ServerOverview
    {
        // public
        public Guid ServerId { get; set; }
        public string ServerName { get; set; }

        // internal
        public int DataCollectorId { get; set; }
        public string ServerType { get; set; }
        public string HostName { get; set; }

        public int CpuInstanceId { get; set; }
        public int MemoryInstanceId { get; set; }
    }
}
