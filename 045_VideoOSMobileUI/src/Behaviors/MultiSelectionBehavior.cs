/*
 * Mirrors a Selector's selection into a bound IList, which binds two-way by default. Each
 * SelectionChanged event adds newly selected items to the list and removes deselected ones,
 * skipping duplicates and items that are absent. The list is checked when it is assigned: it must
 * be non-null, an IList and empty, so it starts in step with a control that has nothing selected.
 * After that, only changes from the control to the list are synchronized; editing the list does
 * not change the control's selection.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;

namespace VideoOS.Mobile.UI.Behaviors
{
    public class MultiSelectionBehavior : Behavior<Selector>
    {
        public static readonly DependencyProperty SelectedItemsProperty =
        DependencyProperty.Register("SelectedItems", typeof(IList),
        typeof(MultiSelectionBehavior),
        new FrameworkPropertyMetadata(null,
        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemsPropertyChanged));

        public IList SelectedItems
        { 
            get => (IList)GetValue(SelectedItemsProperty);
            set => SetValue(SelectedItemsProperty, value);
        }

        protected override void OnAttached()
        {
            AssociatedObject.SelectionChanged += AssociatedObjectSelectionChanged;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SelectionChanged -= AssociatedObjectSelectionChanged;
        }

        private void AssociatedObjectSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // If SelectedItems has not been bound yet and is null, both helpers return without
            // doing anything.
            AddNewItems(SelectedItems, e.AddedItems);
            RemoveOldItems(SelectedItems, e.RemovedItems);
        }

        private static void OnSelectedItemsPropertyChanged(DependencyObject d,
        DependencyPropertyChangedEventArgs e)
        {
            // Any null, non-list or pre-filled collection is rejected at binding time. For
            // example, a list that already holds two items raises ArgumentException at the count
            // check below.
            if (e.NewValue == null)
            {
                throw new ArgumentNullException("e.NewValue", "The bound collection must not be null.");
            }

            var newValue = e.NewValue as IList;
            if (newValue == null)
            {
                throw new ArgumentNullException("e.NewValue", "The bound collection must not implement IList.");
            }

            if (newValue.Count > 0)
            {
                throw new ArgumentException("Bound collection must be empty when bound.", "e.NewValue");
            }
        }

        private static void AddNewItems(IList collectionToUpdate, IList newItems)
        {
            if (collectionToUpdate == null || newItems == null || newItems.Count <= 0)
            {
                return;
            }

            foreach (var item in newItems)
            {
                // The Contains check keeps the list free of duplicates if the same item is
                // reported as added more than once.
                if (!collectionToUpdate.Contains(item))
                {
                    collectionToUpdate.Add(item);
                }
            }
        }

        private static void RemoveOldItems(IList collectionToUpdate, IList oldItems)
        {
            if (collectionToUpdate == null || oldItems == null || oldItems.Count <= 0)
            {
                return;
            }

            foreach (var item in oldItems)
            {
                if (collectionToUpdate.Contains(item))
                {
                    collectionToUpdate.Remove(item);
                }
            }
        }
    }
}
