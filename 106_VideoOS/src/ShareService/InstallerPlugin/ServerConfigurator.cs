/*
 * Turns installer package parameters into a keyed map once, at construction, and logs them with
 * password values masked. RunInstall and RunUninstall then read that shared map and hand its
 * values to SetupIIS. Progress is reported only through OnProgressChanged, so callers set it
 * before running. The progress scale is a single step.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Server.Admin.Utilities;

namespace VideoOS.ShareService.InstallerPlugin
{
    /// <summary>
    /// Keys for the values pulled from package parameters; InitParams maps each parameter target
    /// string to one of them.
    /// </summary>
    internal enum ServerParameters
    {
        ServiceFolder,
        WebSiteId,
        WebSiteName,
        UserAccount,
        AccountName,
        AccountPassword
    }

    public class ServerConfigurator
    {
        /// <summary>
        /// Optional progress callback; every call uses ?. so nothing is reported while it is unset.
        /// </summary>
        internal Action<int> OnProgressChanged;

        /// <summary>
        /// Filled only in InitParams. A target that appears twice keeps its last value, because
        /// indexer assignment overwrites.
        /// </summary>
        Dictionary<ServerParameters, string> _serverParameters;
        private LogManagerWrapper LogComponent { get; set; }

        internal int MaxProgress { get { return _maxProgress; } }
        /// <summary>
        /// Fixed at one step. RunInstall reports this value when it finishes, and RunUninstall
        /// reports 1.
        /// </summary>
        private int _maxProgress = 1;
        internal ServerConfigurator(IEnumerable<IPackageParameter> installParameters, bool installation, LogManagerWrapper logComponent)
        {
            // Must be assigned before InitParams, which writes to this log.
            LogComponent = logComponent;
            InitParams(installParameters, installation);
        }

        private void InitParams(IEnumerable<IPackageParameter> installParameters, bool installation)
        {
            _serverParameters = new Dictionary<ServerParameters, string>();
            foreach (IPackageParameter p in installParameters)
            {
                // Targets are matched exactly and case-sensitively; parameters with any other
                // target are ignored.
                switch (p.Target)
                {
                    case "INSTALLFOLDER":
                        _serverParameters[ServerParameters.ServiceFolder] = p.Value;
                        break;
                    case "WebSiteId":
                        _serverParameters[ServerParameters.WebSiteId] = p.Value;
                        break;
                    case "WebSiteName":
                        _serverParameters[ServerParameters.WebSiteName] = p.Value;
                        break;
                    case "USERACCOUNT":
                        _serverParameters[ServerParameters.UserAccount] = p.Value;
                        break;
                    case "ACCOUNTNAME":
                        _serverParameters[ServerParameters.AccountName] = p.Value;
                        break;
                    case "ENCRYPTEDPASSWORD":
                        // The password is decrypted only when installing. During uninstall the
                        // AccountPassword key stays absent, and RunUninstall reads only WebSiteId.
                        if (installation)
                        {
                            _serverParameters[ServerParameters.AccountPassword] = EncryptHelper.DecryptPassword(p.Value, true);
                        }
                        break;
                }
            }

            // A missing folder is only logged here. The lookup of that key in RunInstall then
            // throws, and that method's catch block handles it.
            if (!_serverParameters.ContainsKey(ServerParameters.ServiceFolder))
            {
                LogComponent.Write("Missing parameter installer folder", TraceEventType.Error);
            }

            LogComponent.Write("Installing parameters:", TraceEventType.Information);
            foreach (KeyValuePair<ServerParameters, string> pair in _serverParameters)
            {
                // The match is on the enum name, so only AccountPassword qualifies, and its value
                // is written as "*".
                if (pair.Key.ToString().IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    LogComponent.Write(string.Format("{0}={1}", pair.Key, "*"), TraceEventType.Information);
                }
                else
                {
                    LogComponent.Write(string.Format("{0}={1}", pair.Key, pair.Value),
                        TraceEventType.Information);
                }
            }
        }

        public void RunInstall()
        {
            try
            {
                LogComponent.Write("Star of RunInstall", TraceEventType.Information);

                var setupIis = new SetupIIS(LogComponent);
                // Each indexer lookup throws KeyNotFoundException when its parameter was never
                // supplied, which lands in the catch below.
                var accountInfo = new AccountInfo(_serverParameters[ServerParameters.AccountName], _serverParameters[ServerParameters.AccountPassword], false);

                setupIis.Install(_serverParameters[ServerParameters.ServiceFolder], _serverParameters[ServerParameters.WebSiteId],
                    _serverParameters[ServerParameters.WebSiteName], accountInfo);


            }
            catch (Exception ex)
            {
                LogComponent.Write(ex.Message, TraceEventType.Information);
                LogComponent.Write(ex.StackTrace, TraceEventType.Information);
                if (ex.InnerException != null)
                {
                    LogComponent.Write(ex.InnerException.Message, TraceEventType.Information);
                    LogComponent.Write(ex.InnerException.StackTrace, TraceEventType.Information);
                }
                // Any failure surfaces as an ArgumentException wrapping the original. The details
                // were logged just above at Information level.
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture,
                        "Share Service installer plugin INSTALL: Unexpected error ocurred during RunInstall",
                        LogManager.GetLogFilename()), ex);
            }
            finally
            {
                // Runs whether the install succeeded or threw, so observers always see the final
                // progress value.
                OnProgressChanged?.Invoke(this.MaxProgress);
            }
            // Reached only when no exception escaped the try block.
            LogComponent.Write("End of RunInstall", TraceEventType.Information);
        }

        public void RunUninstall()
        {
            try
            {
                LogComponent.Write("Start of RunUninstall", TraceEventType.Information);

                var setupIis = new SetupIIS(LogComponent);
                // Uninstall needs only the website id; the other map entries are not read.
                setupIis.Uninstall(_serverParameters[ServerParameters.WebSiteId]);

                // Unlike install, progress is reported only on success.
                OnProgressChanged?.Invoke(1);
            }
            catch (Exception ex)
            {
                LogComponent.Write(ex.Message, TraceEventType.Information);
                LogComponent.Write(ex.StackTrace, TraceEventType.Information);
                // A bare throw keeps the original exception and its stack trace.
                throw;
            }
            LogComponent.Write("End of RunUninstall", TraceEventType.Information);
        }

    }
}
