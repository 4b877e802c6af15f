/*
 * Switches the Mobile Server between its HTTP and HTTPS meta channels and keeps the certificate
 * binding on the HTTPS port in step with that choice. ModifyConfiguration queues config-file
 * changes and certificate steps on a reused transaction and then executes it. Turning encryption
 * off instead unbinds the port directly. The port comes from a provider that is called on every
 * use, so the current config value is read each time. ExecuteInitialize redirects the process-wide
 * portable logger to the base class logger once initialization succeeds. Cleanup unbinds the
 * certificate from the port before base cleanup.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using VideoOS.Mobile.CommonUtilities;
using VideoOS.Mobile.Helpers.Certificates;
using VideoOS.Mobile.Portable.Log;
using VideoOS.Mobile.Portable.Utilities.Transaction;
using VideoOS.Mobile.TrayController.Common;
using VideoOS.Mobile.TrayController.Common.Utilities;
using VideoOS.Mobile.TrayController.Common.Utilities.TransactionSteps;
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Utilities.Windows.Http;

namespace VideoOS.Mobile.CertificateRegistration
{
    public class MobileServerEndpointRegistrar : ServerEndpointRegistrarBase
    {
        /// <summary>
        /// Used both to look up certificates and to bind or unbind them from the port.
        /// </summary>
        private readonly ICertificateUtils _certificateUtils;
        /// <summary>
        /// Called on each use, so ModifyConfiguration and ExcecuteCleanup each read the port
        /// afresh.
        /// </summary>
        private readonly Func<int> _portValueProvider;
        private readonly IServerConfig _serverConfig;
        /// <summary>
        /// Shared across calls, so its step list is cleared before new steps are queued.
        /// </summary>
        private readonly ITransaction _transaction;
        private readonly Action<ILogger> _logInitializer;

        /// <summary>
        /// Resolved relative to the directory of the executing assembly.
        /// </summary>
        private const string configFileName = "VideoOS.MobileServer.Service.exe.config";
        private const string HttpConfigXmlNodeName = "configuration/HttpMetaChannel/Address";
        private const string HttpsConfigXmlNodeName = "configuration/HttpSecureMetaChannel/Address";
        private const string AddressConfigNameEnabled = "Enabled";
        private const string httpsConfigXmlNodeName = "configuration/HttpSecureMetaChannel/Address";
        private const string AddressConfigNamePort = "Port";

        /// <summary>
        /// Evaluating GetInitializedServerConfig here initializes ServerConfig.Instance, which the
        /// GetHttpsPortFromConfig provider later relies on when called.
        /// </summary>
        public MobileServerEndpointRegistrar() : this(new CertificateUtilsWrapper(),
            GetHttpsPortFromConfig,
            GetInitializedServerConfig(),
            new Transaction(),
            OemResources.Instance,
            LogInitializer)
        {
        }

        /// <summary>
        /// The portable log is redirected only when base initialization returns a success code; on
        /// failure the status is returned unchanged.
        /// </summary>
        protected override Status ExecuteInitialize()
        {
            var status = base.ExecuteInitialize();
            if (status.StatusCode.IsSuccess())
            {
                _logInitializer(Logger);
            }
            return status;
        }

        /// <summary>
        /// Replaces the implementer of the process-wide portable logger, so every portable log call
        /// in the process then goes to this logger.
        /// </summary>
        private static void LogInitializer(ILogger logger)
        {
            Portable.Log.Logger.Instance.Implementer = new LogWrapper(logger);
        }

        /// <summary>
        /// Only certificateUtils and portValueProvider are null-checked; the other arguments are
        /// stored as given.
        /// </summary>
        public MobileServerEndpointRegistrar(ICertificateUtils certificateUtils,
            Func<int> portValueProvider,
            IServerConfig serverConfig,
            ITransaction transaction,
            IOemResources mobilOemResources,
            Action<ILogger> logInitializer) : base(mobilOemResources.MobileServerFullProductName)
        {
            _certificateUtils = certificateUtils ?? throw new ArgumentNullException(nameof(certificateUtils));
            _portValueProvider = portValueProvider ?? throw new ArgumentNullException(nameof(portValueProvider));
            _serverConfig = serverConfig;
            _transaction = transaction;
            _logInitializer = logInitializer;
        }

        private static IServerConfig GetInitializedServerConfig()
        {
            ServerConfig.Init(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), configFileName));
            return ServerConfig.Instance;
        }

        protected override Status ModifyConfiguration(bool encryptionEnabled, string thumbprint)
        {
            // Read once so the certificate lookup, unbind and bind all use the same port.
            var mobileServerPort = _portValueProvider();

            // HTTP gets the opposite of encryptionEnabled and HTTPS gets the same value, so a
            // successful run leaves exactly one meta channel enabled; OldValue carries the value
            // read from the config now.
            var httpSetting = new MetaChannelSetting<bool>
            {
                ConnectionType = ConnectionType.HTTP,
                ConfigXmlNodeName = HttpConfigXmlNodeName,
                ConfigXmlAttributeKey = AddressConfigNameEnabled,
                OldValue = GetPortEnabledFromConfig(ConnectionType.HTTP),
                NewValue = !encryptionEnabled
            };

            var httpsSetting = new MetaChannelSetting<bool>
            {
                ConnectionType = ConnectionType.HTTPS,
                ConfigXmlNodeName = httpsConfigXmlNodeName,
                ConfigXmlAttributeKey = AddressConfigNameEnabled,
                OldValue = GetPortEnabledFromConfig(ConnectionType.HTTPS),
                NewValue = encryptionEnabled
            };

            // Removes steps left from an earlier call before the two config steps are queued.
            _transaction.Steps.Clear();
            _transaction.Steps.Add(new SetInConfigFileTransactionStep<bool>(httpSetting));
            _transaction.Steps.Add(new SetInConfigFileTransactionStep<bool>(httpsSetting));

            if (encryptionEnabled)
            {
                // Returns before Execute, so the queued config steps do not run in this call.
                if (!NewCertificateExists(thumbprint))
                {
                    return LoggedStatus(Status.ErrorStatus(StatusCode.OperationError), $"Unable to find certificate with thumbprint: {thumbprint}");
                }

                // Null when no certificate is currently bound to the port.
                var oldCertificateThumbprint = _certificateUtils.TryFindCertificateByPort(mobileServerPort)?.Thumbprint;
                // Example: an old thumbprint "ab12" and a new one "AB12" compare equal ignoring
                // case, so no rebind happens and only the config steps run.
                if (ShouldChangeCertificate(oldCertificateThumbprint ,thumbprint))
                {
                    var editCertificateData = new EditCertificateTransactionData
                    {
                        OldCertificateThumbprint = oldCertificateThumbprint,
                        NewCertificateThumbprint = thumbprint
                    };

                    // An unbind step is queued only when something is bound, and it comes before
                    // the bind step so the port is free when binding runs.
                    if (!string.IsNullOrEmpty(oldCertificateThumbprint))
                    {
                        _transaction.Steps.Add(new UnbindCertificateFromPortTransactionStep(_certificateUtils, editCertificateData, mobileServerPort, false));
                    }

                    _transaction.Steps.Add(new BindCertificateToPortTransactionStep(_certificateUtils, editCertificateData, mobileServerPort, true));
                }
                else
                {
                    Logger?.LogInfo($"Certificate is still {thumbprint} (unchanged). Don't rebind it but update config file anyway.");
                }
            }
            else
            {
                _certificateUtils.TryUnbindCertificateFromPort(IPAddress.Any.ToString(), mobileServerPort.ToString(), WellKnownAppIds.MobileServerApiService.ToString(), out var output);
            }


            // Both Success and NoRollbackPerformed map to success; any other result maps to
            // OperationError.
            var transactionStatus = _transaction.Execute();
            if (transactionStatus == TransactionResult.Success || transactionStatus == TransactionResult.NoRollbackPerformed)
            {
                return Status.SuccessStatus();
            }

            return Status.ErrorStatus(StatusCode.OperationError);
        }

        /// <summary>
        /// Convert.ToBoolean turns "true"/"True" into true, turns a null value into false, and
        /// throws FormatException for other text.
        /// </summary>
        private bool GetPortEnabledFromConfig(ConnectionType portType)
        {
            var nodeName = portType == ConnectionType.HTTP ? HttpConfigXmlNodeName : HttpsConfigXmlNodeName;
            return Convert.ToBoolean(_serverConfig.GetValueFromConfigFile(nodeName, AddressConfigNameEnabled));
        }

        private bool NewCertificateExists(string newCertificateThumbprint)
        {
            return _certificateUtils.TryFindCertificateByHash(StoreName.My, StoreLocation.LocalMachine, newCertificateThumbprint) != null;
        }

        /// <summary>
        /// True when nothing is bound yet or the thumbprints differ under an ordinal,
        /// case-insensitive comparison.
        /// </summary>
        private bool ShouldChangeCertificate(string oldCertificateThumbprint, string newCertificateThumbprint)
        {
            return string.IsNullOrEmpty(oldCertificateThumbprint) ||
                   string.Compare(oldCertificateThumbprint, newCertificateThumbprint, StringComparison.OrdinalIgnoreCase) != 0;
        }

        /// <summary>
        /// Requires ServerConfig.Init to have run first; for example, a Port attribute of "8082"
        /// yields 8082, and non-numeric text throws.
        /// </summary>
        private static int GetHttpsPortFromConfig()
        {
            return Convert.ToInt32(ServerConfig.Instance.GetValueFromConfigFile("configuration/HttpSecureMetaChannel/Address", AddressConfigNamePort));
        }

        protected override Status ExcecuteCleanup()
        {
            _certificateUtils.TryUnbindCertificateFromPort(IPAddress.Any.ToString(), 
                _portValueProvider().ToString(), WellKnownAppIds.MobileServerApiService.ToString(), out var output);
            return base.ExcecuteCleanup();
        }
    }
}
