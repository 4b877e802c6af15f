/*
 * Hands the installer wizard one prerequisites page control, created together with the provider.
 * GetWizardPages and CreateInstance both return that same instance, and uninstallation gets no
 * pages.
 */
using System.Collections.Generic;
using VideoOS.Installer.Interfaces;

namespace CheckDPCPrerequisitesPage
{
    public class CheckDPCPrerequisitesPage: IWizardPageProvider
    {
        #region Public Methods

        public List<IWizardPage> GetWizardPages()
        {
            return new List<IWizardPage>() { _page };
        }
        #endregion

        #region IWizardPageProvider methods
        public IWizardPage CreateInstance(string name)
        {
            switch (name)
            {
                case "CheckDPCPrerequisitesPage":
                    return _page;
            }
            // Any other name gets no page, and so does a null name.
            return null;
        }
        public void Release()
        {
        }

        public List<IWizardPage> GetWizardPagesUninstallation()
        {
            return null;
        }
        #endregion

        private CheckDPCPrerequisitesPageControl _page = new CheckDPCPrerequisitesPageControl();
    }
}
