/*
 * Backs up the event server configuration using a stub loader that returns one registered event
 * server whose customdata holds a version document. Validation and backup must both succeed,
 * progress must reach 100, and ConfigData must return the customdata string unchanged.
 */
using System;
using VideoOS.Common.Integration.Configuration;
using VideoOS.Server.BackupRestoreComponent.EventServer.Backup;
using VideoOS.Vms.BackupRestore;
using Xunit;

namespace VideoOS.Server.BackupRestoreComponent.Tests
{
    public class EventServerBackupRestoreTests
    {
        private const string Version123 = "<EventServer><Version>12.3a</Version></EventServer>";

        /// <summary>
        /// Builds a new data set on each Load, with a single RegisteredServer row of the event
        /// server service type.
        /// </summary>
        private sealed class Loader : IConfigurationDataSetLoader
        {
            public ConfigurationDataSet Load()
            {
                var data = new ConfigurationDataSet();
                var row = data.RegisteredServer.NewTypedRow();
                row["pkid"] = Guid.NewGuid();
                row["type"] = ServiceTypes.ServiceType_EventServerService;
                row["name"] = "Event Server";
                row["uri"] = "http://127.0.0.1:22331/";
                row["customdata"] = Version123;
                data.RegisteredServer.AddRow(row);
                return data;
            }
        }

        [Fact]
        public void Backup_ExportsTheRegisteredEventServersVersion()
        {
            var backup = new BackupConfigEventServerComponent(new Loader());
            int progress = 0;
            // The cancel callback always returns false, so the run is never cancelled; the
            // progress callback keeps the last percentage it was given.
            Assert.True(backup.ValidateForBackup((n, p) => progress = p, () => false).Success);
            // Nothing under the given folder is checked; only the success result, the final
            // progress value and ConfigData are asserted.
            Assert.True(backup.Backup("/tmp", (n, p) => progress = p, () => false).Success);
            Assert.Equal(100, progress);
            Assert.Equal(Version123, backup.ConfigData());
        }
    }
}
