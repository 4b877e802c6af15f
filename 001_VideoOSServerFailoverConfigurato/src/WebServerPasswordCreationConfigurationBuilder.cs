/*
 * Yields only the steps that change the web console password: a SetLocation step to
 * ConfigurationScriptsPath, followed by ConfigureWebServer, which runs its script by relative
 * path. WebServerPassword is passed on as WebConsolePassword and is encoded by ProtectionProvider
 * when that step runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Management.Automation.Runspaces;
using VideoOS.Common.Integration;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    /// <summary>
    /// Provides a collection of configuration steps (<see cref="IConfigurationStep"/>) for the Failover Server
    /// web server password creation process.
    /// </summary>
    internal class WebServerPasswordCreationConfigurationBuilder : IConfigurationBuilder
    {
        public string ConfigurationScriptsPath { get; set; }
        public string ServerConfigPath { get; set; }
        public string SafekitPath { get; set; }
        public string WebServerPassword { get; set; }
        public IProtectionProvider ProtectionProvider { get; set; }

        private Runspace Runspace { get; }
        private ILog Log { get; }

        public WebServerPasswordCreationConfigurationBuilder(Runspace runspace, ILog log)
        {
            Runspace = runspace;
            Log = log;
        }

        public IEnumerable<IConfigurationStep> Build()
        {
            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };
            // Example: SafekitPath C:\Kit gives C:\Kit\private\bin as the binary folder, the same
            // folder the node configuration builders use.
            yield return new ConfigureWebServer(Runspace, Log)
            {
                PrivateSafekitBinaryFolderPath = Path.Combine(SafekitPath, "private\\bin"),
                WebConsolePassword = WebServerPassword,
                ProtectionProvider = ProtectionProvider,
                ServerConfigPath = ServerConfigPath
            };
        }
    }
}
