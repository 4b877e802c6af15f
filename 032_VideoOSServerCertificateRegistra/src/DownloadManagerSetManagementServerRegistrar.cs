using System;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices.Web;
using VideoOS.Common.EnvironmentServices;
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.Server.Admin.Utilities;
using System.Reflection;
using System.IO;

namespace VideoOS.Server.CertificateRegistration
{
    /// <summary>
    /// Registrar to set the management server address in the download manager
    /// </summary>
    public class DownloadManagerSetManagementServerRegistrar : SetManagementServerRegistrarBase
    {
        /// <summary>
        /// Turns a .url file path into an INI view of that file. It is injected so tests can supply
        /// files that do not live on disk.
        /// </summary>
        private readonly Func<string, IIniFile> _iniFileFactory;

        /// <summary>
        /// Creates a new DownloadManagerSetManagementServerRegistrar
        /// </summary>
        public DownloadManagerSetManagementServerRegistrar() : this(null, filename => new IniFile(filename), new TimeSpan(0, 3, 0), new ServiceControllerFactory(), new WebRequestFactory())
        { }

        /// <summary>
        /// Creates a new DownloadManagerSetManagementServerRegistrar for testing
        /// </summary>
        /// <param name="serviceName">The name of the service that should be controlled</param>
        /// <param name="iniFileFactory">Factory for IIniFile instances</param>
        /// <param name="timeout">System.TimeSpan</param>
        /// <param name="serviceControllerFactory">IServiceControllerFactory</param>
        /// <param name="webRequestFactory">IWebRequestFactory</param>
        public DownloadManagerSetManagementServerRegistrar(string serviceName, Func<string, IIniFile> iniFileFactory, TimeSpan timeout, IServiceControllerFactory serviceControllerFactory, IWebRequestFactory webRequestFactory)
            : base(serviceName, timeout, serviceControllerFactory, webRequestFactory)
        {
            // A null factory is rejected here, so UpdateAddressInURLFile can call it without
            // checking.
            _iniFileFactory = iniFileFactory ?? throw new ArgumentNullException(nameof(iniFileFactory));
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="newManagementServerAddress">The new <see cref="Uri"/> address value of the Management Server.</param>
        /// <returns>Returns the outcome of the execution.</returns>
        protected override Status Execute(Uri newManagementServerAddress)
        {
            // The update either succeeds or throws. UpdateDownloadManagerUrlFiles has no failure
            // status of its own.
            var updateResult = UpdateDownloadManagerUrlFiles(newManagementServerAddress);
            return LoggedStatus(updateResult, $"Management Server Address section successfully updated ({1})");
        }


        /// <summary>
        /// Responsible for updating the website uri reference in the Download Manager's Installation and 
        /// AdminInstallation URLs.
        /// </summary>
        /// <param name="newManagementServerAddress">The new uri address to reference.</param>
        /// <returns>Returns the status of the actions taken.</returns>
        private Status UpdateDownloadManagerUrlFiles(Uri newManagementServerAddress)
        {
            Logger?.LogInfo($"Updating Management Server Address in URL files, setting the address to: {newManagementServerAddress}");
            
            //Management Client installation URL
            var assemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var machinePath = Path.Combine(assemblyLocation);

            // Both shortcut files are looked up in the folder of the executing assembly, not in a
            // configured location.
            var clientInstallerPath = Path.Combine(machinePath, "Installation.url");
            var adminClientInstallerPath = Path.Combine(machinePath, "AdminInstallation.url");

            // The client shortcut is written before the admin shortcut. If the first write throws,
            // the admin file keeps its old address.
            UpdateAddressInURLFile(clientInstallerPath, newManagementServerAddress);
            UpdateAddressInURLFile(adminClientInstallerPath, newManagementServerAddress);

            return Status.SuccessStatus();
        }

        /// <summary>
        /// Sets the website URI reference in an INI file.
        /// </summary>
        /// <param name="path">The path for the source INI file.</param>
        /// <param name="websiteAddress">>The new uri address to reference.</param>
        private void UpdateAddressInURLFile(string path, Uri websiteAddress)
        {
            // The file's existing URL is the base, so only the address parts change.
            IIniFile iniFile = _iniFileFactory(path);

            //We get and update the existing URI, as this contains any additional path details beyond the common name.
            UriBuilder uriBuilder = new UriBuilder(iniFile.ReadValue("InternetShortcut", "URL"));
            uriBuilder.Host = websiteAddress.Host;
            uriBuilder.Port = websiteAddress.Port;
            uriBuilder.Scheme = websiteAddress.Scheme;
            
            //Save the update.
            iniFile.WriteValue("InternetShortcut", "URL", uriBuilder.Uri.AbsoluteUri);
        }
    }
}
