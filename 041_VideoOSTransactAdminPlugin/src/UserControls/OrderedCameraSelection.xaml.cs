/*
 * Code-behind for a WPF control that keeps an ordered list of cameras in _selectedCameras. Add
 * opens a camera-only item picker that hides cameras already listed. Remove, up and down edit the
 * list in place. The buttons raise ItemsSelectedChangedEvent after their edits, but assigning
 * SelectedCameras does not. Reading SelectedCameras returns a snapshot in display order.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using VideoOS.Platform;
using VideoOS.Platform.UI;
using VideoOS.Transact.AdminPlugin.Resources;

namespace VideoOS.Transact.AdminPlugin.UserControls
{
	/// <summary>
	/// Interaction logic for OrderedCameraSelection.xaml
	/// </summary>
	partial class OrderedCameraSelection
	{
		/// <summary>
		/// The empty delegate keeps the event non-null, so NotifyItemsSelectedChanged can invoke it
		/// without a null check.
		/// </summary>
		internal event EventHandler ItemsSelectedChangedEvent = delegate { };

		public OrderedCameraSelection()
		{
			InitializeComponent();
		}

		internal ReadOnlyCollection<Item> SelectedCameras
		{
			get
			{
				// Builds a new list in current display order, so later edits to the control do not
				// show up in the returned collection.
				return new ReadOnlyCollection<Item>(_selectedCameras.Items.SourceCollection.Cast<Item>().ToList());
			}
			set
			{
				_selectedCameras.Items.Clear();
				value.ToList().ForEach(i => _selectedCameras.Items.Add(i));
			}
		}

		private void NotifyItemsSelectedChanged()
		{
			ItemsSelectedChangedEvent(this, EventArgs.Empty);
		}

		private void _addButton_Click(object sender, RoutedEventArgs e)
		{
			using (var itemPicker = new ItemPickerForm())
			{
				itemPicker.ShowIcon = false;
				itemPicker.Text = Strings.ItemPicker_SelectAssociatedCamera;
				itemPicker.KindFilter = Kind.Camera;
				itemPicker.CategoryFilter = VideoOS.Platform.Admin.Category.HardwareGroup;
				itemPicker.AutoAccept = true;
				itemPicker.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				itemPicker.IsItemVisibleEvent += delegate(ItemPickerForm.IsItemVisibleEventArgs arg)
				{
					// Cameras are matched by ObjectId, which stops the same camera from being
					// added twice.
					arg.Visible = !_selectedCameras.Items.Cast<Item>().Any(item => item.FQID.ObjectId == arg.Item.FQID.ObjectId);
				};
				itemPicker.Init(Configuration.Instance.GetItems());

				if (itemPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					_selectedCameras.Items.Add(itemPicker.SelectedItem);
					NotifyItemsSelectedChanged();
				}
			}
		}

		private void _removeButton_Click(object sender, RoutedEventArgs e)
		{
			_selectedCameras.Items.Remove(_selectedCameras.SelectedItem);
			NotifyItemsSelectedChanged();
		}

		private void _upButton_Click(object sender, RoutedEventArgs e)
		{
			var oldIndex = _selectedCameras.SelectedIndex;

			// Index 0 (already first) and -1 (nothing selected) are skipped. For example, a camera
			// at index 2 moves to index 1.
			if (oldIndex > 0)
			{
				object item = _selectedCameras.SelectedItem;
				_selectedCameras.Items.RemoveAt(oldIndex);
				_selectedCameras.Items.Insert(oldIndex - 1, item);
				// Selecting the item again after the remove and insert lets repeated clicks keep
				// moving the same camera.
				_selectedCameras.SelectedItem = item;

				NotifyItemsSelectedChanged();
			}
		}

		private void _downButton_Click(object sender, RoutedEventArgs e)
		{
			var oldIndex = _selectedCameras.SelectedIndex;

			// This skips the no-selection case (-1) and the last item, which cannot move further
			// down.
			if (oldIndex >= 0 && oldIndex != _selectedCameras.Items.Count - 1)
			{
				object item = _selectedCameras.SelectedItem;
				_selectedCameras.Items.RemoveAt(oldIndex);
				_selectedCameras.Items.Insert(oldIndex + 1, item);
				_selectedCameras.SelectedItem = item;

				NotifyItemsSelectedChanged();
			}
		}
	}
}
