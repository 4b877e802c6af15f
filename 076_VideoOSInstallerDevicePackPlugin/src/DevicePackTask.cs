/*
 * Adapts an inherited MSI installer task to the IInstallationAdapter interface for device packs.
 * Install only records the parameter list in an inherited field, and every other adapter method
 * either does nothing or returns a constant. The adapter's DisplayName is routed to the base
 * class's DisplayName.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.MSI;

namespace VideoOS.Installer.DevicePackPlugin
{
    /// <summary>
    /// Installing device packs
    /// </summary>
    public class DevicePackTask : MSIInstallerTask, IInstallationAdapter
    {
        /// <summary>
        /// Constant false, whatever the install state.
        /// </summary>
        public override bool RunInFinalizeMode { get { return false; } }

        /// <summary>
        /// Constant true, so hardware-manufacturer mode is always reported as supported.
        /// </summary>
        public override bool RunInHardwareManufacturerMode { get { return true; } }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Implementing existing interface")]
        public bool CheckPrequisite(string fileName, List<IPackageParameter> installParameters)
        {
            // Neither argument is read; every file and parameter list gets false.
            return false;
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Implementing existing interface")]
        public void Finalize(List<IPackageParameter> installParameters)
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Implementing existing interface")]
        public void Initialize(List<IPackageParameter> installParameters)
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Implementing existing interface")]
        public void Install(string fileName, List<IPackageParameter> installParameters)
        {
            // fileName is ignored. Only the list reference is kept, so later changes to the
            // caller's list show through _parameters.
            _parameters = installParameters;
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Implementing existing interface")]
        public void Uninstall(string fileName, List<IPackageParameter> installParameters)
        {
        }

        /// <summary>
        /// Explicit interface implementation, so reads and writes through IInstallationAdapter
        /// share the inherited DisplayName value.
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
    }
}
