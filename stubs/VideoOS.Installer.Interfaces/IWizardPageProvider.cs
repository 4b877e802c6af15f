// Stand-in for the installer framework's VideoOS.Installer.Interfaces: a plug-in that hands wizard pages to the installer.
using System.Collections.Generic;

namespace VideoOS.Installer.Interfaces
{
    public interface IWizardPageProvider
    {
        IWizardPage CreateInstance(string name);

        List<IWizardPage> GetWizardPages();

        List<IWizardPage> GetWizardPagesUninstallation();
    }
}
