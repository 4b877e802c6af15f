/*
 * Code-behind for a dialog that lists restricted media entries. The view model comes from a
 * factory and is set as the DataContext, and help requests go to that view model's command. The
 * table's selection and its marked items are kept in step, and its rows are sorted newest first
 * once it loads.
 */
using System;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;
using VideoOS.Platform.UI.Controls;
using VideoOS.RestrictedMedia.Plugin.SC.ViewModels;

namespace VideoOS.RestrictedMedia.Plugin.SC.Views
{
    /// <summary>
    /// Interaction logic for RestrictedMediaListView.xaml
    /// </summary>
    public partial class RestrictedMediaListView : VideoOSDialog
    {
        /// <summary>
        /// The factory receives this window, so the view model can refer to the dialog that owns
        /// it.
        /// </summary>
        public RestrictedMediaListView(Func<System.Windows.Window,RestrictedMediaListViewModel> factory)
        {
            InitializeComponent();
            DataContext = factory(this);
        }

        /// <summary>
        /// Occurs when the Help Button has been clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void RestrictedMediaListDialogHelpButton_Click(object sender, EventArgs e)
        {
            // The pattern match skips the call when DataContext is null or holds another type.
            if (DataContext is RestrictedMediaListViewModel context)
            {
                ((ICommand)context.RestrictedMediaListCommand).Execute("help");
            }
        }

        /// <summary>
        /// Close the dialog
        /// </summary>
        private void VideoOSDialogActionButtonPrimary_Click(object sender, EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Selecting rows marks the same rows, and the handler below does the reverse, so the
        /// selection and the marked set stay the same.
        /// </summary>
        private void RestrictedMediaTable_SelectionChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            var table = (VideoOSTable)sender;
            table.Mark(table.SelectedItems);
        }

        private void RestrictedMediaTable_MarkedItemsChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            var table = (VideoOSTable)sender;
            table.Select(table.MarkedItems);
        }

        private void RestrictedMediaTable_OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The sort is added to the shared default view of ItemsSource on Loaded, after the
            // table is built. It orders rows by each item's CreatedAt property, latest first.
            CollectionViewSource.GetDefaultView(this.RestrictedMediaTable.ItemsSource).SortDescriptions.Add(new SortDescription("CreatedAt", ListSortDirection.Descending));
        }
    }
}
