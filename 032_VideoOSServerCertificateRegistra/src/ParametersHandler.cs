using Server.UACParts;
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Integration;
using VideoOS.IdentityServer.Common;

namespace VideoOS.Server.CertificateRegistration
{
    /// <summary>
    /// Registration parameters handler for VideoOS Management Server
    /// </summary>
    internal class ParametersHandler : IRegistrationParametersHandler
    {
        private readonly IFileService _fileService;
        /// <summary>
        /// Resolved once at construction. A source-layout path, if one is found, is used for every
        /// later read and write.
        /// </summary>
        private readonly string _configFilePath;
        private readonly string _clientName;

        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="fileService">Concrete implementation of the IFileService service</param>
        /// <param name="oemServerResources">Management server resources</param>
        /// <param name="clientName">The client name</param>
        /// <exception cref="ArgumentNullException">If any of the arguments are null</exception>
        public ParametersHandler(IFileService fileService, IServerResources oemServerResources, string clientName)
        {
            _fileService = fileService ?? throw new ArgumentNullException(nameof(fileService));
            // Checked here because ResolveConfigFilePath dereferences this value.
            if (oemServerResources == null) { throw new ArgumentNullException(nameof(oemServerResources)); }
            _configFilePath = ResolveConfigFilePath(oemServerResources.ConfigFilePath);
            _clientName = clientName ?? throw new ArgumentNullException(nameof(clientName));
        }

        /// <summary>
        /// Reads the registration parameters from the configuration file.
        /// </summary>
        /// <exception cref="RegistrationFailedException">Is thrown if the registration id is malformed</exception>
        /// <returns>The registration parameters.</returns>
        public RegistrationParameters ReadRegistrationParameters(Uri authorizationServerAddress)
        {
            // When the file holds no id, GetClientId returns a fresh GUID on each call. Only
            // WriteRegistrationParameters stores it.
            return new RegistrationParameters(GetClientId(_configFilePath), _clientName, ScopeConstants.ServerServiceScopes, authorizationServerAddress);
        }

        /// <summary>
        /// Writes registration parameters to the configuration file.
        /// </summary>
        /// <param name="parameters">Must not be null.</param>
        /// <exception cref="ArgumentNullException">If <see cref="parameters"/> is null</exception>
        /// <returns>True if successful, otherwise false.</returns>
        public bool WriteRegistrationParameters(RegistrationParameters parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            // The file is opened for read/write with read-only sharing, so no other writer can
            // open it while it is being rewritten.
            using (var fs = GetConfigFileStream(_configFilePath))
            {
                //Open the service configuration
                var doc = new XmlDocument { PreserveWhitespace = true };
                doc.Load(fs);
                // The XmlNode indexer returns null for a missing element. If server,
                // ClientRegistrationId, WebApiConfig or AuthorizationServerUri is absent, this
                // throws NullReferenceException.
                var id = doc["server"]["ClientRegistrationId"];
                var authorizationServerUri = doc["server"]["WebApiConfig"]["AuthorizationServerUri"];

                //Write client registration id
                id.InnerText = parameters.ClientId.ToString();

                //Write authorization server address
                authorizationServerUri.InnerText = parameters.AuthorizationServerAddress.ToString();

                //Save the service configuration
                fs.SetLength(0);
                // The stream is truncated first so no old bytes remain when the new content is
                // shorter. Truncation also moves the position back to zero, so Save writes from
                // the start. PreserveWhitespace keeps the file's original formatting.
                doc.Save(fs);

                // Always true. Failures surface only as exceptions.
                return true;
            }
        }

        /// <summary>
        /// The configuration file is in one of two locations on the Management Server,
        /// so we need to do a little hack here to deduce the location of the current executable
        /// and use that to find the configuration file inside the development location where its supposed to be
        /// </summary>
        /// <param name="installedFilePath"></param>
        /// <returns></returns>
        private string ResolveConfigFilePath(string installedFilePath)
        {
            // Any exception here means the source layout does not apply, and the installed path is
            // used.
            try
            {
                string configFileName = Path.GetFileName(installedFilePath); //Get the config file name
                var runningFromFullPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); //Get the executing directory, this will either be the Tools\Admin or the Services folder of the installation
                // Example: running from C:\x\Corporate\bin\Debug\Services gives root
                // C:\x\Corporate and relative folder bin\Debug\Services. A path with fewer than
                // three parent levels makes Remove throw, which the catch handles.
                var rootFolder = Path.GetFullPath(Path.Combine(runningFromFullPath, "..\\..\\.."));
                var runningFromRelativeFolder = runningFromFullPath.Remove(0, rootFolder.Length + 1);
                
                var corporateMarkerIndex = runningFromFullPath.IndexOf("\\Corporate\\", StringComparison.OrdinalIgnoreCase);
                // Only paths containing \Corporate\ are tried, matched case-insensitively.
                if (corporateMarkerIndex > 0)
                {
                    //If we are here then we are in a dev machine, where the config file exists in the Corporate\source location
                    var corporateLocation = runningFromFullPath.Substring(0, corporateMarkerIndex + "\\Corporate".Length);
                    // Continuing the example gives
                    // C:\x\Corporate\VideoOS.Server.Service\bin\Debug\Services\ followed by the
                    // config file name.
                    var fullServerConfigPath = Path.Combine(corporateLocation, "VideoOS.Server.Service", runningFromRelativeFolder, configFileName);

                    // The candidate is used only if it exists. Otherwise the installed path is
                    // used.
                    if (_fileService.Exists(fullServerConfigPath))
                    {
                        return fullServerConfigPath;
                    }
                }
            }
            catch
            {
                //We dont actually care if this fails, because at that point we know we are not dealing with a source layout
            }

            return installedFilePath;
        }

        /// <summary>
        /// Creates a new file stream to read from and write to the config file
        /// </summary>
        /// <param name="serverConfigFilePath">The absolute path to the config file. Must not be null.</param>
        /// <exception cref="ArgumentNullException">If <see cref="serverConfigFilePath"/> is null</exception>
        /// <exception cref="FileNotFoundException">If the config file cannot be found</exception>
        /// <returns>The opened stream of the config file.</returns>
        private Stream GetConfigFileStream(string serverConfigFilePath)
        {
            if (serverConfigFilePath == null)
            {
                throw new ArgumentNullException(nameof(serverConfigFilePath));
            }

            if (!_fileService.Exists(serverConfigFilePath))
            {
                throw new FileNotFoundException("Cannot find the configuration file", serverConfigFilePath);
            }

            // Opened read/write even for reading, because both callers share this helper.
            return _fileService.Open(serverConfigFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
        }

        /// <summary>
        /// Reads the client registration id from the config file
        /// </summary>
        /// <param name="serverConfigFilePath">The absolute path to the config file. Must not be null.</param>
        /// <exception cref="ArgumentNullException">If <see cref="serverConfigFilePath"/> is null</exception>
        /// <exception cref="FileNotFoundException">If the config file cannot be found</exception>
        /// <exception cref="RegistrationFailedException">Is thrown if the registration id is malformed</exception>
        /// <returns>ID of the registered client. If the client has no such id, a new id is returned, never null.</returns>
        private Guid GetClientId(string serverConfigFilePath)
        {
            if (serverConfigFilePath == null)
            {
                throw new ArgumentNullException(nameof(serverConfigFilePath));
            }

            using (var fs = GetConfigFileStream(serverConfigFilePath))
            {
                //Open the service configuration
                var doc = new XmlDocument();
                doc.Load(fs);
                fs.Seek(0, SeekOrigin.Begin);

                var idElement = doc["server"]["ClientRegistrationId"];

                // A missing or empty id is not an error. It yields a new id, which stays unsaved
                // until parameters are written.
                if (string.IsNullOrEmpty(idElement.InnerText))
                {
                    return Guid.NewGuid();
                }

                // A value that is present but is not a GUID is a hard failure rather than being
                // replaced.
                if (Guid.TryParse(idElement.InnerText, out var id))
                {
                    return id;
                }

                throw new RegistrationFailedException("The management server configuration file contains an invalid registration id");
            }
        }
    }
}
