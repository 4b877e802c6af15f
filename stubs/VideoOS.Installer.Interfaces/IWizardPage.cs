// Stand-in for the installer framework's VideoOS.Installer.Interfaces: a wizard page as the installer drives it.
using System.Collections.Generic;
using System.Globalization;

namespace VideoOS.Installer.Interfaces
{
    public interface IWizardPage
    {
        string PageName { get; }

        /// <summary>Called before the page is shown; false skips the page.</summary>
        bool OnBeforeActivate();

        /// <summary>Called when the user goes on; false keeps the page.</summary>
        bool OnBeforeContinue();

        void OnBeforeCancel();

        void SetParameters(Dictionary<string, string> parameters);

        Dictionary<string, string> CollectParameters();

        void ReloadResources(CultureInfo culture);
    }
}
