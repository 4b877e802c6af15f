/*
 * Yields the first steps for the secondary node. They start services, set up the firewall and the
 * web server password, start a certificate server when HTTPS is enabled, and configure services.
 * No cluster or module steps are included; the finalize builder yields the membership,
 * registration, license and shortcut steps. Properties are read during enumeration, so they must
 * be set before it.
 */
using System.Collections.Generic;
using System.IO;
using System.Management.Automation.Runspaces;
using VideoOS.Common.Integration;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class SecondaryNodePrepareConfigurationBuilder : IConfigurationBuilder
    {
        public bool EnableHttps { get; set; }
        public string ConfigurationScriptsPath { get; set; }
        public string SafekitPath { get; set; }
        public string UserPassword { get; set; }
        public string SecondaryNodeFqdn { get; set; }
        public string WebConsolePassword { get; set; }
        public IProtectionProvider ProtectionProvider { get; set; }

        private Runspace Runspace { get; }
        private ILog Log { get; }
        public string ServerConfigPath { get; set; }

        public SecondaryNodePrepareConfigurationBuilder(Runspace runspace, ILog log)
        {
            Runspace = runspace;
            Log = log;
        }

        public IEnumerable<IConfigurationStep> Build()
        {
            //Secondary Safekit start
            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };
            yield return new StartSafekitServices(Runspace, Log);

            //Secondary firewall config
            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };
            yield return new ConfigureFirewall(Runspace, Log)
            {
                PrivateSafekitBinaryFolderPath = Path.Combine(SafekitPath, "private\\bin")
            };

            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };

            // Takes the same arguments as on the primary node, so both nodes store the password
            // encoded by the given ProtectionProvider.
            yield return new ConfigureWebServer(Runspace, Log)
            {
                PrivateSafekitBinaryFolderPath = Path.Combine(SafekitPath, "private\\bin"),
                WebConsolePassword = WebConsolePassword,
                ProtectionProvider = ProtectionProvider,
                ServerConfigPath = ServerConfigPath
            };
            // With HTTPS, the certificate server is started with UserPassword and this node's
            // FQDN. It is not preceded by SetLocation and is not stopped within this sequence.
            if (EnableHttps)
            {
                yield return new StartCertificateServer(Log)
                {
                    SafekitPath = SafekitPath,
                    UserPassword = UserPassword,
                    LocalMachineFqdn = SecondaryNodeFqdn
                };
            }

            yield return new SetLocation(Runspace, Log)
            {
                Path = ConfigurationScriptsPath
            };
            // ConfigureServices runs last, after a fresh SetLocation step.
            yield return new ConfigureServices(Runspace, Log);
        }
    }
}
