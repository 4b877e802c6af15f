/*
 * Privileged actions run by the tray controller's elevated helper. Each subclass implements
 * Execute, and the public Action method turns a false result or any exception into a
 * TrayUtil.ReportError message. Arguments arrive as a string list read by position. Service
 * actions drive the mobile server's Windows service through a sequence of statuses. Configuration
 * actions validate their arguments, load the server's settings and apply all changes as one
 * Transaction through SetInConfig.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.ServiceProcess;
using VideoOS.Mobile.CommonUtilities;
using VideoOS.Mobile.Helpers;
using VideoOS.Mobile.Helpers.Certificates;
using VideoOS.Mobile.Portable.Log;
using VideoOS.Mobile.Portable.Utilities.Transaction;
using VideoOS.Mobile.TrayController.Common.Properties;
using VideoOS.Mobile.TrayController.Common.Utilities;
using VideoOS.Mobile.TrayController.Common.Utilities.TransactionSteps;

namespace VideoOS.Mobile.TrayController.Common.ElevatedActions
{
    /// <summary> What the tray controller asks its elevated helper to do (first argument of the helper). </summary>
    public enum TrayActionType
    {
        StartService,
        StopService,
        RestartService,
        ChangeSCAddress,
        UnsafeChangeAddress,
        ChangePorts,
        ChangeExportFolder,
        ServerConfigurator,
        ChangePassword
    }

    /// <summary> One privileged action; failures are reported through TrayUtil.ReportError. </summary>
    public abstract class ElevatedAction
    {
        public static bool ShowUiMessages { get; set; } = true;

        protected ElevatedAction(IList<string> parameters = null)
        {
            Parameters = parameters ?? new List<string>();
        }

        protected IList<string> Parameters { get; }

        /// <summary>
        /// This is the single entry point. Exceptions from Execute, including missing or invalid
        /// parameters, are shown with their message appended, while a false result shows the bare
        /// failure message.
        /// </summary>
        public void Action()
        {
            try
            {
                if (!Execute())
                    TrayUtil.ReportError(Resources.MsgElevatedProcessFailed);
            }
            catch (Exception ex)
            {
                TrayUtil.ReportError(Resources.MsgElevatedProcessFailed + " " + ex.Message);
            }
        }

        /// <summary> False (or an exception) when the action failed. </summary>
        protected abstract bool Execute();

        /// <summary>
        /// With one argument, Parameter(1, "HTTPS port") throws an ArgumentException naming "HTTPS
        /// port", which Action reports.
        /// </summary>
        protected string Parameter(int index, string name)
        {
            if (Parameters.Count <= index)
                throw new ArgumentException(string.Format(Resources.MsgMissingParameter, name));
            return Parameters[index];
        }

        /// <summary> Runs setting changes of the server's settings file as one transaction. </summary>
        protected static bool SetInConfig(params ITransactionStep[] steps)
        {
            var transaction = new Transaction();
            foreach (var step in steps)
                transaction.Steps.Add(step);
            var result = transaction.Execute();
            Log.Info("ElevatedAction", "Transaction: " + result);
            // NoRollbackPerformed counts as success, so a step that fails without needing rollback
            // does not fail the action. RollbackPerformed and RollbackFailed both return false.
            return result == TransactionResult.Success || result == TransactionResult.NoRollbackPerformed;
        }

        protected static SetInConfigFileTransactionStep<string> Setting(string node, string attribute, string value)
        {
            // OldValue is read from the settings file when the step is built, before any step
            // runs, so each step carries both the current and the new value.
            return new SetInConfigFileTransactionStep<string>(new MetaChannelSetting<string>
            {
                ConfigXmlNodeName = node,
                ConfigXmlAttributeKey = attribute,
                OldValue = ServerConfig.Instance.GetValueFromConfigFile(node, attribute),
                NewValue = value
            });
        }
    }

    /// <summary> Start, stop and restart of the mobile server's Windows service. </summary>
    public abstract class ServiceAction : ElevatedAction
    {
        /// <summary>
        /// This is the wait limit per target status, so a restart may wait up to two minutes in
        /// total.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromMinutes(1);

        protected ServiceAction(IList<string> parameters) : base(parameters)
        {
        }

        protected abstract ServiceControllerStatus[] Steps { get; }

        /// <summary>
        /// For each target status, Stop or Start is issued only when the service is not already
        /// there, yet WaitForStatus is called every time. Failures surface only as exceptions, so
        /// the method returns true whenever the loop finishes.
        /// </summary>
        protected override bool Execute()
        {
            using (IServiceController service = new WindowsServiceControllerWrapper(TrayUtil.MobileServerServiceName))
            {
                foreach (var status in Steps)
                {
                    if (status == ServiceControllerStatus.Stopped && service.Status != ServiceControllerStatus.Stopped)
                        service.Stop();
                    else if (status == ServiceControllerStatus.Running && service.Status != ServiceControllerStatus.Running)
                        service.Start();
                    service.WaitForStatus(status, Timeout);
                    Log.Info(GetType().Name, $"{service.ServiceName}: {status}");
                }
            }
            return true;
        }
    }

    public class StartServiceAction : ServiceAction
    {
        public StartServiceAction(IList<string> parameters) : base(parameters) { }
        protected override ServiceControllerStatus[] Steps => new[] { ServiceControllerStatus.Running };
    }

    public class StopServiceAction : ServiceAction
    {
        public StopServiceAction(IList<string> parameters) : base(parameters) { }
        protected override ServiceControllerStatus[] Steps => new[] { ServiceControllerStatus.Stopped };
    }

    public class RestartServiceAction : ServiceAction
    {
        public RestartServiceAction(IList<string> parameters) : base(parameters) { }
        /// <summary>
        /// Stopped comes first, so the loop waits for the stop before Start is called.
        /// </summary>
        protected override ServiceControllerStatus[] Steps => new[] { ServiceControllerStatus.Stopped, ServiceControllerStatus.Running };
    }

    /// <summary> Points the server at another management server without checking it: parameter 0 is its address (http[s]://host[:port]). </summary>
    public class ChangeServerAddressSCAction : ElevatedAction
    {
        public ChangeServerAddressSCAction(IList<string> parameters) : base(parameters) { }

        /// <summary>
        /// The address is parsed again on every read, and a relative or malformed string throws
        /// UriFormatException, which Action reports.
        /// </summary>
        protected Uri Address => new Uri(Parameter(0, "address"), UriKind.Absolute);

        protected override bool Execute()
        {
            var address = Address;
            if (address.Scheme != Uri.UriSchemeHttp && address.Scheme != Uri.UriSchemeHttps)
                throw new ArgumentException(string.Format(Resources.MsgInvalidAddress, address));
            // This runs before the Setting calls below, which read the current values from the
            // settings file.
            TrayUtil.InitServerConfig();
            return SetInConfig(Setting(ServerConfig.ManagementServerAddressNode, "Scheme", address.Scheme),
                Setting(ServerConfig.ManagementServerAddressNode, "Ip", address.Host),
                Setting(ServerConfig.ManagementServerAddressNode, "Port", address.Port.ToString()));
        }
    }

    /// <summary> As ChangeServerAddressSCAction, once the new management server answers on its port. </summary>
    public class ChangeSurveillanceServerAction : ChangeServerAddressSCAction
    {
        public ChangeSurveillanceServerAction(IList<string> parameters) : base(parameters) { }

        protected override bool Execute()
        {
            var address = Address;
            using (var client = new TcpClient())
            {
                // Waits at most ten seconds for a TCP connection. A timeout throws with
                // MsgServerNotReachable, and a refused connection makes Wait throw an
                // AggregateException; Action reports both.
                if (!client.ConnectAsync(address.Host, address.Port).Wait(TimeSpan.FromSeconds(10)))
                    throw new InvalidOperationException(string.Format(Resources.MsgServerNotReachable, address));
            }
            // The probe connection is closed before the settings change, and the base method
            // re-reads and rechecks the address.
            return base.Execute();
        }
    }

    /// <summary> Parameters 0 and 1: the new HTTP and HTTPS ports; the HTTPS certificate binding moves with the port. </summary>
    public class ChangePortsAction : ElevatedAction
    {
        private const string HttpNode = "configuration/HttpMetaChannel/Address";
        private const string HttpsNode = "configuration/HttpSecureMetaChannel/Address";
        private readonly ICertificateUtils _certificateUtils;

        public ChangePortsAction(IList<string> parameters, ICertificateUtils certificateUtils) : base(parameters)
        {
            _certificateUtils = certificateUtils;
        }

        protected override bool Execute()
        {
            var httpPort = Parameter(0, "HTTP port");
            var httpsPort = Parameter(1, "HTTPS port");
            // The ports are compared as strings, so "8081" and "8081" are rejected.
            if (!PortHelper.IsPortValid(httpPort) || !PortHelper.IsPortValid(httpsPort) || httpPort == httpsPort)
                throw new ArgumentException(string.Format(Resources.MsgInvalidPorts, httpPort, httpsPort));
            var config = TrayUtil.InitServerConfig();
            // This is the HTTPS port still in the file, used to find the certificate bound to it
            // and later unbind it.
            var oldHttpsPort = Convert.ToInt32(config.GetValueFromConfigFile(HttpsNode, "Port"));
            var steps = new List<ITransactionStep> { Setting(HttpNode, "Port", httpPort), Setting(HttpsNode, "Port", httpsPort) };
            // The certificate is looked up only when the HTTPS port changes. Moving 8082 to 8083
            // finds the certificate bound to 8082, while keeping 8082 skips the binding steps.
            var certificate = oldHttpsPort.ToString() == httpsPort ? null : _certificateUtils.TryFindCertificateByPort(oldHttpsPort);
            if (certificate != null)
            {
                // The old and new thumbprints are equal because the same certificate moves to the
                // new port.
                var data = new EditCertificateTransactionData { OldCertificateThumbprint = certificate.Thumbprint, NewCertificateThumbprint = certificate.Thumbprint };
                // Binding to the new port is queued before unbinding from the old one, after both
                // port settings.
                steps.Add(new BindCertificateToPortTransactionStep(_certificateUtils, data, Convert.ToInt32(httpsPort), true));
                steps.Add(new UnbindCertificateFromPortTransactionStep(_certificateUtils, data, oldHttpsPort, false));
            }
            return SetInConfig(steps.ToArray());
        }
    }

    /// <summary> Parameter 0: the folder exports are written to; it is created when missing. </summary>
    public class ChangeExportFolderAction : ElevatedAction
    {
        public const string ExportNode = "configuration/ServerSettings/Export";

        public ChangeExportFolderAction(IList<string> parameters) : base(parameters) { }

        protected override bool Execute()
        {
            var folder = Parameter(0, "folder");
            // Only rooted paths are accepted: "exports" is rejected and "D:\Exports" passes.
            if (!Path.IsPathRooted(folder))
                throw new ArgumentException(string.Format(Resources.MsgInvalidFolder, folder));
            // The folder is created, or left as it is when it already exists, before the setting
            // names it.
            Directory.CreateDirectory(folder);
            TrayUtil.InitServerConfig();
            return SetInConfig(Setting(ExportNode, "Path", folder));
        }
    }

    /// <summary> Parameter 0: the new password of the account the server logs in to the management server with. </summary>
    public class ChangePasswordAction : ElevatedAction
    {
        public const string CredentialsNode = "configuration/ManagementServer/Credentials";

        public ChangePasswordAction(IList<string> parameters) : base(parameters) { }

        protected override bool Execute()
        {
            // An empty string is accepted, since Parameter only checks that the argument is
            // present.
            var password = Parameter(0, "password");
            TrayUtil.InitServerConfig();
            return SetInConfig(Setting(CredentialsNode, "Password", password));
        }
    }

    /// <summary> Opens the server configurator installed beside the product. </summary>
    public class ServerConfiguratorAction : ElevatedAction
    {
        public const string ServerConfiguratorFileName = "ServerConfigurator.exe";

        protected override bool Execute()
        {
            // The path is built from Program Files, the OEM folder name, then Server
            // Configurator\ServerConfigurator.exe.
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), OemResources.Instance.OemManifacturerProgramFilesFolderName,
                "Server Configurator", ServerConfiguratorFileName);
            if (!File.Exists(path))
                throw new FileNotFoundException(string.Format(Resources.MsgServerConfiguratorMissing, path));
            // Process.Start launches the configurator without waiting for it, so the action
            // succeeds once it starts.
            Process.Start(path);
            return true;
        }
    }
}
