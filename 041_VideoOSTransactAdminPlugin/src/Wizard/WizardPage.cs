using System;
using System.Windows.Controls;

namespace VideoOS.Transact.AdminPlugin.Wizard
{
    /// <summary>
    /// Base class for all wizard pages that should be used with the <see cref="WizardWindow"/> class.
    /// </summary>
    public abstract class WizardPage : UserControl
    {
        #region -- Public methods --

        /// <summary>
        /// Tests if a navigation should be allowed or not. This can be used to 
        /// indicate if the current world state is valid or not.
        /// </summary>
        /// <param name="navigationType"></param>
        /// <returns></returns>
        public abstract bool ApproveNavigation(NavigationType navigationType);

        /// <summary>
        /// Called when the page should be shown to the user. 
        /// The exact time the page will be shown is undefined so do not perform unnecessary calls
        /// in the constructor of the page if the calls can be delayed until the page is displayed.
        /// </summary>
        /// <param name="navigationType"></param>
        public abstract void PageShown(NavigationType navigationType);

        /// <summary>
        /// Called when the page should hide. This can be used for clean up.
        /// </summary>
        /// <param name="navigationType"></param>
        public abstract void PageHided(NavigationType navigationType);

        #endregion

        #region -- Public properties --
        
        /// <summary>
        /// Get or set if forward navigation is enabled
        /// </summary>
        public bool EnableForwardNavigation
        {
            get { return _enableForwardNavigation; }
            set
            {
                if (_enableForwardNavigation != value)
                {
                    _enableForwardNavigation = value;
                    // Raised only on an actual change, so redundant assignments never make the
                    // window refresh its buttons.
                    ShowOrEnableNavigationChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Get or set if backward navigation is enabled
        /// </summary>
        public bool EnableBackwardNavigation
        {
            get { return _enableBackwardNavigation; }
            set
            {
                if (_enableBackwardNavigation != value)
                {
                    _enableBackwardNavigation = value;
                    ShowOrEnableNavigationChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Get or set if cancellation of the wizard is enabled
        /// </summary>
        public bool EnableWizardCancellation
        {
            get { return _enableWizardCancellation; }
            set
            {
                if (_enableWizardCancellation != value)
                {
                    _enableWizardCancellation = value;
                    ShowOrEnableNavigationChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Get or set if finish button of the wizard is enabled
        /// </summary>
        public bool EnableWizardFinish
        {
            get { return _enableWizardFinish; }
            set
            {
                if (_enableWizardFinish != value)
                {
                    _enableWizardFinish = value;
                    ShowOrEnableNavigationChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Get or set if forward navigation is shown
        /// </summary>
        public bool ShowForwardNavigation
        {
            get { return _showForwardNavigation; }
            set
            {
                if (_showForwardNavigation != value)
                {
                    _showForwardNavigation = value;
                    ShowOrEnableNavigationChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Get or set if backward navigation is shown
        /// </summary>
        public bool ShowBackwardNavigation
        {
            get { return _showBackwardNavigation; }
            set
            {
                if (_showBackwardNavigation != value)
                {
                    _showBackwardNavigation = value;
                    ShowOrEnableNavigationChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Get or set if wizard cancellation button is shown
        /// </summary>
        public bool ShowWizardCancellation
        {
            get { return _showWizardCancellation; }
            set
            {
                if (_showWizardCancellation != value)
                {
                    _showWizardCancellation = value;
                    ShowOrEnableNavigationChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Get or set if finish button of the wizard is shown
        /// </summary>
        public bool ShowWizardFinish
        {
            get { return _showWizardFinish; }
            set
            {
                if (_showWizardFinish != value)
                {
                    _showWizardFinish = value;
                    ShowOrEnableNavigationChanged(this, new EventArgs());
                }
            }
        }

        #endregion

        #region -- Public methods --
        /// <summary>
        /// The current page requests one navigation action.
        /// </summary>
        /// <param name="navigationType">The navigation type</param>
        public void RequestNavigation(NavigationType navigationType)
        {
            // Routed to the window's button handlers, so the page's own ApproveNavigation still
            // runs before the move happens.
            NavigationRequested(this, new NavigationEventArgs {NavigationType = navigationType});
        }

        #endregion

        #region -- Private fields --
        /// <summary>
        /// Defaults: forward, backward and finish start disabled and finish hidden, while cancel is
        /// enabled and back, next and cancel are shown. A page must enable forward or finish itself
        /// before the user can advance.
        /// </summary>
        private bool _enableForwardNavigation;
        private bool _enableBackwardNavigation;
        private bool _enableWizardFinish;
        private bool _showWizardFinish;
        private bool _enableWizardCancellation = true;
        private bool _showForwardNavigation = true;
        private bool _showBackwardNavigation = true;
        private bool _showWizardCancellation = true;
        #endregion

        #region -- Internal events --

        /// <summary>
        /// Initialised with an empty delegate so raising the event needs no null check when no
        /// window has subscribed yet.
        /// </summary>
        internal event EventHandler ShowOrEnableNavigationChanged = delegate { };
        /// <summary>
        /// Also initialised with an empty delegate; a page not yet hosted by a window can call
        /// RequestNavigation without throwing, and nothing happens.
        /// </summary>
        internal event EventHandler<NavigationEventArgs> NavigationRequested = delegate { };

        #endregion
    }
}
