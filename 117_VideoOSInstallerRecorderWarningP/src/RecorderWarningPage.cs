using System.Collections.Generic;
using VideoOS.Installer.Interfaces;

namespace VideoOS.Installer.RecorderWarningPlugin
{
    /// <summary>
    /// Implements the <see cref="IWizardPageProvider"/> interface and allows the installer to interact with the newly created wizard page.
    /// </summary>
    /// <seealso cref="IWizardPageProvider"/>
    public class RecorderWarningPage : IWizardPageProvider
    {
        /// <summary>
        /// One control instance is created with the provider and shared by CreateInstance and
        /// GetWizardPages, so both return the same page object.
        /// </summary>
        private RecorderWarningPageControl _page = new RecorderWarningPageControl();

        /// <summary>
        /// Create a new instance of a wizard page.
        /// </summary>
        /// <param name="name">The name of the wizard page.</param>
        /// <returns></returns>
        public IWizardPage CreateInstance(string name)
        {
            // Any other page name returns null.
            if (name == "RecorderWarningPage")
            {
                return _page;
            }

            return null;
        }


        /// <summary>
        /// Get the wizard pages from the wizard page control.
        /// </summary>
        /// <returns>The page for this wizard plug-in.</returns>
        public List<IWizardPage> GetWizardPages()
        {
            return new List<IWizardPage>() { _page };
        }

        /// <summary>
        /// Gets the uninstall pages.
        /// </summary>
        /// <returns>A list of wizard pages. </returns>
        public List<IWizardPage> GetWizardPagesUninstallation()
        {
            // No pages are provided for uninstallation.
            return null;
        }
    }
}
