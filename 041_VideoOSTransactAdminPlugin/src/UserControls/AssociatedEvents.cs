// The associated-events view that TransactDefinitionAssociatedEventsTab.xaml places (missing from the first commit):
// the definition's event rules in a grid, with add and delete buttons bound to the view model's commands.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VideoOS.Transact.AdminPlugin.Resources;
using VideoOS.Transact.AdminPlugin.UserControls.ViewModels;

namespace VideoOS.Transact.AdminPlugin.UserControls
{
    internal class AssociatedEvents : UserControl
    {
        /// <summary>
        /// Turning off generated columns leaves only the three columns built below. Turning off
        /// user-added rows removes the blank new-row line, so rules are added only through the add
        /// command.
        /// </summary>
        private readonly DataGrid _grid = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false };

        public AssociatedEvents()
        {
            _grid.Columns.Add(new DataGridTextColumn { Header = Strings.TransactDefinitionAssociatedEvents_EventName, Binding = new Binding("Name") });
            // The choices come from ParseConfigurationViewModel.MatchTypes. Each item is shown by
            // its Key, and the chosen item's Value is written into the row's PatternType.
            _grid.Columns.Add(new DataGridComboBoxColumn
            {
                Header = Strings.TransactDefinitionAssociatedEvents_MatchType,
                ItemsSource = ParseConfigurationViewModel.MatchTypes, DisplayMemberPath = "Key", SelectedValuePath = "Value",
                SelectedValueBinding = new Binding("PatternType")
            });
            _grid.Columns.Add(new DataGridTextColumn { Header = Strings.TransactDefinitionAssociatedEvents_MatchPattern, Binding = new Binding("Pattern") });

            var add = new Button { Content = Strings.TransactDefinitionAssociatedEvents_AddButton, Margin = new Thickness(0, 4, 4, 0) };
            // Bindings without a Source resolve against the DataContext, which Init sets. Until
            // Init runs, the buttons have no command and the error text is empty.
            add.SetBinding(Button.CommandProperty, new Binding("AddEventRuleCommand"));
            var delete = new Button { Content = Strings.TransactDefinitionAssociatedEvents_DeleteButton, Margin = new Thickness(0, 4, 0, 0) };
            delete.SetBinding(Button.CommandProperty, new Binding("DeleteEventRuleCommand"));
            // The delete command receives the grid's selected row object as its parameter. That
            // parameter is null when no row is selected.
            delete.SetBinding(Button.CommandParameterProperty, new Binding("SelectedItem") { Source = _grid });
            var error = new TextBlock { Foreground = System.Windows.Media.Brushes.Red, TextWrapping = TextWrapping.Wrap };
            error.SetBinding(TextBlock.TextProperty, new Binding("ErrorText"));

            var panel = new DockPanel();
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, Children = { add, delete } };
            // Docked children stack from the bottom in the order they are added, so the error text
            // is at the very bottom with the buttons above it. The grid, added last, fills the
            // remaining space.
            DockPanel.SetDock(error, Dock.Bottom);
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(error);
            panel.Children.Add(buttons);
            panel.Children.Add(_grid);
            Content = panel;
        }

        /// <summary>
        /// Init must run before the view shows anything. The grid keeps the EventRuleViews instance
        /// it receives here, so if the view model later replaces that collection, Init has to be
        /// called again.
        /// </summary>
        public void Init(AssociatedEventsViewModel viewModel)
        {
            DataContext = viewModel;
            _grid.ItemsSource = viewModel.EventRuleViews;
        }
    }
}
