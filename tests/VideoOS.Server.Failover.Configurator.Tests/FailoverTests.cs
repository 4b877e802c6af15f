/*
 * Tests the failover configurator against a CountingServerAccess that counts connections and
 * throws on any database access. They check that a silent run with no parameters never connects.
 * They check that licensing depends on the static ManagementServer.LicensedFeatures set. They
 * check how the IDP address is moved to a cluster address, and how log file names are placed under
 * the server's data folder.
 */
using System;
using System.IO;
using VideoOS.Common.Integration;
using VideoOS.Diagnostics.Logging;
using VideoOS.Management.VmoClient;
using VideoOS.Server.Failover.Configurator;
using VideoOS.Vms.BackupRestore;
using Xunit;

namespace VideoOS.Server.Failover.Configurator.Tests
{
    public class FailoverTests
    {
        /// <summary>
        /// CreateCorporateSqlAccessor throws, so any database use inside the code under test fails
        /// the test.
        /// </summary>
        private class CountingServerAccess : IServerAccess
        {
            public int Connections;
            public ServerConnection CreateConnection() { Connections++; return new ServerConnection("localhost"); }
            public VmoClient CreateVmoClient(ServerConnection connection) => new VmoClient(connection);
            public CorporateSqlData CreateCorporateSqlAccessor() => throw new InvalidOperationException("no database here");
        }

        [Fact]
        public void SilentRunWithoutParametersStopsBeforeTheServer()
        {
            var access = new CountingServerAccess();
            // With null parameters, RunCommand must return before CreateConnection is ever called.
            new FailoverConfiguratorSilent(null, access).RunCommand();
            Assert.Equal(0, access.Connections);
        }

        [Fact]
        public void FailoverFeatureIsLicensedOnlyWhenTheServerSaysSo()
        {
            var access = new CountingServerAccess();
            Assert.False(FailoverConfigurationHelper.CheckIfFeatureIsLicensed(access));
            // LicensedFeatures is shared static state, so the feature is removed in finally to
            // keep other tests unaffected.
            ManagementServer.LicensedFeatures.Add("ManagementServerFailover");
            try
            {
                Assert.True(FailoverConfigurationHelper.CheckIfFeatureIsLicensed(access));
            }
            finally
            {
                ManagementServer.LicensedFeatures.Remove("ManagementServerFailover");
            }
        }

        [Fact]
        public void IdpAddressMovesToTheClusterAddressKeepingSchemeAndPort()
        {
            Assert.Equal("https://10.0.0.5:8443/", FailoverConfigurationHelper.ConstructIdpAddress(new Uri("https://node1:8443/IDP"), "10.0.0.5"));
        }

        [Fact]
        public void LogFilesAreMovedUnderTheServersDataFolder()
        {
            var file = new LogManager.LogInitializeParameterEventArgs("ManagementServerFailover", "File", "Filename", "Logs/failover.log");
            FailoverConfigurationHelper.LogManagerOnModifyLogParameter(null, file);
            // The relative name Logs/failover.log is rooted at CommonApplicationDataFolder, with a
            // backslash as separator.
            Assert.Equal(Path.Combine(OemResources.Instance.Server.CommonApplicationDataFolder, @"Logs\failover.log"), file.Value);

            var level = new LogManager.LogInitializeParameterEventArgs("ManagementServerFailover", "Log", "Level", "Info");
            FailoverConfigurationHelper.LogManagerOnModifyLogParameter(null, level);
            // A parameter other than a file name keeps its value unchanged.
            Assert.Equal("Info", level.Value);
        }
    }
}
