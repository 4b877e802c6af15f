using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.MSI;

namespace VideoOS.Installer.DownloadManagerPlugin
{
    /// <summary>
    /// Install only stores its parameters; Initialize, Uninstall and Finalize take no action.
    /// </summary>
    public class DownloadManagerTask : MSIInstallerTask, IInstallationAdapter
    {
        /// <summary>
        /// Always run as Hardware Manufacturer
        /// </summary>
        public override bool RunInHardwareManufacturerMode
        {
            get
            {
                // Fixed at true, so this task always runs in hardware-manufacturer mode whatever
                // the installation context.
                return true;
            }
        }

        /// <summary>
        /// Never run the Finalize method in Export mode
        /// </summary>
        /// <value>
        /// 	<c>false</c> if RunInFinalizeMode; otherwise, <c>true</c>.
        /// </value>
        public override bool RunInFinalizeMode
        {
            get
            {
                // Fixed at false, so the installer is never told to run this task in the finalize
                // step.
                return false;
            }
        }

        /// <summary>
        /// Requirement check.
        /// Clients can have different requirements for the target system before installing
        /// - a specific OS version
        /// - .NET Framework available
        /// - a database of a given version
        /// - hardware requirements for memory, disk space etc.
        /// and more. This method is responsible for checking system requirements before
        /// installation.
        /// Returns true if requirements are full filled.
        /// </summary>
        /// <param name="fileName">Filename of the package beeing installed</param>
        /// <param name="installParameters">Installation parameters</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Defined by interface")]
        public bool CheckPrequisite(string fileName, List<IPackageParameter> installParameters)
        {
            // Reports the requirements as not met for every file name and parameter list,
            // including null or empty ones; nothing on the target system is inspected.
            return false;
        }

        /// <summary>
        /// Install the component
        /// </summary>
        /// <param name="fileName">Filename of the package being installed</param>
        /// <param name="installParameters">Installation parameters</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Defined by interface")]
        public void Install(string fileName, List<IPackageParameter> installParameters)
        {
            // Keeps a reference to the caller's list rather than a copy, so later changes the
            // caller makes to that list are seen through _parameters. Passing null stores null,
            // and a second Install call replaces the first list.
            _parameters = installParameters;
        }

        /// <summary>
        /// Does nothing and leaves any list stored by Install in place.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Defined by interface")]
        public void Uninstall(string fileName, List<IPackageParameter> installParameters)
        {
        }

        /// <summary>
        /// Initialize the task
        /// </summary>
        /// <param name="installParameters">The details from the installation that is running and calling the adapter.
        /// Use information in the parameters to do special actions during install/prerequisite checks.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Defined by interface")]
        public void Initialize(List<IPackageParameter> installParameters)
        {
        }

        /// <summary>
        /// Finalize installation, remove temp files, clean up.
        /// Will only run if Install ran first - either on the same machine or an installing client on remote.
        /// </summary>
        /// <param name="installParameters">The installation parameters from the current run</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Defined by interface")]
        public void Finalize(List<IPackageParameter> installParameters)
        {
        }

        /// <summary>
        /// Explicit interface implementation so that callers holding an IInstallationAdapter read
        /// and write the same DisplayName as the MSIInstallerTask base, with no second copy of the
        /// name.
        /// </summary>
        string IInstallationAdapter.DisplayName { get => base.DisplayName; set => base.DisplayName = value; }
    }
}
