// Stand-in for the installer framework's VideoOS.Installer.MSI: the base of task plug-ins that remove an MSI package
// (msiexec /x); otherwise as MSIInstallerTask. A task may hand its parameters to the constructor.
using System.Collections.Generic;
using VideoOS.Installer.Interfaces;

namespace VideoOS.Installer.MSI
{
    public abstract class MSIUninstallerTask : MSIInstallerTask
    {
        protected MSIUninstallerTask()
        {
        }

        protected MSIUninstallerTask(List<IPackageParameter> parameters)
        {
            _parameters = parameters;
        }

        protected override string MsiExecSwitch => "/x";

        protected override string Verb => "Removing";
    }
}
