// Stand-in for IIS's managed administration API (Microsoft.Web.Administration, shipped with IIS, not served on NuGet):
// the server's worker processes. They are the running w3wp processes; each one's application pool is the "-ap" argument
// IIS starts it with (read from /proc/<id>/cmdline on this machine). Only the members the parts call.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Microsoft.Web.Administration
{
    public class ServerManager
    {
        public IEnumerable<WorkerProcess> WorkerProcesses => Process.GetProcessesByName("w3wp").Select(p => new WorkerProcess(p.Id)).ToList();
    }

    public class WorkerProcess
    {
        internal WorkerProcess(int processId)
        {
            ProcessId = processId;
            var cmdline = "/proc/" + processId + "/cmdline";
            var args = File.Exists(cmdline) ? File.ReadAllText(cmdline).Split('\0') : new string[0];
            var i = Array.IndexOf(args, "-ap");
            AppPoolName = i >= 0 && i + 1 < args.Length ? args[i + 1].Trim('"') : null;
        }

        public int ProcessId { get; }
        public string AppPoolName { get; }
    }
}
