/*
 * Holds a confirmation dialog for removing a live restriction and the result it produces. The
 * dialog shows the given start time and a checkbox, which is checked at start, for also creating a
 * playback restriction. On OK it stores the OK button and the checkbox state in RemoveLiveResult.
 * On cancel it closes without setting a result, so callers get null.
 */
using System;
using VideoOS.Platform.UI.Controls;
using VideoOS.RestrictedMedia.Plugin.SC.Resources;

namespace VideoOS.RestrictedMedia.Plugin.SC.Views
{
    public class RemoveLiveResult
    { 
        public VideoOSMessageBox.ResultButtons Button { get; }
        public bool CreatePlaybackRestriction { get; }

        /// <summary>
        /// Internal, so only code in this assembly builds results.
        /// </summary>
        internal RemoveLiveResult(VideoOSMessageBox.ResultButtons button, bool createPlaybackRestriction)
        {
            Button = button;
            CreatePlaybackRestriction = createPlaybackRestriction;
        }
    }

    /// <summary>
    /// Interaction logic for RestrictedMediaRemoveLiveMessageBoxView.xaml
    /// </summary>
    public partial class RestrictedMediaRemoveLiveMessageBoxView : VideoOSDialog
    {
        /// <summary>
        /// Stays null unless the OK button was used.
        /// </summary>
        public RemoveLiveResult RemoveLiveResult { get; private set; }

        public RestrictedMediaRemoveLiveMessageBoxView(DateTime startTime)
        {
            InitializeComponent();
            createRestrictionCheckBox.IsChecked = true;
            RemoveLiveCheckBoxCheckedMessage.Text = string.Format(Strings.RestrictedMediaRemoveLiveCheckBoxCheckedMessageText, startTime.ToString());
        }

        /// <summary>
        /// Occurs when the Ok button has been clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void RemoveLiveButton_Click(object sender, EventArgs e)
        {
            // IsChecked is a nullable bool, so comparing with true turns an unset state into
            // false.
            RemoveLiveResult = new RemoveLiveResult(VideoOSMessageBox.ResultButtons.OK, createRestrictionCheckBox.IsChecked == true );
            Close();
        }

        private void RemoveLiveCancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
