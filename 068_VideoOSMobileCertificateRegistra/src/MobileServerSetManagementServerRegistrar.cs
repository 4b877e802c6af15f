/*
 * Writes a new management server address into the Mobile Server config file. The scheme, host and
 * port are read first, then queued as three config-file steps on a reused transaction, and the
 * transaction is executed. Execution order: the old values are read before the steps are built, so
 * each step carries both the current and the new value. ExecuteInitialize redirects the
 * process-wide portable logger to the base class logger after a successful initialization. Service
 * control, timeout and web requests are handed to the base class.
 */
using System;
using System.IO;
using System.Reflection;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.EnvironmentServices.Web;
using VideoOS.Mobile.CommonUtilities;
using VideoOS.Mobile.Portable.Log;
using VideoOS.Mobile.Portable.Utilities.Transaction;
using VideoOS.Mobile.TrayController.Common.Utilities;
using VideoOS.Mobile.TrayController.Common;
using VideoOS.Mobile.TrayController.Common.Utilities.TransactionSteps;
using VideoOS.CertificateRegistration.Common;

namespace VideoOS.Mobile.CertificateRegistration
{
    public class MobileServerSetManagementServerRegistrar : SetManagementServerRegistrarBase
    {
        /// <summary>
        /// Resolved relative to the directory of the executing assembly.
        /// </summary>
        private const string configFileName = "VideoOS.MobileServer.Service.exe.config";

        private const string AddressConfigXmlNodeName = "configuration/ManagementServer/Address";
        private const string AddressConfigNameScheme = "Scheme";
        private const string AddressConfigNameIp = "Ip";
        private const string AddressConfigNamePort = "Port";

        private readonly IServerConfig _serverConfig;
        private readonly ITransaction _transaction;
        /// <summary>
        /// Invoked once, after a successful base initialization, with the base class logger.
        /// </summary>
        private readonly Action<ServerConfigurator.CertificateRegistration.ILogger> _logInitializer;

        /// <summary>
        /// Production wiring: this evaluation initializes the config singleton, and the base
        /// receives the product name, a three-minute timeout and the default service-controller and
        /// web-request factories.
        /// </summary>
        public MobileServerSetManagementServerRegistrar() : this(
            GetInitializedServerConfig(),
            new Transaction(),
            LogInitializer,
            OemResources.Instance.MobileServerFullProductName,
            TimeSpan.FromMinutes(3),
            new ServiceControllerFactory(),
            new WebRequestFactory())
        {
        }

        /// <summary>
        /// No argument is null-checked; a null serverConfig or transaction fails only when Execute
        /// uses it.
        /// </summary>
        public MobileServerSetManagementServerRegistrar(IServerConfig serverConfig, 
            ITransaction transaction, 
            Action<ServerConfigurator.CertificateRegistration.ILogger> logInitializer,
            string serviceName, TimeSpan timeout, IServiceControllerFactory serviceControllerFactory, IWebRequestFactory webRequestFactory
            ) : base(serviceName, timeout, serviceControllerFactory, webRequestFactory)
        {
            _serverConfig = serverConfig;
            _transaction = transaction;
            _logInitializer = logInitializer;
        }

        private static IServerConfig GetInitializedServerConfig()
        {
            ServerConfig.Init(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), configFileName));
            return ServerConfig.Instance;
        }

        /// <summary>
        /// Replaces the implementer of the process-wide portable logger with a wrapper around the
        /// given logger.
        /// </summary>
        private static void LogInitializer(ServerConfigurator.CertificateRegistration.ILogger logger)
        {
            Portable.Log.Logger.Instance.Implementer = new LogWrapper(logger);
        }

        protected override ServerConfigurator.CertificateRegistration.Status ExecuteInitialize()
        {
            var status = base.ExecuteInitialize();
            // On a non-success status the logger is left unchanged and the status is returned
            // as-is.
            if (ServerConfigurator.CertificateRegistration.StatusCodeExtensions.IsSuccess(status.StatusCode))
            {
                _logInitializer(Logger);
            }
            return status;
        }

        protected override ServerConfigurator.CertificateRegistration.Status Execute(Uri newManagementServerAddress)
        {
            Logger?.LogInfo($"Updating Management Server Address, setting server host name: {newManagementServerAddress.Host}");

            // All three old values are read before any step is queued, so a failed read leaves the
            // transaction untouched.
            var oldIpAddress = _serverConfig.GetValueFromConfigFile(AddressConfigXmlNodeName, AddressConfigNameIp);
            var oldPort = _serverConfig.GetValueFromConfigFile(AddressConfigXmlNodeName, AddressConfigNamePort);
            var oldScheme = _serverConfig.GetValueFromConfigFile(AddressConfigXmlNodeName, AddressConfigNameScheme);

            var schemeSettings = new MetaChannelSetting<string>
            {
                ConfigXmlNodeName = AddressConfigXmlNodeName,
                ConfigXmlAttributeKey = AddressConfigNameScheme,
                OldValue = oldScheme,
                NewValue = newManagementServerAddress.Scheme
            };

            var ipAddressSetting = new MetaChannelSetting<string>
            {
                ConfigXmlNodeName = AddressConfigXmlNodeName,
                ConfigXmlAttributeKey = AddressConfigNameIp,
                OldValue = oldIpAddress,
                NewValue = newManagementServerAddress.Host
            };

            var portSettings = new MetaChannelSetting<int>
            {
                ConfigXmlNodeName = AddressConfigXmlNodeName,
                ConfigXmlAttributeKey = AddressConfigNamePort,
                OldValue = Convert.ToInt32(oldPort),
                NewValue = newManagementServerAddress.Port
            };

            // Clears steps left by an earlier call so that only these three config steps run.
            _transaction.Steps.Clear();
            _transaction.Steps.Add(new SetInConfigFileTransactionStep<string>(schemeSettings));
            _transaction.Steps.Add(new SetInConfigFileTransactionStep<string>(ipAddressSetting));
            _transaction.Steps.Add(new SetInConfigFileTransactionStep<int>(portSettings));
            var transactionStatus = _transaction.Execute();
            // Success and NoRollbackPerformed both count as success.
            if (transactionStatus == TransactionResult.Success || transactionStatus == TransactionResult.NoRollbackPerformed)
            {
                // The returned status carries StatusCode.Success and the message is logged through
                // LoggedStatus.
                return LoggedStatus(ServerConfigurator.CertificateRegistration.Status.ErrorStatus(ServerConfigurator.CertificateRegistration.StatusCode.Success),
                    $"Mobile server configuration successfully updated");
            }

            // Any other transaction result yields OperationError, and no message is logged.
            return ServerConfigurator.CertificateRegistration.Status.ErrorStatus(ServerConfigurator.CertificateRegistration.StatusCode.OperationError);
        }
    }
}
