namespace VideoOS.Mobile.UI.Interfaces
{
    /// <summary>
    /// Interface for dismiss event arguments
    /// </summary>
    public interface IDialogDismissEventArgs
    {
        /// <summary>
        /// Result of the dialog
        /// </summary>
        bool? DialogResult { get; }
    }
}
