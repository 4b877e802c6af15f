// Stand-in for the installer framework's VideoOS.Installer.UI.Framework (continued): a wizard that gathers its pages
// from page-provider plug-ins (the form part 123's own test derives from).
using System.Collections.Generic;
using System.Linq;
using VideoOS.Installer.Interfaces;

namespace VideoOS.Installer.UI.Framework
{
    public partial class Wizard
    {
        public Wizard() : this(Enumerable.Empty<IWizardPage>(), null)
        {
        }

        /// <summary>The page-provider plug-ins whose pages CollectWizardPages adds.</summary>
        public List<IWizardPageProvider> PageProviders { get; } = new List<IWizardPageProvider>();

        /// <summary>Adds each provider's installation pages (null ones left out) after the pages already there.</summary>
        protected void CollectWizardPages()
        {
            _pages.AddRange(PageProviders.SelectMany(p => p.GetWizardPages() ?? new List<IWizardPage>()).Where(p => p != null));
        }
    }
}
