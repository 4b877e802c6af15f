using System;
using System.ComponentModel;
using System.Windows.Controls;
using VideoOS.Platform.UI.Controls;
using VideoOS.RestrictedMedia.Plugin.SC.Models;
using VideoOS.RestrictedMedia.Plugin.SC.ViewModels;
using VideoOS.RestrictedMedia.Plugin.SC.Resources;

namespace VideoOS.RestrictedMedia.Plugin.SC.Views
{
    /// <summary>
    /// Interaction logic for RestrictedMediaCreateOrEditView.xaml
    /// </summary>
    public partial class RestrictedMediaCreateOrEditView : VideoOSDialog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RestrictedMediaCreateOrEditView"/> class.
        /// </summary>
        public RestrictedMediaCreateOrEditView(Func<System.Windows.Window, RestrictedMediaCreateEditViewModelBase> factory)
        {
            // The factory runs after InitializeComponent and receives this window, so the view
            // model can use the dialog as its owner.
            InitializeComponent();
            DataContext = factory(this);
            // The cast yields null if the factory returns another type, and the next line would
            // then throw.
            var viewModel = DataContext as RestrictedMediaCreateEditViewModelBase;
            // Both edit modes show Update; every other mode, including ExitLive, shows Create.
            createButton.Text = viewModel.RestrictedMediaViewModelMode == RestrictedMediaMode.EditPlayback || viewModel.RestrictedMediaViewModelMode == RestrictedMediaMode.EditLive ? Strings.RestrictedMediaButtonUpdate : Strings.RestrictedMediaButtonCreate;

            // Runs once here, after DataContext is set; later refreshes come only through the time
            // selection handler.
            UpdateExitLiveInfoMessage();
        }

        /// <summary>
        /// Occurs when the Help Button has been clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void RestrictedMediaCreateOrEditViewHelpButton_Click(object sender, EventArgs e)
        {
            if (DataContext is RestrictedMediaCreateEditViewModelBase context)
            {
                context.RestrictedMediaCommand.Execute("help");
            }
        }

        /// <summary>
        /// Occurs when the Create or edit button has been clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void createButton_Click(object sender, EventArgs e)
        {
            if (DataContext is RestrictedMediaCreateEditViewModelBase context)
            {
                context.RestrictedMediaDoActionCommand.Execute(null);
            }
        }

        private void RestrictedMediaCameraList_SelectionChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // Selection events can arrive before DataContext is set, so they are ignored until
            // then.
            if (DataContext != null)
            {
                var table = (VideoOSTable)sender;
                var context = (RestrictedMediaCreateEditViewModelBase)DataContext;
                // A cleared selection passes null on to the view model.
                context.SelectedCamera = (DeviceModel)table.SelectedItem;
            }
        }

        /// <summary>
        /// Close dialog and do nothing
        /// </summary>
        private void VideoOSDialogCancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void TimeSelectionControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateExitLiveInfoMessage();
        }

        private void UpdateExitLiveInfoMessage()
        {
            if (DataContext != null)
            {
                var viewModel = DataContext as RestrictedMediaCreateEditViewModelBase;
                // Only ExitLive mode fills this message; in other modes it keeps whatever content
                // it already has.
                if (viewModel.RestrictedMediaViewModelMode == RestrictedMediaMode.ExitLive)
                {
                    exitLiveInfoMessage.Content = string.Format(Strings.RestrictedMediaExitLiveInformationMessage, viewModel.StartTime, viewModel.EndTime);
                }
            }
        }
    }
}
