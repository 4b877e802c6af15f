/*
 * Code-behind for a progress dialog that starts the view model's work once the window has
 * rendered. A details area, made up of the progress table and a copy-to-clipboard button, is shown
 * when the user has toggled it open, or when the view model's AutoExpandProgressDetails flag is
 * true. This is checked again each time the details button is clicked and when the progress bar
 * reaches 100, so an auto-expand flag set during the run takes effect at completion.
 */
using System;
using System.Windows;
using VideoOS.Platform.UI.Controls;
using VideoOS.RestrictedMedia.Plugin.SC.Resources;
using VideoOS.RestrictedMedia.Plugin.SC.ViewModels;

namespace VideoOS.RestrictedMedia.Plugin.SC.Views
{
    /// <summary>
    /// Interaction logic for RestrictedMediaProgressView.xaml
    /// </summary>
    public partial class RestrictedMediaProgressView : VideoOSDialog
    {

        /// <summary>
        /// Tracks whether the user has toggled details open. It starts false, so details are hidden
        /// until a click or auto-expand.
        /// </summary>
        bool _isDetailsButtonClicked;

        public RestrictedMediaProgressView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Occurs when the Details Button has been clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ProgressActionDetailsButton_Click(object sender, EventArgs e)
        {
            // Each click flips the state. A second click hides the details again unless
            // auto-expand is on.
            _isDetailsButtonClicked = !_isDetailsButtonClicked;
            CollapseOrExpandDetails();
        }

        private bool GetAutoExpandProgressDetails()
        {
            if (DataContext is RestrictedMediaProgressViewModel context)
            {
                return context.AutoExpandProgressDetails;
            }
            return false;
        }
        
        private void CollapseOrExpandDetails()
        {
            // Either condition shows the details, so with auto-expand true the button cannot
            // collapse them.
            if (_isDetailsButtonClicked || GetAutoExpandProgressDetails())
            {
                RestrictedMediaProgressTable.Visibility = Visibility.Visible;
                RestrictedMediaButtonCopyToClipBoard.Visibility = Visibility.Visible;
                RestrictedMediaButtonCopyToClipBoard.IsEnabled = true;

                ProgressActionDetailsButton.IconSource = new VideoOSIconBuiltInSource()
                {
                    Icon = VideoOSIconBuiltInSource.Icons.Up
                };
                ProgressActionDetailsButton.Text = Strings.RestrictedMediaProgressHide;
            }
            else
            {
                RestrictedMediaProgressTable.Visibility = Visibility.Collapsed;
                RestrictedMediaButtonCopyToClipBoard.Visibility = Visibility.Collapsed;
                RestrictedMediaButtonCopyToClipBoard.IsEnabled = false;

                ProgressActionDetailsButton.IconSource = new VideoOSIconBuiltInSource()
                {
                    Icon = VideoOSIconBuiltInSource.Icons.Down
                };
                ProgressActionDetailsButton.Text = Strings.RestrictedMediaProgressDetails;
            }
        }

        /// <summary>
        /// Close the dialog
        /// </summary>
        private void VideoOSDialogActionButtonPrimary_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void RestrictedMediaProgressView_OnContentRendered(object sender, EventArgs e)
        {
            if (DataContext is RestrictedMediaProgressViewModel context)
            {
                // The work begins after first render so the dialog is already visible.
                // ExecuteAsync is called without awaiting, so this handler returns at once.
                context.RestrictedMediaProgressExecuteCommand.ExecuteAsync(context.Mode);
            }
        }

        private void VideoOSProgressBar_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            // The check is exact equality with 100, so the details state is re-evaluated only when
            // the bar lands on that value.
            if (progressBar.Value == 100)
            {
                CollapseOrExpandDetails();
            }
        }
    }
}
