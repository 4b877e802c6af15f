using System;
using System.Drawing;
using System.Windows.Controls;

namespace VideoOS.Plugins.Common.MC.Configuration
{
    /// <summary>
    /// Describes a Configuration Page
    /// </summary>
    public interface IConfigurationPage
    {
        /// <summary>
        /// Configuration Changed By User event raised when the data in the PageControl changed
        /// </summary>
        event EventHandler ConfigurationChangedByUser;

        /// <summary>
        /// Configuration page title
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Page icon
        /// </summary>
        System.Drawing.Image Icon { get; }

        /// <summary>
        /// Page control (user control) this Configuration Page is representing
        /// </summary>
        UserControl PageControl { get; }

        /// <summary>
        /// Saves plugin configuration changes.
        /// </summary>
        /// <returns>true if success, otherwise false</returns>
        bool Save();

        /// <summary>
        /// Closes the page
        /// </summary>
        void Close();

        /// <summary>
        /// Clears data in the PageControl
        /// </summary>
        void Clear();

        /// <summary>
        /// Fills data in the PageControl
        /// </summary>
        void FillPageControl();
    }
}
