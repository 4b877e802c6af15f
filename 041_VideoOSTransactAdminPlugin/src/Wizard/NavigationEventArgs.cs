using System;

namespace VideoOS.Transact.AdminPlugin.Wizard
{
    /// <summary>
    /// Carries the navigation type requested by a page to the wizard window.
    /// </summary>
    class NavigationEventArgs : EventArgs
    {
        #region -- Public properties --

        /// <summary>
        /// The type of navigation that was requested or changed
        /// </summary>
        public NavigationType NavigationType { get; set; }

        #endregion
    }
}
