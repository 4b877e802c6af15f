using System;

namespace VideoOS.Mobile.Administrator.Common.Interfaces
{
    /// <summary>
    /// Top-level control that owns the server identity.
    /// </summary>
    public interface IMainUserControl : IBaseUserControl
    {
        /// <summary>
        /// Item name in tree view and item details dialog
        /// </summary>
        string DisplayName { get; set; }

        /// <summary>
        /// ServerId binded in add and edit, is also the main object ID
        /// </summary>
        Guid ServerId { get; }
    }
}
