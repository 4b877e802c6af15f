/*
 * Bridges a TreeView's read-only selected item to a bindable dependency property. Once the
 * behavior is attached, the tree's SelectedItemChanged event pushes each new selection into
 * SelectedItem. In the other direction, setting SelectedItem selects a node only when the value is
 * itself a TreeViewItem container.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace VideoOS.Mobile.UI.Behaviors
{
    public class BindableSelectedItemBehavior : Behavior<TreeView>
    {
        // declare the dependency property
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(BindableSelectedItemBehavior), new UIPropertyMetadata(null, OnSelectedItemChanged));

        // property wrapper for the above dependency property
        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        /// <summary>
        /// Runs on every change of SelectedItem, including the changes made by
        /// OnTreeViewSelectedItemChanged. A plain data item that is not a TreeViewItem leaves the
        /// tree unchanged.
        /// </summary>
        private static void OnSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is TreeViewItem tvi)
            {
                tvi.SetValue(TreeViewItem.IsSelectedProperty, true);
            }
        }
        protected override void OnAttached()
        {
            // subscribe to the SelectedItemChanged event
            base.OnAttached();
            AssociatedObject.SelectedItemChanged += OnTreeViewSelectedItemChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            // always unsubscribe
            if (AssociatedObject != null)
            {
                // Removing the handler stops the detached tree from writing into this behavior's
                // SelectedItem.
                AssociatedObject.SelectedItemChanged -= OnTreeViewSelectedItemChanged;
            }
        }

        private void OnTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // update the dependency property from the event args
            SelectedItem = e.NewValue;
        }
    }
}
