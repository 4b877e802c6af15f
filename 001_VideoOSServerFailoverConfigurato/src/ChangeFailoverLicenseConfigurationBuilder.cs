using System.Collections.Generic;
using System.Management.Automation.Runspaces;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    /// <summary>
    /// Provides a collection of configuration steps (<see cref="IConfigurationStep"/>) for the Failover Server
    /// configuration process when updating the failover license.
    /// </summary>
    internal class ChangeFailoverLicenseConfigurationBuilder : IConfigurationBuilder
    {
        private readonly string _safekitInstallFolder;
        private readonly string _licenseFilePath;
        private readonly ILog _log;

        public ChangeFailoverLicenseConfigurationBuilder(string safekitInstallFolder,
            string licenseFilePath, ILog log)
        {
            _safekitInstallFolder = safekitInstallFolder;
            _licenseFilePath = licenseFilePath;
            _log = log;
        }

        /// <summary>
        /// This is an iterator, so the step is only created when the caller enumerates the result.
        /// </summary>
        public IEnumerable<IConfigurationStep> Build()
        {
            // The step is yielded even without a license path. It then logs and skips the copy.
            yield return new ChangeFailoverLicense(_log, _licenseFilePath, _safekitInstallFolder);
        }
    }
}
