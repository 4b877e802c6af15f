/*
 * Holds the state of one driver instance: log, driver definition, instance id, driver file name
 * and an IPC identifier built from that id. It also keeps a UTC last-used time, which callers
 * refresh through UpdateLastUsed and which DriverProcessService checks for idleness.
 */
using System;
using VideoOS.Diagnostics.Logging;
using VideoOS.Platform.DriverFramework;

namespace VideoOS.IO.Drivers.DriverFrameworkProcess
{
    public class DriverContext : IDriverContext
    {
        public ILog Log { get; }

        public DriverDefinition DriverDefinition { get; }

        public Guid Id { get; }
        
        public string DriverFileName { get; }

        /// <summary>
        /// This is set at construction, so a new context counts as just used and starts its idle
        /// period then.
        /// </summary>
        public DateTime LastUsed { get; private set; } = DateTime.UtcNow;

        public IpcIdentifier DriverInstanceIpcIdentifier { get; }

        public DriverContext(ILog log, DriverDefinition driverDefinition, Guid id, string fileName)
        {
            Log = log;
            DriverDefinition = driverDefinition;
            Id = id;
            DriverFileName = fileName;
            DriverInstanceIpcIdentifier = new IpcIdentifier(id, "DriverProcess");
        }

        public void UpdateLastUsed()
        {
            LastUsed = DateTime.UtcNow;
        }
    }
}
