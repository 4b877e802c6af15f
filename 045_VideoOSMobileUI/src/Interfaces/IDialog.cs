using System;
using VideoOS.Mobile.UI.Dialogs;

namespace VideoOS.Mobile.UI.Interfaces
{
    /// <summary>
    /// An interface to be implemented by DialogViews
    /// </summary>
    public interface IDialog
    {
        /// <summary>
        /// Flags specified for the current view
        /// </summary>
        DialogFlags VeiwFlags { get; }

        /// <summary>
        /// Event that is called when the user tries to exit the dialog
        /// </summary>
        event EventHandler<IDialogDismissEventArgs> DialogDismissed;

        /// <summary>
        /// Show the dialog
        /// </summary>
        void ActivateDialog();

        /// <summary>
        /// Close the dialog
        /// </summary>
        void DismissDialog();
    }
}
