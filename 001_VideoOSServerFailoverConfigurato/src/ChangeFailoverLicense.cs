/*
 * Copies an optional license file into the conf folder under the given install folder as one
 * configuration step, replacing any file of the same name there. ExecuteAsync runs the synchronous
 * copy on a thread-pool task and awaits it, so exceptions thrown by the copy surface from the
 * await.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    class ChangeFailoverLicense : IConfigurationStep
    {
        private const string SafekitLicenseFolder = "conf";
        private readonly ILog _log;
        private readonly string _licenseFilePath;
        private readonly string _safekitInstallFolder;

        public ChangeFailoverLicense(ILog log, string licenseFilePath, string safekitInstallFolder)
        {
            _log = log;
            _licenseFilePath = licenseFilePath;
            _safekitInstallFolder = safekitInstallFolder;
        }

        public async Task ExecuteAsync()
        {
            await Task.Factory.StartNew(CopyLicenseFile);
        }

        private void CopyLicenseFile()
        {
            //Exit if license file not set
            if (string.IsNullOrEmpty(_licenseFilePath))
            {
                _log.LogInfo("[ChangeFailoverLicense] No license file specified");
                return;
            }

            // Example: with install folder C:\Kit the target is C:\Kit\conf. A missing folder is
            // treated as an error and is not created.
            string licenseDirectory = Path.Combine(_safekitInstallFolder, SafekitLicenseFolder);

            if (!Directory.Exists(licenseDirectory))
            {
                throw new DirectoryNotFoundException("License directory not found");
            }

            // Only the file name is kept, so the copy lands directly in the conf folder under its
            // own name, whatever folder it came from.
            string filename = Path.GetFileName(_licenseFilePath);
            try
            {
                File.Copy(
                    _licenseFilePath,
                    Path.Combine(licenseDirectory, filename),
                    true
                );
                _log.LogInfo("[ChangeFailoverLicense] License file '" + filename + "' copied to '" + licenseDirectory + "'");
            }
            catch (UnauthorizedAccessException e)
            {
                // Each handler logs the message and rethrows with throw;, so the caller gets the
                // original exception and stack trace. Exceptions of other types pass through
                // unlogged.
                _log.LogError("[ChangeFailoverLicense] " + e.Message);
                throw;
            }
            catch (FileNotFoundException e)
            {
                // FileNotFoundException derives from IOException, so it must be caught before the
                // IOException handler below.
                _log.LogError("[ChangeFailoverLicense] " + e.Message);
                throw;
            }
            catch (IOException e)
            {
                _log.LogError("[ChangeFailoverLicense] " + e.Message);
                throw;
            }
        }
    }
}
