using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SELRANO.WPF.ExportDataManager {
    /// <summary>
    /// Keeps its own set of selected containers beside the single built-in selection; the attached
    /// IsMultiSelected flag mirrors membership in that set so styles can show it.
    /// </summary>
    public class MultiSelectTreeView : TreeView {
        // Dependency property for the multi-select state
        public static readonly DependencyProperty IsMultiSelectedProperty =
            DependencyProperty.RegisterAttached("IsMultiSelected", typeof(bool), typeof(MultiSelectTreeView), new UIPropertyMetadata(false));

        public static bool GetIsMultiSelected(DependencyObject obj) {
            return (bool)obj.GetValue(IsMultiSelectedProperty);
        }

        public static void SetIsMultiSelected(DependencyObject obj, bool value) {
            obj.SetValue(IsMultiSelectedProperty, value);
        }

        // Expose selected items for convenience
        public IList<TreeViewItem> SelectedItems => new List<TreeViewItem>(selectedItems);

        // Keep track of selected items and the last selected item
        private readonly HashSet<TreeViewItem> selectedItems = new HashSet<TreeViewItem>();
        /// <summary>
        /// Anchor for Shift ranges; null until a plain or Ctrl selection sets it, and a Shift
        /// selection before then selects nothing.
        /// </summary>
        private TreeViewItem lastSelectedItem = null;

        public MultiSelectTreeView() {
            // Subscribe to the SelectedItemChanged event.
            this.SelectedItemChanged += MultiSelectTreeView_SelectedItemChanged;
        }

        /// <summary>
        /// When the selected item changes, handle basic selection logic (clear, ctrl, shift).
        /// </summary>
        private void MultiSelectTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            // Only handle if the new selected item is actually a TreeViewItem:
            if (!(e.NewValue is TreeViewItem newItem))
                return;

            // CTRL => toggle the item in/out of the selection set
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control)) {
                // SelectedItemChanged only fires when the built-in selection moves, so Ctrl on the
                // item already selected there does not toggle it.
                if (selectedItems.Contains(newItem)) {
                    DeselectItem(newItem);
                }
                else {
                    SelectItem(newItem);
                }
                // Remember this as the anchor for a subsequent shift-click
                lastSelectedItem = newItem;
            }
            // SHIFT => select a range from lastSelectedItem to this new item
            else if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)) {
                // The anchor is left unchanged, so repeated Shift selections all measure from the
                // same item and only ever add to the set.
                SelectRange(lastSelectedItem, newItem);
                // Keep lastSelectedItem anchored to the first shift-clicked item.
            }
            // Otherwise => no relevant modifier => single select
            else {
                // Clearing first drops every flagged item, so a plain selection always leaves
                // exactly one item in the set.
                ClearSelection();
                SelectItem(newItem);
                lastSelectedItem = newItem;
            }
        }

        private void SelectRange(TreeViewItem startItem, TreeViewItem endItem) {
            if (startItem == null || endItem == null)
                return;

            var itemsInRange = GetItemsInRange(startItem, endItem);
            foreach (var item in itemsInRange) {
                SelectItem(item);
            }
        }

        private List<TreeViewItem> GetItemsInRange(TreeViewItem startItem, TreeViewItem endItem) {
            // Order is top-down depth-first, matching what the user sees when every level is
            // expanded.
            var all = GetAllTreeViewItems();
            int i1 = all.IndexOf(startItem);
            int i2 = all.IndexOf(endItem);

            // Either end may be missing when its container is not generated, for example inside a
            // collapsed or virtualized branch; then nothing is selected.
            if (i1 == -1 || i2 == -1)
                return new List<TreeViewItem>();

            int minI = Math.Min(i1, i2);
            int maxI = Math.Max(i1, i2);
            // Both ends are included: indexes 2 and 5 give a count of 4.
            int count = maxI - minI + 1;

            return all.GetRange(minI, count);
        }

        private List<TreeViewItem> GetAllTreeViewItems() {
            var result = new List<TreeViewItem>();

            // For each top-level item, get its container (TreeViewItem) and recurse
            foreach (var item in Items) {
                // ContainerFromItem returns null for items without a generated container, so those
                // items and all their descendants are skipped.
                if (ItemContainerGenerator.ContainerFromItem(item) is TreeViewItem container) {
                    result.Add(container);
                    result.AddRange(GetAllChildItems(container));
                }
            }
            return result;
        }

        private List<TreeViewItem> GetAllChildItems(TreeViewItem parent) {
            var childList = new List<TreeViewItem>();
            foreach (var item in parent.Items) {
                if (parent.ItemContainerGenerator.ContainerFromItem(item) is TreeViewItem child) {
                    childList.Add(child);
                    childList.AddRange(GetAllChildItems(child));
                }
            }
            return childList;
        }

        private void SelectItem(TreeViewItem item) {
            // Adding an item that is already in the set leaves the set unchanged and still sets
            // the flag true.
            selectedItems.Add(item);
            SetIsMultiSelected(item, true);
        }

        private void DeselectItem(TreeViewItem item) {
            selectedItems.Remove(item);
            SetIsMultiSelected(item, false);
        }

        private void ClearSelection() {
            foreach (var item in selectedItems) {
                SetIsMultiSelected(item, false);
            }
            selectedItems.Clear();
        }

        /// <summary>
        /// Clears the multi-selection when clicking empty space,
        /// unless Ctrl is held (so you can still add to selection).
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e) {
            // Runs during tunneling, before the item's own handling, and OriginalSource is usually
            // an inner visual such as text or a border, not the TreeViewItem itself.
            base.OnPreviewMouseDown(e);
            // If the original source is NOT a TreeViewItem, and Ctrl isn't held => clear
            if (!(e.OriginalSource is TreeViewItem) && !Keyboard.Modifiers.HasFlag(ModifierKeys.Control)) {
                ClearSelection();
            }
        }
    }
}
