/*
 * Reconfigures a management server installation after its host name or identity provider address
 * changes. ConfigureSystem runs Execute, which first rewrites the Authority in the IDP's
 * appsettings.json and recycles the IDP app pool. It then registers the management web.config with
 * the authorization server, and only when the IDP step reported Ok does it fix stored server
 * addresses through a VMO client. PreConfigureSystem and PostConfigureSystem hand off to the
 * inherited PreExecute and StartServiceAndWait, and CleanUp undoes the IIS management
 * registration. The public entry points log the exceptions they catch and return them as Warning
 * statuses instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using Newtonsoft.Json;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Integration;
using VideoOS.Management.VmoClient;
using VideoOS.Server.Admin;
using Server.UACParts;
using VideoOS.Server.Admin.Utilities;
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.Utilities.Cryptography;

namespace VideoOS.Server.CertificateRegistration
{
    public class ManagementServerSystemConfigurationRegistrar : WindowsServiceConfiguratorBase, ISystemConfiguration, ISystemConfigurationCleanUp
    {
        /// <summary>
        /// The app pool is recycled and polled by this exact name in UpdateIdpAppSetting.
        /// </summary>
        private const string IdpAppPoolName = "VideoOS IDP AppPool";

        private readonly IFileService _fileService;
        private readonly IRegistrationIisManagementService _registrationIisManagementService;
        /// <summary>
        /// Invoked once per Execute with the current Logger, so the helper logs through this
        /// registrar's logger.
        /// </summary>
        private readonly Func<ILogger, IisHelper> _iisHelperFactory;
        /// <summary>
        /// Arguments are (management server address, identity provider address, credential), in the
        /// order UpdateServerAddresses passes them.
        /// </summary>
        private readonly Func<Uri, Uri, NetworkCredential, IVmoSystemSettingClient> _vmoSystemSettingClientFactory;

        /// <summary>
        /// Wires the concrete file, IIS, VMO and service-controller implementations and takes the
        /// service name from OemResources.
        /// </summary>
        public ManagementServerSystemConfigurationRegistrar()
            : this(OemResources.Instance.Server.ServiceName,
                   new FileService(),
                   new RegistrationIisManagementService(),
                   IisHelperDefaultFactory,
                   (serverAddress, identityProvider, networkCredential) => new VmoSystemSettingClient(serverAddress, identityProvider, networkCredential),
                   new ServiceControllerFactory())
        {
        }

        /// <summary>
        /// The three-minute timeout goes to the base Windows service configurator.
        /// </summary>
        public ManagementServerSystemConfigurationRegistrar(string serviceName,
                                                            IFileService fileService,
                                                            IRegistrationIisManagementService registrationIisManagementService,
                                                            Func<ILogger, IisHelper> iisHelperFactory,
                                                            Func<Uri, Uri, NetworkCredential, IVmoSystemSettingClient> vmoSystemSettingClientFactory,
                                                            IServiceControllerFactory serviceControllerFactory)
            : base(serviceName, TimeSpan.FromMinutes(3), serviceControllerFactory)
        {
            _fileService = fileService;
            _registrationIisManagementService = registrationIisManagementService;
            _iisHelperFactory = iisHelperFactory;
            _vmoSystemSettingClientFactory = vmoSystemSettingClientFactory;
        }

        /// <summary>
        /// Wraps the logger in ServerAdminLoggerWrapper so that IisHelper can log through it.
        /// </summary>
        private static IisHelper IisHelperDefaultFactory(ILogger logger)
        {
            return new IisHelper(new ServerAdminLoggerWrapper(logger));
        }

        /// <summary>
        /// A ServiceConfigurationException while starting the service is logged and downgraded to a
        /// Warning status.
        /// </summary>
        public Status PostConfigureSystem()
        {
            try
            {
                return LoggedIfSuccessOrWarning(StartServiceAndWait(), nameof(PostConfigureSystem));
            }
            catch (ServiceConfigurationException ex)
            {
                return LoggedErrorStatus(ex, StatusCode.Warning, null, nameof(PostConfigureSystem));
            }
        }

        public Status PreConfigureSystem()
        {
            try
            {
                return LoggedIfSuccessOrWarning(PreExecute(), nameof(PreConfigureSystem));
            }
            catch (ServiceConfigurationException ex)
            {
                return LoggedErrorStatus(ex, StatusCode.Warning, null, nameof(PreConfigureSystem));
            }
        }

        public Status CleanUp()
        {
            try
            {
                return LoggedIfSuccessOrWarning(ExecuteCleanup(), nameof(CleanUp));
            }
            catch (ServiceConfigurationException ex)
            {
                return LoggedErrorStatus(ex, StatusCode.Warning, null, nameof(CleanUp));
            }
        }

        /// <summary>
        /// A RemoveFileSecretException is logged and swallowed, so that failure alone still yields
        /// a success status.
        /// </summary>
        private Status ExecuteCleanup()
        {
            Logger?.LogInfo(FormattableString.Invariant($"About to {nameof(ExecuteCleanup)}"));
            try
            {
                _registrationIisManagementService.CleanupIisManagementService();
            }
            catch (RemoveFileSecretException ex)
            {
                Logger?.LogError(ex.ToString());
            }
            Logger?.LogInfo(FormattableString.Invariant($"{nameof(ExecuteCleanup)} has been done."));
            return Status.SuccessStatus();
        }

        /// <summary>
        /// configurationAddress is only null-checked here and is not passed on. Any exception from
        /// Execute becomes a Warning status, including a failed credential conversion.
        /// </summary>
        public Status ConfigureSystem(string oldHostName, Uri configurationAddress, Uri communicationAddress, Uri authorizationServer, Credential credentials)
        {
            if (configurationAddress == null)
                throw new ArgumentNullException(nameof(configurationAddress));

            try
            {
                return LoggedIfSuccessOrWarning(Execute(oldHostName, communicationAddress, authorizationServer, (NetworkCredential)credentials), nameof(ConfigureSystem));
            }
            catch (Exception ex)
            {
                return LoggedErrorStatus(ex, StatusCode.Warning, null, nameof(ConfigureSystem));
            }
        }

        /// <summary>
        /// Steps run in a fixed order: the IDP Authority first, then the web.config registration,
        /// then the stored addresses. A registration failure returns at once and leaves the
        /// addresses untouched.
        /// </summary>
        private Status Execute(string oldHostName, Uri communicationAddress, Uri authorizationServer, NetworkCredential networkCredential)
        {
            string managementServerWebConfig;

            // Read IIS settings for the current server, there are some places we need to maintain.
            var iisHelper = _iisHelperFactory.Invoke(Logger);

            // Update IDP config (appsettings.json) with new Idp Address
            Status status = UpdateIdpAppSetting(authorizationServer, iisHelper);

            // Update MS web config (web.config) in IIS with new Idp Address.
            managementServerWebConfig = ServerTrayUtility.ResolveManagementServerWebConfig(iisHelper);

            // Passed by ref to ResolveException, which maps the caught exception to an error
            // status and message.
            bool resolved = false;
            try
            {
                _registrationIisManagementService.RegisterIisManagementService(managementServerWebConfig, authorizationServer, Logger);
            }
            catch (Exception ex) when (!(ex is OutOfMemoryException))
            {
                var (errorStatus, message) = ClientEndpointRegistrarBase.ResolveException(ex, ref resolved);
                return LoggedStatus(errorStatus, message, nameof(Execute));
            }

            // Update ServerLanAddress and remove outdated entries in management server address. Not need continue if it got failed.
            if (status.StatusCode == StatusCode.Ok)
            {
                // Runs only when the IDP step's status is Ok, so that address updates are not
                // attempted against an IDP that is not set up.
                status = UpdateServerAddresses(oldHostName, communicationAddress, authorizationServer, networkCredential);
            }

            return status;
        }

        /// <summary>
        /// Writes the new Authority and recycles the IDP pool. It then polls the pool state every
        /// 10 ms for up to 3000 ms, which is roughly 300 checks, and falls back to an IIS reset if
        /// the pool has not reached Started.
        /// </summary>
        private Status UpdateIdpAppSetting(Uri authorizationAddress, IisHelper iisHelper)
        {
            // Set Authority in the Identity Provider appsettings config
            string identityProviderConfig = ResolveIdpAppSettings(iisHelper);
            UpdateAppSettingsIdentityProvider(authorizationAddress, identityProviderConfig);

            // Recycle the IDP app pool so the new Authority is picked up.
            Logger.LogInfo(FormattableString.Invariant($"Recycling the App Pool \"{IdpAppPoolName}\""));
            AppPoolState appPoolState = iisHelper.RecycleAppPool(IdpAppPoolName);

            // Try to resolve AppPoolState
            long maxWaitTime = 3000; // In mSec
            Stopwatch sw = Stopwatch.StartNew();
            // If RecycleAppPool already returns Started, the loop body never runs.
            while (appPoolState != AppPoolState.Started && sw.ElapsedMilliseconds < maxWaitTime)
            {
                appPoolState = iisHelper.GetAppPoolState(IdpAppPoolName);
                Thread.Sleep(10);
            }

            if (appPoolState != AppPoolState.Started)
            {
                Logger.LogError(FormattableString.Invariant($"The application pool \"{IdpAppPoolName}\", did not get started within {maxWaitTime} msecs"));
                // The IIS reset path also returns success, so a slow pool does not stop the later
                // steps.
                return RestartIis(iisHelper);
            }

            Logger.LogInfo(FormattableString.Invariant($"App Pool \"{IdpAppPoolName}\" Recycled"));
            return Status.SuccessStatus();
        }

        /// <summary>
        /// Performs a full iisreset through IisHelper.Control, which restarts every site and not
        /// just the IDP.
        /// </summary>
        private Status RestartIis(IisHelper iisHelper)
        {
            Logger.LogInfo("Restarting IIS, to get IDP up and running");
            // If the IDP app pool did not start after recycling, restart IIS instead, to ensure IDP will work.
            iisHelper.Control(IisAction.Iisreset);
            Logger.LogInfo("IIS was restarted");
            return Status.SuccessStatus();
        }

        private static string ResolveIdpAppSettings(IisHelper iisHelper)
        {
            // Combines the physical path of the /IDP application under the configured site with
            // appsettings.json.
            return Path.Combine(iisHelper.GetPhysicalPath(IisHelper.ConfiguredWebSiteId, "/IDP"), "appsettings.json");
        }

        /// <summary>
        /// Expects an IdentityProviderSettings object in the file. It returns the previous
        /// Authority, which is null when none was set.
        /// </summary>
        private string UpdateAppSettingsIdentityProvider(Uri address, string configPath)
        {
            // Get Authority from config
            dynamic currentIdpSettings = JsonConvert.DeserializeObject(_fileService.ReadAllText(configPath));
            string currentAuthority = currentIdpSettings["IdentityProviderSettings"]["Authority"];
            // With no existing Authority, the value is built from the address alone. Otherwise
            // FormatAuthority also receives the current value.
            if (currentAuthority == null)
            {
                // Add the key
                currentIdpSettings["IdentityProviderSettings"]["Authority"] = IdpUriParser.FormatAuthority(address);
            }
            else
            {
                // Modify the key
                currentIdpSettings["IdentityProviderSettings"]["Authority"] = IdpUriParser.FormatAuthority(address, currentAuthority.ToString());
            }

            // The whole file is re-serialized with indentation, so the original formatting is not
            // kept.
            string newJson = JsonConvert.SerializeObject(currentIdpSettings, Formatting.Indented);

            _fileService.WriteAllText(configPath, newJson);
            return currentAuthority;
        }

        private Status UpdateServerAddresses(string oldHostName, Uri newManagementServerAddress, Uri authorizationServer, NetworkCredential networkCredential)
        {
            if (oldHostName.Equals(newManagementServerAddress.Host, StringComparison.OrdinalIgnoreCase))
            {
                return Status.SuccessStatus();
            }

            try
            {
                // The client is disposed when the block exits, including when an exception leaves
                // it.
                using (IVmoSystemSettingClient client = _vmoSystemSettingClientFactory.Invoke(newManagementServerAddress, authorizationServer, networkCredential))
                {
                    client.Connect();

                    // Set ServerLanAddress if hostname is used
                    if (Uri.TryCreate(client.GetSystemSetting("ServerLanAddress"), UriKind.Absolute, out Uri serverLanAddress))
                    {
                        if (oldHostName.Equals(serverLanAddress.Host, StringComparison.OrdinalIgnoreCase))
                        {
                            var uriBuilder = new UriBuilder(serverLanAddress);
                            uriBuilder.Host = newManagementServerAddress.Host;
                            client.SetSystemSetting("ServerLanAddress", uriBuilder.ToString());

                            Logger?.LogInfo(FormattableString.Invariant($"Updated ServerLanAddress system setting. Host name of Url has changed, address set in database: {uriBuilder}"));
                        }
                    }

                    // Remove old service addresses
                    var oldAddresses = new List<Address>();
                    // Collects every address on the old host except ServerLan entries, which keep
                    // whatever the earlier step wrote.
                    foreach (var item in client.ManagementServerAddresses)
                    {
                        // We want to preserve ServerLanAddress, unless admin explicitly overriden it with the configurator.
                        if (oldHostName.Equals(item.ServerUrl.Host, StringComparison.OrdinalIgnoreCase) && item.AddressType != AddressType.ServerLan)
                            oldAddresses.Add(item);
                    }

                    // RemoveSiteAddresses is called only when there is something to remove.
                    if (oldAddresses.Count > 0)
                    {
                        client.RemoveSiteAddresses(oldAddresses);
                    }
                }
            }
            catch (VmoException ex) when (ex is VmoUnauthorizedAccessException ||
                                          ex is VmoInsufficientPermissionsException ||
                                          ex is UserNamePasswordException)
            {
                // Problem with provided credential. Expected behavior.
                return Status.ErrorStatus(StatusCode.UsernameOrPasswordIncorrect);
            }
            // if connection failure - most likely wrong IDP -> unable to connect to Authorization endpoint, or Authority mismatch.
            catch (ConnectionFailureException)
            {
                // Any other exception escapes to ConfigureSystem and becomes a Warning status.
                return Status.ErrorStatus(StatusCode.ConnectionFailure);
            }

            return Status.SuccessStatus();
        }
    }
}
