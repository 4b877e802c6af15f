using System;

namespace VideoOS.Mobile.UI.Dialogs
{
    /// <summary>
    /// Flags used to specify the initial behavior of the IDialogView
    /// </summary>
    [Flags]
    public enum DialogFlags
    {
        /// <summary>
        /// No special behavior
        /// </summary>
        None = 0x00,
        /// <summary>
        /// The dialog should be modal and should block input to underyling window
        /// </summary>
        Modal = 0x01,
        /// <summary>
        /// The dialog should be resizable
        /// </summary>
        CanResize = 0x02,
        /// <summary>
        /// The dialog should not be transparent
        /// </summary>
        NoTransparency = 0x04
    }
}
