// Stand-in for the installer framework's VideoOS.Installer.MSI: the base of task plug-ins that remove an MSI package
// (msiexec /x); otherwise as MSIInstallerTask.
namespace VideoOS.Installer.MSI
{
    public abstract class MSIUninstallerTask : MSIInstallerTask
    {
        protected override string MsiExecSwitch => "/x";

        protected override string Verb => "Removing";
    }
}
