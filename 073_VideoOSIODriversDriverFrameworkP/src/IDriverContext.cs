/*
 * Declares what a running driver instance exposes: its definition, file name, IPC identifier, id,
 * log, and a last-used time that UpdateLastUsed refreshes.
 */
namespace VideoOS.IO.Drivers.DriverFrameworkProcess
{
    using System;
    using VideoOS.Diagnostics.Logging;
    using VideoOS.Platform.DriverFramework;

    public interface IDriverContext
    {
        DriverDefinition DriverDefinition { get; }

        string DriverFileName { get; }

        IpcIdentifier DriverInstanceIpcIdentifier { get; }

        Guid Id { get; }

        ILog Log { get; }

        DateTime LastUsed { get; }

        void UpdateLastUsed();
    }
}
