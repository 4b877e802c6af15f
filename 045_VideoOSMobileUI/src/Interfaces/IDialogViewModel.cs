using System;

namespace VideoOS.Mobile.UI.Interfaces
{
    /// <summary>
    /// An interface to be implemented by DialogViewModels
    /// </summary>
    public interface IDialogViewModel
    {
        /// <summary>
        /// Event called when request to dismiss dialog
        /// </summary>
        event EventHandler<IDialogDismissEventArgs> RequestDismissDialog;

        /// <summary>
        /// Method to be implemented to get the evenArgs for the dialogresult
        /// </summary>
        /// <param name="isCancel">Did the user select 'cancel'?</param>
        /// <returns>The eventargs based on the model</returns>
        IDialogDismissEventArgs OnDismiss(bool isCancel);
    }
}
