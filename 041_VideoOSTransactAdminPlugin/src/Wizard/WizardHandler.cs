/*
 * Base class for wizards. It holds the title, the window size, the page list and the result.
 * ShowWizard opens a new WizardWindow and passes the handler to it. Subclasses supply their pages
 * through SetWizardPages and may override the navigation and closing hooks.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using VideoOS.Transact.AdminPlugin.Resources;

namespace VideoOS.Transact.AdminPlugin.Wizard
{
    public abstract class WizardHandler
    {
        private readonly string _title;
        /// <summary>
        /// Starts as InProgress; only code inside this assembly can set it, and callers read it
        /// after ShowWizard returns.
        /// </summary>
        public WizardResult WizardResult { get; internal set; }
        public ReadOnlyCollection<WizardPage> WizardPages { get; private set; }
        private WizardWindow _wizardWindow;

        private Size _windowSize;
        public abstract void PageChanged(WizardPage oldWizardPage, WizardPage newWizardPage);

        /// <summary>
        /// Chains to the title constructor and then replaces its default 800×600 size.
        /// </summary>
        protected WizardHandler(string title, Size windowSize) : this(title)
        {
            _windowSize = windowSize;
        }

        protected WizardHandler(string title)
        {
            _title = title;
            _windowSize = new Size(800.0, 600.0);
            WizardResult = WizardResult.InProgress;
        }

        public void ShowWizard()
        {
            // Each call creates a new window sized from _windowSize.
            _wizardWindow = new WizardWindow { Title = _title, Height = _windowSize.Height, Width = _windowSize.Width };
            _wizardWindow.ShowWizard(this);
        }

        protected void SetWizardPages(System.Collections.Generic.IList<WizardPage> wizardPages)
        {
            // A null or empty list throws ArgumentException, so WizardPages always holds at least
            // one page once set.
            if (wizardPages == null || !wizardPages.Any())
            {
                throw new ArgumentException("The argument wizardPages must contain at least one page.");
            }
            // ReadOnlyCollection wraps the given list without copying it.
            WizardPages = new ReadOnlyCollection<WizardPage>(wizardPages);
        }

        /// <summary>
        /// By default no page is skipped, the buttons read Next and Finish, and closing does
        /// nothing.
        /// </summary>
        public virtual bool SkipPageInBackwardNavigation(WizardPage wizardPage)
        {
            return false;
        }

        public virtual string ForwardNavigationName(WizardPage currentPage)
        {
            return Strings.WizardWindow_ButtonNext;
        }

        public virtual string FinishButtonName(WizardPage wizardPage)
        {
            return Strings.WizardWindow_ButtonFinish;
        }

        public virtual void OnClosing()
        {
        }
    }
}
