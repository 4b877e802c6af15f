// Stand-in for the installer framework's VideoOS.Installer.UI.Framework: the base of a plug-in's wizard page.
// A page is a UserControl whose controls sit on WizardPage; the wizard (Wizard) shows it and calls the virtuals.
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using VideoOS.Installer.Interfaces;

namespace VideoOS.Installer.UI.Framework
{
    public class WizardPageBase : UserControl, IWizardPage
    {
        public WizardPageBase()
        {
            WizardPage = new WizardPage { Dock = DockStyle.Fill };
            Controls.Add(WizardPage);
        }

        private WizardPage _wizardPage;

        /// <summary>The page's content; a page's own InitializeComponent may put a new one in place of the first.</summary>
        public WizardPage WizardPage
        {
            get => _wizardPage;
            set
            {
                if (_wizardPage != null)
                    Controls.Remove(_wizardPage);
                _wizardPage = value;
                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                    Controls.Add(value);
                }
            }
        }

        /// <summary>The wizard that shows the page; set when the page is added to it.</summary>
        public Wizard Wizard { get; set; }

        public virtual string PageName { get; set; }

        /// <summary>Whether the installer may hand this page its parameters (SetParameters) when it runs quietly.</summary>
        public virtual bool ExecSetParametersInQuiet => false;

        public virtual bool OnBeforeActivate() => true;

        public virtual bool OnBeforeActivateOnPrevious() => true;

        public virtual bool OnBeforeContinue() => true;

        public virtual void OnBeforeCancel()
        {
        }

        public virtual void SetParameters(Dictionary<string, string> parameters)
        {
        }

        public virtual Dictionary<string, string> CollectParameters() => new Dictionary<string, string>();

        public virtual void ReloadResources(CultureInfo culture)
        {
        }
    }
}
