using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using VideoOS.Installer.Interfaces;

namespace VideoOS.Installer.ServerPagesSetupPlugin
{
    /// <summary>
    /// The Wizard page provider
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Created through reflection")]
    internal sealed class WizardPageProvider : IWizardPageProvider, IDisposable
    {
        /// <summary>
        /// Create a wizard page instance for the installation process.
        /// </summary>
        /// <param name="name">The wizard page name</param>
        /// <returns>null if an instance can not be created</returns>
        public IWizardPage CreateInstance(string name)
        {
            // The name match is ordinal and case-sensitive; an unknown name yields null, and the
            // same instance is returned every call.
            return _pages.FirstOrDefault(p => string.Compare(name, p.PageName, StringComparison.Ordinal) == 0);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        public void Dispose()
        {
            // Disposes the shared instances, so pages handed out earlier must not be used after
            // this.
            _pages.ForEach(p => (p as IDisposable)?.Dispose());
            _pages.Clear();
        }

        /// <summary>
        /// Pages are built when the provider is constructed, so each provider holds exactly one
        /// instance of each.
        /// </summary>
        private List<IWizardPage> _pages = new List<IWizardPage>
        {
            new EnterpriseSlaveWarningPageControl(),
            new PrivacySettingsWizard(),
            new IISSetupCorporatePage()
        };

        /// <summary>
        /// Return a list of available wizard pages
        /// </summary>
        /// <returns>List of available wizard pages</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Must implement the interface correctly")]
        public List<IWizardPage> GetWizardPages()
        {
            // Returns the live list, not a copy; callers that change it change the provider's
            // pages.
            return _pages;
        }

        /// <summary>
        /// Get any wizard pages for installer configuration mode and uninstall
        /// </summary>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Must implement the interface correctly")]
        public List<IWizardPage> GetWizardPagesUninstallation()
        {
            // null, not an empty list, means no pages for configuration mode or uninstall.
            return null;
        }
    }
}
