/*
 * Runs the server configuration part of an uninstall as an MSI uninstaller task. Uninstall stores
 * the parameters, builds a ServerConfigurator and adds the current web API port, and it must be
 * called before DoRun, which uses that configurator. DoRun stops the tray controller, saves the
 * old authorization server authority into GlobalData on upgrades, and removes certificate
 * registrations. It then runs the base MSI uninstall, followed by the configurator's own
 * uninstall, whose progress it passes on to observers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using OemConfig = VideoOS.Common.Integration.OemResources;
using VideoOS.Installer.Common;
using VideoOS.Installer.Configuration;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Installer.MSI;
using VideoOS.Installer.Manager;
using Newtonsoft.Json;
using Microsoft.CSharp.RuntimeBinder;

namespace VideoOS.Installer.ServerConfiguratorPlugin
{
    public class ConfigurationTaskUninstall : MSIUninstallerTask, IInstallationAdapter
    {
        #region Private fields

        private ServerConfigurator _configurator;

        #endregion

        #region Constructor

        public ConfigurationTaskUninstall()
            : base(null)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Always returns false, whatever the arguments.
        /// </summary>
        public bool CheckPrequisite(string fileName, List<IPackageParameter> installParameters)
        {
            return false;
        }

        public void Initialize(List<IPackageParameter> installParameters)
        {
            // Called from MSI installer, not used.
        }

        public void Finalize(List<IPackageParameter> installParameters)
        {
            // Doing nothing here
        }

        public void Install(string fileName, List<IPackageParameter> installParameters)
        {
            // Do nothing, only required for MSIInstallerTask.
        }

        public void Uninstall(string fileName, List<IPackageParameter> installParameters)
        {
            _configurator = new ServerConfigurator(installParameters, false);
            _parameters = installParameters;
            // _parameters is the inherited parameter list, and nothing is added when
            // installParameters is null. The port is the installed or packaged value, or 9000.
            _parameters?.Add(new PackageParameter("WEBAPIPORT", ServerConfigFileUpdater.GetPortFromConfigFile()));
        }

        protected override void DoRun()
        {
            LogManager.Write("DoRun(): Configuration task uninstallation started");
            LogManager.Write("Calling StopServerServiceTrayController");
            ServerConfiguratorTrayController.StopServerServiceTrayController();

            // Only upgrades read the old authority, and this happens before the base uninstall
            // runs.
            if (GlobalData.GetValueAsBoolean("IS_UPGRADE"))
            {
                ReadAuthorizationServerAuthority();
            }

            ServerConfigurator.RemoveCertificateRegistrationAndPersistData();

            base.DoRun();

            try
            {
                // The configurator's MaxProgress becomes the task maximum before its uninstall
                // starts, so the forwarded progress values are measured against it.
                MaximumProgress = _configurator.MaxProgress;
                Message = DefaultMessage;
                NotifyObservers();

                _configurator.OnProgressChanged += _configurator_OnProgressChanged;
                _configurator.RunUninstall();
            }
            catch (Exception ex)
            {
                LogManager.Write(ex);
                // Any failure is logged and rethrown as InstallationAdapterException with a
                // localized message.
                throw new InstallationAdapterException(Properties.Resources.ConfigurationPlugin_ErrorOccured, ex);
            }
            finally
            {
                // The handler is detached in every case, so the configurator keeps no reference to
                // this task after the run.
                _configurator.OnProgressChanged -= _configurator_OnProgressChanged;
            }
        }

        /// <summary>
        /// When uninstalling during an upgrade, it is required to read the authority from the current appsettings json-file.
        /// This json-file resides in the IIS folder under the folder that the software was originally installed in.
        /// </summary>
        private void ReadAuthorizationServerAuthority()
        {
            try
            {
                // A missing old install record or parameter leaves the value null, which fails the
                // parse below. SingleOrDefault throws on a duplicate key, and the catch at the end
                // logs that.
                var versionMajor = InstallerManager.Instance.OldInstallInfo?.InstallEnvironment.Parameters.SingleOrDefault(x => x.Key == "VERSION_MAJOR")?.Value;
                var versionMinor = InstallerManager.Instance.OldInstallInfo?.InstallEnvironment.Parameters.SingleOrDefault(x => x.Key == "VERSION_MINOR")?.Value;

                // NumberStyles.None accepts digits only, with no sign or spaces; "13" and "2" give
                // version 13.2.
                if (int.TryParse(versionMajor, NumberStyles.None, CultureInfo.InvariantCulture, out var major)
                    && int.TryParse(versionMinor, NumberStyles.None, CultureInfo.InvariantCulture, out var minor))
                {
                    var versionCompare = new Version(major, minor);

                    // Only these three earlier versions are handled; for any other version nothing
                    // is stored in GlobalData.
                    if (versionCompare == new Version(13, 2)
                        || versionCompare == new Version(13, 3)
                        || versionCompare == new Version(20, 1))
                    {
                        // Single throws unless exactly one parameter targets INSTALLLOCATION; like
                        // any error here, it is logged and the uninstall continues.
                        var installLocation = _parameters?.Single(x => x.Target == "INSTALLLOCATION").Value;

                        var authority = ReadAuthority(Path.Combine(installLocation, "IIS\\IDP", "appsettings.json"));

                        GlobalData.SetValue("AUTHORITY", authority, "ServerConfiguratorPlugin.ConfigurationTaskUninstall.DoRun");
                    }
                }
                else
                {
                    LogManager.Write("ReadAuthorizationServerAuthority. Unable to get existing version");
                }
            }
            catch (Exception ex)
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Reading authority from existing authorization server config failed. Exception occurred.\r\nException: {0}", ex));
            }
        }

        /// <summary>
        /// Returns an empty string when the file does not exist. Otherwise it reads
        /// IdentityProviderSettings.Authority through dynamic access on the parsed JSON. A missing
        /// section or a parse error becomes ServerConfiguratorFailedException, which
        /// ReadAuthorizationServerAuthority catches and logs.
        /// </summary>
        private static string ReadAuthority(string configPath)
        {
            var authority = string.Empty;

            if (File.Exists(configPath))
            {
                try
                {
                    dynamic json = JsonConvert.DeserializeObject(File.ReadAllText(configPath));

                    authority = json["IdentityProviderSettings"]["Authority"];
                }
                catch (Exception ex)
                {
                    throw new ServerConfiguratorFailedException("Reading old Authorization Server config failed", ex);
                }
            }

            return authority;
        }

        /// <summary>
        /// Copies each progress value from the configurator into CurrentProgress and notifies
        /// observers.
        /// </summary>
        void _configurator_OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            CurrentProgress = e.Progress;
            NotifyObservers();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Explicit interface implementation that forwards to the inherited DisplayName property.
        /// </summary>
        string IInstallationAdapter.DisplayName
        {
            get
            {
                return DisplayName;
            }

            set
            {
                DisplayName = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Immutable event data carrying one progress value, set once in the constructor.
    /// </summary>
    internal class ProgressChangedEventArgs : EventArgs
    {
        private readonly int _progress;

        public int Progress { get { return _progress; } }

        public ProgressChangedEventArgs(int progress)
        {
            _progress = progress;
        }
    }
}
