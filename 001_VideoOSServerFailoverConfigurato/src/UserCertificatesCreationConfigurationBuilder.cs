/*
 * Yields three certificate steps that share one random password. They start the certificate server
 * with it, download the CA certificate into SaveToFolder using it as credentials, and then stop
 * the server.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation.Runspaces;
using System.Security.Cryptography;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class UserCertificatesCreationConfigurationBuilder : IConfigurationBuilder
    {
        public string ConfigurationScriptsPath { get; set; }
        public string SafekitPath { get; set; }
        public string SaveToFolder { get; set; }
        public string LocalMachineFqdn { get; set; }

        private Runspace Runspace { get; }
        private ILog Log { get; }

        public UserCertificatesCreationConfigurationBuilder(Runspace runspace, ILog log)
        {
            Runspace = runspace;
            Log = log;
        }

        public IEnumerable<IConfigurationStep> Build()
        {
            //Generating random password
            var randomBytes = new byte[4];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(randomBytes);
            }
            // Four random bytes become an unsigned integer that is mapped into the range 100000 to
            // 999999, so the password always has six digits. For example, 1234567 % 900000 =
            // 334567, and adding 100000 gives 434567.
            var randomPassword = (100000 + BitConverter.ToUInt32(randomBytes, 0) % 900000).ToString();

            //get CA cert from certserv

            yield return new SetLocation(Runspace,Log)
            {
                Path = ConfigurationScriptsPath
            };
            // The password is created when enumeration begins, so each enumeration gets a new one.
            // That same password goes to this step and to the download step.
            yield return new StartCertificateServer(Log)
            {
                SafekitPath = SafekitPath,
                UserPassword = randomPassword,
                LocalMachineFqdn = LocalMachineFqdn
            };

            yield return new GenerateCertificates(Log)
            {
                CaPassword = randomPassword,
                SaveToFolder = SaveToFolder,
            };

            yield return new StopCertificateServer()
            {
                SafekitPath = SafekitPath
            };
        }
    }
}
