// Stands in for DevExpress.XtraEditors.Repository and DevExpress.Utils.Menu: editor settings shared by
// standalone editors, grid cells and bar items; menus built into WinForms ToolStrip items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class MaskProperties
    {
        public string EditMask { get; set; } = "";
        public DevExpress.XtraEditors.Mask.MaskType MaskType { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
    }

    /// <summary>Settings of one kind of editor; each setter tells the owning editor to apply them.</summary>
    public class RepositoryItem : Component, ISupportInitialize, ICloneable
    {
        bool _readOnly;
        public event EventHandler Changed;
        internal BaseEdit OwnerEdit { get; set; }
        /// <summary>The repository item an editor's settings were copied from (a bar item's or a grid column's).</summary>
        internal RepositoryItem Source;
        /// <summary>
        /// Only setters that call OnChanged notify the owning editor. Auto-properties such as
        /// NullText, AutoHeight or BorderStyle change silently here, unlike DevExpress, whose
        /// editors pick up any property change.
        /// </summary>
        protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public bool IsDisposed { get; private set; }
        protected override void Dispose(bool disposing) { IsDisposed = true; base.Dispose(disposing); }
        public string Name { get; set; } = "";
        public AppearanceObject Appearance { get; private set; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; private set; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; private set; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; private set; } = new AppearanceObject();
        public bool ReadOnly { get => _readOnly; set { _readOnly = value; OnChanged(); } }
        public bool AutoHeight { get; set; } = true;
        public bool AllowFocused { get; set; } = true;
        public object Tag { get; set; }
        public string NullText { get; set; } = "";
        public ExceptionMode ExceptionMode { get; set; }
        public FormatInfo DisplayFormat { get; private set; } = new FormatInfo();
        public FormatInfo EditFormat { get; private set; } = new FormatInfo();
        public BorderStyles BorderStyle { get; set; }

        public event EventHandler EditValueChanged;
        internal void RaiseEditValueChanged(object sender) => EditValueChanged?.Invoke(sender, EventArgs.Empty);

        public virtual string FormatValue(object value) => value == null || value is DBNull ? "" : DisplayFormat.GetDisplayText(value);

        /// <summary>A new editor of this kind that uses a copy of these settings (grid cells and bar items use it).</summary>
        public virtual BaseEdit CreateEditor() => new TextEdit();
        public BaseEdit CreateEditorWithSettings()
        {
            var edit = CreateEditor();
            edit.Properties.Assign(this);
            edit.Properties.Source = this;
            return edit;
        }
        /// <summary>Copies the settings (not the events' owner) from another item of the same kind.</summary>
        public virtual void Assign(RepositoryItem item)
        {
            if (item == null || item == this) return;
            foreach (var p in GetType().GetProperties())
            {
                if (!p.CanRead || p.DeclaringType == typeof(Component) || p.GetIndexParameters().Length > 0) continue;
                if (!p.DeclaringType.IsAssignableFrom(item.GetType())) continue;
                var v = p.GetValue(item);
                if (p.CanWrite && p.GetSetMethod() != null) p.SetValue(this, v);
                else if (v is IList src && p.GetValue(this) is IList dst && !dst.IsReadOnly) { dst.Clear(); foreach (var o in src) dst.Add(o); }
            }
            CopyEvents(item);
            OnChanged();
        }
        protected virtual void CopyEvents(RepositoryItem item) { EditValueChanged = item.EditValueChanged; }

        public virtual object Clone()
        {
            var copy = (RepositoryItem)Activator.CreateInstance(GetType());
            copy.Assign(this);
            return copy;
        }
        /// <summary>
        /// BeginUpdate and BeginInit hold nothing back: each setter still raises Changed at once,
        /// and EndUpdate or EndInit raises it once more. DevExpress batches the changes until the
        /// matching end call.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { OnChanged(); }
        public void BeginUpdate() { }
        public void EndUpdate() { OnChanged(); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        int _maxLength;
        char _passwordChar;
        bool _useSystemPasswordChar;
        public int MaxLength { get => _maxLength; set { _maxLength = value; OnChanged(); } }
        public char PasswordChar { get => _passwordChar; set { _passwordChar = value; OnChanged(); } }
        public bool UseSystemPasswordChar { get => _useSystemPasswordChar; set { _useSystemPasswordChar = value; OnChanged(); } }
        public MaskProperties Mask { get; private set; } = new MaskProperties();
        public CharacterCasing CharacterCasing { get; set; }
        public bool AllowNullInput { get; set; }
        public override BaseEdit CreateEditor() => new TextEdit();

        public event BeforeShowMenuEventHandler BeforeShowMenu;
        internal void RaiseBeforeShowMenu(object sender, BeforeShowMenuEventArgs e) => BeforeShowMenu?.Invoke(sender, e);
        protected override void CopyEvents(RepositoryItem item)
        {
            base.CopyEvents(item);
            if (item is RepositoryItemTextEdit t) BeforeShowMenu = t.BeforeShowMenu;
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public ScrollBars ScrollBars { get; set; }
        public bool WordWrap { get; set; } = true;
        public override BaseEdit CreateEditor() => new MemoEdit();
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles _style;
        public EditorButtonCollection Buttons { get; private set; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get => _style; set { _style = value; OnChanged(); } }
        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;
        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) => ButtonClick?.Invoke(sender, e);
        internal void RaiseButtonPressed(object sender, ButtonPressedEventArgs e) => ButtonPressed?.Invoke(sender, e);
        public override BaseEdit CreateEditor() => new ButtonEdit();
        protected override void CopyEvents(RepositoryItem item)
        {
            base.CopyEvents(item);
            if (item is RepositoryItemButtonEdit b) { ButtonClick = b.ButtonClick; ButtonPressed = b.ButtonPressed; }
        }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public event EventHandler Popup;
        public event CloseUpEventHandler CloseUp;
        public event EventHandler SelectedIndexChanged;
        internal void RaisePopup(object sender) => Popup?.Invoke(sender, EventArgs.Empty);
        internal void RaiseCloseUp(object sender, CloseUpEventArgs e) => CloseUp?.Invoke(sender, e);
        internal void RaiseSelectedIndexChanged(object sender) => SelectedIndexChanged?.Invoke(sender, EventArgs.Empty);
        public bool ShowDropDown { get; set; } = true;
        protected override void CopyEvents(RepositoryItem item)
        {
            base.CopyEvents(item);
            if (item is RepositoryItemPopupBase p) { Popup = p.Popup; CloseUp = p.CloseUp; SelectedIndexChanged = p.SelectedIndexChanged; }
        }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public RepositoryItemComboBox() { Buttons.Add(new EditorButton(ButtonPredefines.Combo)); }
        public ComboBoxItemCollection Items { get; private set; } = new ComboBoxItemCollection();
        public bool Sorted { get; set; }
        public int DropDownRows { get; set; } = 7;
        public bool AutoComplete { get; set; } = true;
        public event EventHandler SelectedValueChanged { add => SelectedIndexChanged += value; remove => SelectedIndexChanged -= value; }
        public override BaseEdit CreateEditor() => new ComboBoxEdit();
    }

    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        public new ImageComboBoxItem this[int index] => (ImageComboBoxItem)List[index];
        public void AddRange(ImageComboBoxItem[] items) { foreach (var i in items) List.Add(i); }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public new ImageComboBoxItemCollection Items { get; private set; } = new ImageComboBoxItemCollection();
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public override string FormatValue(object value)
        {
            foreach (ImageComboBoxItem i in Items) if (Equals(i.Value, value)) return i.Description;
            return base.FormatValue(value);
        }
        public override BaseEdit CreateEditor() => new ImageComboBoxEdit();
    }

    public partial class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupBase
    {
        public List<CheckedListBoxItem> Items { get; } = new List<CheckedListBoxItem>();
        public char SeparatorChar { get; set; } = ',';
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public override BaseEdit CreateEditor() => new CheckedComboBoxEdit();
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public bool SingleClick { get; set; }
        public string Caption { get; set; }
        public Image Image { get; set; }
        public event OpenLinkEventHandler OpenLink;
        internal void RaiseOpenLink(object sender, OpenLinkEventArgs e) => OpenLink?.Invoke(sender, e);
        public override BaseEdit CreateEditor() => new HyperLinkEdit();
        protected override void CopyEvents(RepositoryItem item)
        {
            base.CopyEvents(item);
            if (item is RepositoryItemHyperLinkEdit h) OpenLink = h.OpenLink;
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public decimal Increment { get; set; } = 1;
        public bool IsFloatValue { get; set; } = true;
        public override BaseEdit CreateEditor() => new SpinEdit();
    }

    public partial class RepositoryItemCheckEdit : RepositoryItem
    {
        string _caption = "";
        object _checked = true, _unchecked = false;
        public string Caption { get => _caption; set { _caption = value; OnChanged(); } }
        public object ValueChecked { get => _checked; set { _checked = value; OnChanged(); } }
        public object ValueUnchecked { get => _unchecked; set { _unchecked = value; OnChanged(); } }
        public object ValueGrayed { get; set; }
        public bool AllowGrayed { get; set; }
        public CheckBoxOptions CheckBoxOptions { get; } = new CheckBoxOptions();
        public CheckBoxStyle CheckStyle { get; set; }
        public Image ImageChecked { get; set; }
        public Image ImageUnchecked { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public event EventHandler CheckedChanged;
        public override BaseEdit CreateEditor() => new CheckEdit();
    }

    public class RepositoryItemToggleSwitch : RepositoryItemCheckEdit
    {
        public string OnText { get; set; } = "On";
        public string OffText { get; set; } = "Off";
        public bool ShowText { get; set; } = true;
        public override BaseEdit CreateEditor() => new ToggleSwitch();
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public PictureSizeMode SizeMode { get; set; }
        public bool ShowMenu { get; set; } = true;
        public object NullText2 { get; set; }
        public override BaseEdit CreateEditor() => new PictureEdit();
    }

    public class RepositoryItemImageEdit : RepositoryItemPictureEdit { public EditorButtonCollection Buttons { get; } = new EditorButtonCollection(); }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public bool ShowTitle { get; set; }
        public override BaseEdit CreateEditor() => new ProgressBarControl();
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItemProgressBar
    {
        public int MarqueeAnimationSpeed { get; set; } = 100;
    }

    public class RepositoryItemCollection : CollectionBase
    {
        public RepositoryItem this[int index] => (RepositoryItem)List[index];
        public int Add(RepositoryItem item) => List.Add(item);
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) List.Add(i); }
        public bool Contains(RepositoryItem item) => List.Contains(item);
        public void Remove(RepositoryItem item) => List.Remove(item);
    }

    public class PersistentRepository : Component
    {
        public RepositoryItemCollection Items { get; } = new RepositoryItemCollection();
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom, TimeSpan }
}

namespace DevExpress.Utils.Menu
{
    /// <summary>A menu entry; turned into a ToolStripMenuItem when the menu is shown.</summary>
    public class DXMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) { Caption = caption; Click += click; }
        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click) { Image = image; }
        public string Caption { get; set; }
        public bool BeginGroup { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public Image Image { get; set; }
        public Image ImageOptions2 { get; set; }
        public Keys Shortcut { get; set; }
        public event EventHandler Click;
        public void GenerateClickEvent() => Click?.Invoke(this, EventArgs.Empty);

        internal virtual ToolStripItem ToToolStrip()
        {
            var mi = new ToolStripMenuItem(Caption, Image) { Enabled = Enabled, Tag = this };
            mi.Click += (s, e) => GenerateClickEvent();
            return mi;
        }
    }

    public class DXMenuCheckItem : DXMenuItem
    {
        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption) : base(caption) { }
        public DXMenuCheckItem(string caption, bool check) : base(caption) { Checked = check; }
        public bool Checked { get; set; }
        public event EventHandler CheckedChanged;
        internal override ToolStripItem ToToolStrip()
        {
            var mi = (ToolStripMenuItem)base.ToToolStrip();
            mi.Checked = Checked;
            mi.Click += (s, e) => { Checked = !Checked; CheckedChanged?.Invoke(this, EventArgs.Empty); };
            return mi;
        }
    }

    public class DXMenuItemCollection : CollectionBase
    {
        public DXMenuItem this[int index] => (DXMenuItem)List[index];
        public int Add(DXMenuItem item) => List.Add(item);
        public void Insert(int index, DXMenuItem item) => List.Insert(index, item);
        public void Remove(DXMenuItem item) => List.Remove(item);
        public int IndexOf(DXMenuItem item) => List.IndexOf(item);
        public bool Contains(DXMenuItem item) => List.Contains(item);
    }

    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() { }
        public DXSubMenuItem(string caption) : base(caption) { }
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
        public event EventHandler BeforePopup;
        internal void RaiseBeforePopup() => BeforePopup?.Invoke(this, EventArgs.Empty);

        internal override ToolStripItem ToToolStrip()
        {
            var mi = new ToolStripMenuItem(Caption, Image) { Enabled = Enabled, Tag = this };
            FillTo(mi.DropDownItems);
            return mi;
        }
        /// <summary>Adds the visible items, with separators where a group begins.</summary>
        public void FillTo(ToolStripItemCollection target)
        {
            // BeforePopup fires whenever the outer menu is built, because submenus are filled
            // eagerly here. So it runs on each show of the outer menu even if this submenu is
            // never opened, while DevExpress raises it as the submenu opens.
            RaiseBeforePopup();
            foreach (DXMenuItem i in Items)
            {
                if (!i.Visible) continue;
                if (i.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(i.ToToolStrip());
            }
        }
    }

    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu() { }
        /// <summary>Shows the menu as a context menu at the point of the control.</summary>
        public void ShowPopup(Control control, Point point)
        {
            var strip = new ContextMenuStrip();
            FillTo(strip.Items);
            strip.Show(control, point);
        }
    }
}
