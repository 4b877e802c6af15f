namespace VideoOS.Installer.AdministrationPlugin
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Security;

    using VideoOS.Installer.Common;
    using VideoOS.Installer.Interfaces;
    using VideoOS.Installer.Logging;
    using VideoOS.Installer.MSI;

    using Microsoft.Win32;

    /// <summary>
    /// Administration MSI package installer task.
    /// </summary>
    public class AdministrationInstallerTask : MSIInstallerTask, IInstallationAdapter
    {
        /// <summary>
        /// Gets a value indicating whether this instance should be run during the FinalizeMode.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is run in FinalizeMode; otherwise, <c>false</c>.
        /// </value>
        public override bool RunInFinalizeMode
        {
            get
            {
                // Needed so DoRun is called in finalize mode, where the default language is
                // written.
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance should be run during the HardwareManufacturerMode.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is run in HardwareManufacturerMode; otherwise, <c>false</c>.
        /// </value>
        public override bool RunInHardwareManufacturerMode
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        string IInstallationAdapter.DisplayName
        {
            get
            {
                return base.DisplayName;
            }

            set
            {
                base.DisplayName = value;
            }
        }

        /// <summary>
        /// Checks the prerequisite of the package.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="installParameters">The install parameters.</param>
        /// <returns>
        /// 	Always <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Defined by interface")]
        public bool CheckPrequisite(string fileName, System.Collections.Generic.List<IPackageParameter> installParameters)
        {
            // The package never reports a prerequisite as met.
            return false;
        }

        /// <summary>
        /// Perform commands that should be executed after installation
        /// </summary>
        /// <param name="installParameters">The install parameters.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Defined by interface")]
        public void Finalize(System.Collections.Generic.List<IPackageParameter> installParameters)
        {
        }

        /// <summary>
        /// Perform commands that may be executed before installation
        /// </summary>
        /// <param name="installParameters">The install parameters.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Defined by interface")]
        public void Initialize(System.Collections.Generic.List<IPackageParameter> installParameters)
        {
        }

        /// <summary>
        /// Stores the specified parameters for use during installation.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="installParameters">The install parameters.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Defined by interface")]
        public void Install(string fileName, System.Collections.Generic.List<IPackageParameter> installParameters)
        {
            // Keeps the parameter list for the finalize pass of DoRun, which reads LANGUAGE from
            // it; no package is installed here. If Install never runs, _parameters stays null and
            // the language step is skipped.
            _parameters = installParameters;
        }

        /// <summary>
        /// Uninstalls the specified package from specified filename with specified parameters.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="installParameters">The install parameters.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Defined by interface")]
        public void Uninstall(string fileName, System.Collections.Generic.List<IPackageParameter> installParameters)
        {
        }

        /// <summary>
        /// Main entry point for the installer task
        /// </summary>
        protected override void DoRun()
        {
            // Finalize mode only writes the language setting and never runs the MSI install, so
            // the package is not installed twice.
            if (GlobalData.GetValueAsBoolean("FINALIZE-MODE"))
            {
                // Takes the first parameter whose Target is exactly "LANGUAGE" (ordinal,
                // case-sensitive); later duplicates are ignored. A null list or no match yields
                // null.
                string defaultLanguage = this._parameters?.FirstOrDefault(p => p.Target == "LANGUAGE")?.Value;

                // An empty or missing language leaves the registry untouched, so an existing user
                // choice survives.
                if (!string.IsNullOrEmpty(defaultLanguage))
                {
                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Setting default language to {0}", defaultLanguage), TraceEventType.Information);
                    SetDefaultLanguage(defaultLanguage);
                }
            }
            else if (!this.RunOnlyPlugin)
            {
                // Execute normal installer actions only when not started as plugin.
                base.DoRun();
            }
        }

        private static void SetDefaultLanguage(string defaultLanguage)
        {
            try
            {
                // CreateSubKey opens the key if present or creates it, always under the current
                // user's hive, so the setting applies only to the account running the installer.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Calbevia\XProtect Management Client"))
                {
                    // A null key is treated as a failure and logged the same way as the caught
                    // exceptions, so the installer continues.
                    if (key == null)
                    {
                        LogManager.Write("Failed to write default language to registry.", TraceEventType.Error);
                        return;
                    }

                    // Stored as a string value; any existing Language value is overwritten.
                    key.SetValue("Language", defaultLanguage);
                }
            }
            catch (SecurityException secEx)
            {
                // Registry failures are logged, not rethrown, so a failed language write never
                // aborts the installation.
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Failed to write default language to registry. {0}: {1}", secEx.GetType().Name, secEx.Message), TraceEventType.Error);
            }
            catch (UnauthorizedAccessException uaEx)
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Failed to write default language to registry. {0}: {1}", uaEx.GetType().Name, uaEx.Message), TraceEventType.Error);
            }
            catch (IOException ioEx)
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Failed to write default language to registry. {0}: {1}", ioEx.GetType().Name, ioEx.Message), TraceEventType.Error);
            }
        }
    }
}
