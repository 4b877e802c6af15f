// Stands in for the host SDK (VideoOS.Platform.UI and VideoOS.Platform.UI.Controls): the host's themed controls,
// here plain WinForms and WPF controls under the names plug-ins use, plus the host's item picker.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace VideoOS.Platform.UI
{
    /// <summary>Shows the wait cursor until disposed.</summary>
    public sealed class WaitCursor : IDisposable
    {
        private readonly System.Windows.Forms.Cursor _previous = System.Windows.Forms.Cursor.Current;
        public WaitCursor() { System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor; }
        public void Dispose() { System.Windows.Forms.Cursor.Current = _previous; }
    }

    public class IsItemVisibleEventArgs : EventArgs
    {
        public IsItemVisibleEventArgs(Item item) { Item = item; }
        public Item Item { get; }
        public bool Visible { get; set; } = true;
    }

    public delegate void IsItemVisibleHandler(ItemPickerForm.IsItemVisibleEventArgs e);

    /// <summary>Tree of items to pick from, as a WinForms tree view.</summary>
    public class ItemPickerUserControl : System.Windows.Forms.UserControl
    {
        private readonly System.Windows.Forms.TreeView _tree = new System.Windows.Forms.TreeView { Dock = System.Windows.Forms.DockStyle.Fill };
        public ItemPickerUserControl()
        {
            Controls.Add(_tree);
            // The pick is kept here: Mono's tree view forgets its selected node when the dialog closes.
            _tree.AfterSelect += (s, e) => { _selected = e.Node?.Tag as Item; SelectedItemsChanged?.Invoke(this, EventArgs.Empty); };
        }
        /// <summary>The kinds that can be picked; empty: every kind.</summary>
        public List<Guid> KindFilter { get; set; } = new List<Guid>();
        public Guid KindSelected { get; set; }
        public bool KindUserSelectable { get; set; }
        public bool CategoryUserSelectable { get; set; }
        public Admin.Category CategoryFilter { get; set; }
        public bool ShowDisabledItems { get; set; }
        public bool SingleSelect { get; set; } = true;
        /// <summary>
        /// In this stub CategoryFilter, ShowDisabledItems, SingleSelect, KindSelected and both
        /// user-selectable flags are only stored, because Fill and Add never read them. Only
        /// KindFilter and IsItemVisibleEvent narrow the tree, and at most one item is ever
        /// selected.
        /// </summary>
        public void Init() => Fill();
        public List<Item> ItemsToSelectFrom { get => _items; set { _items = value ?? new List<Item>(); Fill(); } }
        private List<Item> _items = new List<Item>();
        private Item _selected;
        public event IsItemVisibleHandler IsItemVisibleEvent;
        public event EventHandler SelectedItemsChanged;

        public List<Item> SelectedItems
        {
            get => _selected != null ? new List<Item> { _selected } : new List<Item>();
            set { }
        }

        public Item SelectedItem => SelectedItems.FirstOrDefault();

        private void Fill()
        {
            _tree.Nodes.Clear();
            _selected = null;
            foreach (var item in _items) Add(_tree.Nodes, item);
        }

        private void Add(System.Windows.Forms.TreeNodeCollection nodes, Item item)
        {
            var args = new ItemPickerForm.IsItemVisibleEventArgs(item);
            IsItemVisibleEvent?.Invoke(args);
            if (!args.Visible) return;
            if (KindFilter.Count > 0 && !KindFilter.Contains(item.FQID.Kind) && item.FQID.FolderType == FolderType.No) return;
            var node = nodes.Add(item.Name);
            node.Tag = item;
            foreach (var child in item.GetChildren()) Add(node.Nodes, child);
        }
    }

    /// <summary>Dialog around an ItemPickerUserControl.</summary>
    public partial class ItemPickerForm : System.Windows.Forms.Form
    {
        private readonly ItemPickerUserControl _picker = new ItemPickerUserControl { Dock = System.Windows.Forms.DockStyle.Fill };
        public ItemPickerForm()
        {
            var ok = new System.Windows.Forms.Button { Text = "OK", DialogResult = System.Windows.Forms.DialogResult.OK, Dock = System.Windows.Forms.DockStyle.Bottom };
            Controls.Add(_picker);
            Controls.Add(ok);
            AcceptButton = ok;
            _picker.IsItemVisibleEvent += e => IsItemVisibleEvent?.Invoke(e);
            _picker.SelectedItemsChanged += (s, e) => { if (AutoAccept && SelectedItem != null) DialogResult = System.Windows.Forms.DialogResult.OK; };
        }
        public Guid KindFilter { get => _picker.KindFilter.FirstOrDefault(); set => _picker.KindFilter = value == Guid.Empty ? new List<Guid>() : new List<Guid> { value }; }
        public Admin.Category CategoryFilter { get => _picker.CategoryFilter; set => _picker.CategoryFilter = value; }
        public bool AutoAccept { get; set; }
        public bool ShowDisabledItems { get => _picker.ShowDisabledItems; set => _picker.ShowDisabledItems = value; }
        public bool SingleSelect { get => _picker.SingleSelect; set => _picker.SingleSelect = value; }
        public event IsItemVisibleHandler IsItemVisibleEvent;
        public void Init(List<Item> items) { _picker.ItemsToSelectFrom = items; }
        public Item SelectedItem => _picker.SelectedItem;
        public List<Item> SelectedItems => _picker.SelectedItems;
    }
}

namespace VideoOS.Platform.UI.Controls
{
    public class VideoOSDialog : Window { }
    public partial class VideoOSDialogActionButtonPrimary : Button { }
    public class VideoOSDialogActionButtonSecondary : Button { }
    public partial class VideoOSDialogActionButtonText : Button { }
    public class VideoOSButtonTransparentSmall : Button { }
    public class VideoOSCheckBoxMedium : CheckBox { }
    public class VideoOSDropDownBorderlessSmall : ComboBox { }
    public class VideoOSProgressBar : ProgressBar { }
    public class VideoOSTextBlockBody : TextBlock { }
    public class VideoOSTextBlockBody1 : TextBlock { }
    public class VideoOSTextBlockBody2 : TextBlock { }
    public class VideoOSTextBoxMedium : TextBox { }

    public class VideoOSInlineMessageInformationSmall : ContentControl
    {
        public string Text { get => Content as string; set => Content = value; }
    }

    public class VideoOSTableTimestampColumn : DataGridTextColumn { }

    /// <summary>A table whose rows can be marked (checked) apart from being selected.</summary>
    public partial class VideoOSTable : DataGrid
    {
        private readonly List<object> _marked = new List<object>();
        public event RoutedEventHandler MarkedItemsChanged;
        public IList MarkedItems => _marked.ToList();

        public void Mark(IList items)
        {
            _marked.Clear();
            if (items != null) _marked.AddRange(items.Cast<object>());
            MarkedItemsChanged?.Invoke(this, new RoutedEventArgs());
        }

        public void Select(IList items)
        {
            SelectedItems.Clear();
            if (items != null) foreach (var i in items) SelectedItems.Add(i);
        }
    }

    public abstract class VideoOSIconSourceBase { }

    /// <summary>Message box with the host's buttons; shown as a plain WPF message box.</summary>
    public static partial class VideoOSMessageBox
    {
        [Flags] public enum Buttons { OK = 1, Cancel = 2, OKCancel = OK | Cancel, Yes = 4, No = 8, YesNo = Yes | No, YesNoCancel = Yes | No | Cancel }
        public enum ResultButtons { None, OK, Cancel, Yes, No }
        public enum ButtonAppearances { Default, Primary, Red }

        public partial class Options
        {
            public ButtonAppearances OKButtonAppearance { get; set; }
            public string RememberChoiceText { get; set; }
        }

        public class Result
        {
            public ResultButtons Button { get; set; }
            public bool RememberChoice { get; set; }
        }

        public static Result Show(Window owner, string title, string header, string message, Buttons buttons,
            ResultButtons defaultButton, VideoOSIconSourceBase icon, bool showRememberChoiceCheckBox, Options options)
        {
            var wpfButtons = buttons == Buttons.OK ? MessageBoxButton.OK
                : buttons == Buttons.OKCancel ? MessageBoxButton.OKCancel
                : buttons == Buttons.YesNo ? MessageBoxButton.YesNo : MessageBoxButton.YesNoCancel;
            var text = string.IsNullOrEmpty(header) ? message : header + Environment.NewLine + message;
            var r = owner == null ? MessageBox.Show(text, title, wpfButtons) : MessageBox.Show(owner, text, title, wpfButtons);
            var button = r == MessageBoxResult.OK ? ResultButtons.OK : r == MessageBoxResult.Cancel ? ResultButtons.Cancel
                : r == MessageBoxResult.Yes ? ResultButtons.Yes : r == MessageBoxResult.No ? ResultButtons.No : ResultButtons.None;
            // RememberChoice is never set here. The default button, icon, remember-choice check
            // box and options are ignored, because a plain WPF message box has none of these. Any
            // Buttons value other than OK, OKCancel or YesNo is shown as Yes/No/Cancel.
            return new Result { Button = button };
        }
    }
}
