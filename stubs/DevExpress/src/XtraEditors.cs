// Stands in for DevExpress.XtraEditors: each editor is a plain WinForms control of the closest kind
// (XtraForm as Form, SimpleButton as Button, TextEdit over a TextBox, ComboBoxEdit over a ComboBox ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum SplitFixedPanel { None, Panel1, Panel2 }
    public enum SplitCollapsePanel { None, Panel1, Panel2 }
    public enum NavigatorButtonsTextLocation { None, Center, Begin, End }

    public class XtraForm : Form
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public FormIconOptions IconOptions { get; } = new FormIconOptions();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool AllowFormSkin { get; set; } = true;
    }

    public partial class FormIconOptions
    {
        public Image Image { get; set; }
        public SvgImage SvgImage { get; set; }
        public bool ShowIcon { get; set; } = true;
    }

    public class XtraUserControl : UserControl
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    /// <summary>Image of a button or item: a bitmap, or a vector image with the bitmap it carries.</summary>
    public class ImageOptions
    {
        public event EventHandler Changed;
        Image _image;
        SvgImage _svg;
        public Image Image { get => _image ?? _svg?.Image; set { _image = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public SvgImage SvgImage { get => _svg; set { _svg = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Size SvgImageSize { get; set; }
        public Padding Padding { get; set; }
        public ImageLocation Location { get; set; }
        public int ImageIndex { get; set; } = -1;
        public object ImageList { get; set; }
        public Image LargeImage { get; set; }
        public int LargeImageIndex { get; set; } = -1;
        public Image ImageChecked { get; set; }
        public Image ImageUnchecked { get; set; }
        public bool AllowGlyphSkinning { get; set; }
    }
    public class SimpleButtonImageOptions : ImageOptions { }

    public class SimpleButton : Button
    {
        ImageLocation _location;
        public SimpleButton()
        {
            ImageOptions.Changed += (s, e) => { base.Image = ImageOptions.Image; ApplyLocation(); };
            UseVisualStyleBackColor = true;
        }
        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public DefaultBoolean ShowFocusRectangle { get; set; }
        /// <summary>
        /// AllowFocus is stored but never read, so the button still takes focus, unlike DevExpress,
        /// where false keeps the button from receiving focus.
        /// </summary>
        public bool AllowFocus { get; set; } = true;
        public BorderStyles ButtonStyle { get; set; }
        public new Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public ImageLocation ImageLocation { get => _location; set { _location = value; ApplyLocation(); } }
        void ApplyLocation()
        {
            var loc = _location != ImageLocation.Default ? _location : ImageOptions.Location;
            switch (loc)
            {
                case ImageLocation.MiddleCenter: ImageAlign = ContentAlignment.MiddleCenter; TextImageRelation = TextImageRelation.Overlay; break;
                case ImageLocation.TopLeft: ImageAlign = ContentAlignment.TopLeft; TextImageRelation = TextImageRelation.ImageBeforeText; break;
                default: ImageAlign = ContentAlignment.MiddleLeft; TextImageRelation = base.Image != null ? TextImageRelation.ImageBeforeText : TextImageRelation.Overlay; break;
            }
        }
    }

    /// <summary>A button that stays pressed: clicking toggles Checked.</summary>
    public class CheckButton : SimpleButton
    {
        bool _checked;
        public event EventHandler CheckedChanged;
        public bool Checked
        {
            get => _checked;
            set { if (_checked == value) return; _checked = value; FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard; CheckedChanged?.Invoke(this, EventArgs.Empty); }
        }
        /// <summary>
        /// GroupIndex is stored but never read, so check buttons that share a value do not uncheck
        /// one another, unlike DevExpress, where buttons with the same GroupIndex act as a radio
        /// group.
        /// </summary>
        public object GroupIndex { get; set; }
        public void Toggle() => Checked = !Checked;
        protected override void OnClick(EventArgs e) { Toggle(); base.OnClick(e); }
    }

    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; Appearance.Changed += (s, e) => ApplyAppearance(); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LabelAutoSizeMode AutoSizeMode { get; set; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        /// <summary>
        /// AllowHtmlString is stored but never read, so any tags in Text show as literal
        /// characters, unlike DevExpress, where true renders the supported HTML tags as formatting.
        /// </summary>
        public bool AllowHtmlString { get; set; }
        public BorderStyles BorderStyle2 { get; set; }
        public ToolTipController ToolTipController { get; set; }
        void ApplyAppearance()
        {
            if (Appearance.Options.UseFont) Font = Appearance.Font;
            if (Appearance.Options.UseForeColor) ForeColor = Appearance.ForeColor;
            if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor;
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public BorderStyles BorderStyle2 { get; set; }
        public new BorderStyles BorderStyle { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A captioned box; its custom header buttons sit at the top right and raise CustomButtonClick.</summary>
    public class GroupControl : GroupBox, ISupportInitialize
    {
        readonly FlowLayoutPanel _headerButtons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Anchor = AnchorStyles.Top | AnchorStyles.Right, Padding = Padding.Empty, Margin = Padding.Empty };
        public GroupControl()
        {
            AppearanceCaption.Changed += (s, e) => { if (AppearanceCaption.Options.UseFont) Font = AppearanceCaption.Font; };
            CustomHeaderButtons = new GroupBoxButtonCollection(this);
        }
        public GroupBoxButtonCollection CustomHeaderButtons { get; }
        public event DevExpress.XtraBars.Docking2010.BaseButtonEventHandler CustomButtonClick;
        public event DevExpress.XtraBars.Docking2010.BaseButtonEventHandler CustomButtonChecked;
        internal void ShowHeaderButtons()
        {
            _headerButtons.Controls.Clear();
            foreach (var b in CustomHeaderButtons.Where(b => b.Visible))
            {
                var btn = new Button { Text = b.Image == null ? b.Caption : "", Image = b.Image, AutoSize = true, Height = 18, Enabled = b.Enabled, FlatStyle = FlatStyle.Flat, Margin = new Padding(1) };
                new ToolTip().SetToolTip(btn, b.ToolTip ?? b.Caption);
                btn.Click += (s, e) =>
                {
                    if (b.Style == DevExpress.XtraBars.Docking2010.ButtonStyle.CheckButton) { b.Checked = !b.Checked; CustomButtonChecked?.Invoke(this, new DevExpress.XtraBars.Docking2010.BaseButtonEventArgs(b)); }
                    CustomButtonClick?.Invoke(this, new DevExpress.XtraBars.Docking2010.BaseButtonEventArgs(b));
                };
                _headerButtons.Controls.Add(btn);
            }
            if (_headerButtons.Parent == null) Controls.Add(_headerButtons);
            _headerButtons.Location = new Point(Width - _headerButtons.PreferredSize.Width - 4, 0);
            _headerButtons.BringToFront();
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public string CaptionImage { get; set; }
        public ImageOptions CaptionImageOptions { get; } = new ImageOptions();
        public DevExpress.Utils.GroupElementLocation CustomHeaderButtonsLocation { get; set; }
        public bool ShowCaption { get; set; } = true;
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class GroupBoxButtonCollection : List<DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton>
    {
        readonly GroupControl _owner;
        internal GroupBoxButtonCollection(GroupControl owner) { _owner = owner; }
        public new void Add(DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton b) { base.Add(b); _owner.ShowHeaderButtons(); }
        public void AddRange(DevExpress.XtraEditors.ButtonPanel.IBaseButton[] buttons) { foreach (var b in buttons) base.Add((DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton)b); _owner.ShowHeaderButtons(); }
    }

    /// <summary>One side of a SplitContainerControl; MinSize is the least size the splitter leaves it.</summary>
    public class SplitGroupPanel : Panel, ISupportInitialize
    {
        readonly SplitContainer _owner;
        readonly bool _first;
        internal SplitGroupPanel(SplitContainer owner, bool first) { _owner = owner; _first = first; Dock = DockStyle.Fill; }
        public int MinSize
        {
            get => _first ? _owner.Panel1MinSize : _owner.Panel2MinSize;
            set { try { if (_first) _owner.Panel1MinSize = value; else _owner.Panel2MinSize = value; } catch (InvalidOperationException) { } }
        }
        public bool ShowCaption { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Two panels side by side over a SplitContainer.</summary>
    public class SplitContainerControl : Control, ISupportInitialize
    {
        readonly SplitContainer _split = new SplitContainer { Dock = DockStyle.Fill };
        SplitFixedPanel _fixed = SplitFixedPanel.Panel1;
        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel(_split, true);
            Panel2 = new SplitGroupPanel(_split, false);
            _split.Panel1.Controls.Add(Panel1);
            _split.Panel2.Controls.Add(Panel2);
            _split.SplitterMoved += (s, e) => SplitterPositionChanged?.Invoke(this, EventArgs.Empty);
            Controls.Add(_split);
            Size = new Size(300, 200);
        }
        public SplitGroupPanel Panel1 { get; }
        public SplitGroupPanel Panel2 { get; }
        public event EventHandler SplitterPositionChanged;
        public bool Horizontal { get => _split.Orientation == Orientation.Vertical; set => _split.Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        public SplitFixedPanel FixedPanel
        {
            get => _fixed;
            set { _fixed = value; _split.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1 : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None; }
        }
        public SplitCollapsePanel CollapsePanel { get; set; }
        /// <summary>The size of the fixed panel (Panel2 when it is the fixed one).</summary>
        public int SplitterPosition
        {
            get => _fixed == SplitFixedPanel.Panel2 ? (Horizontal ? _split.Width : _split.Height) - _split.SplitterDistance - _split.SplitterWidth : _split.SplitterDistance;
            set
            {
                var d = _fixed == SplitFixedPanel.Panel2 ? (Horizontal ? _split.Width : _split.Height) - value - _split.SplitterWidth : value;
                try { if (d > 0) _split.SplitterDistance = d; } catch (Exception) { }
            }
        }
        public bool Collapsed
        {
            get => CollapsePanel == SplitCollapsePanel.Panel1 ? _split.Panel1Collapsed : _split.Panel2Collapsed;
            set { if (CollapsePanel == SplitCollapsePanel.Panel1) _split.Panel1Collapsed = value; else _split.Panel2Collapsed = value; }
        }
        public SplitPanelVisibility PanelVisibility
        {
            get => _split.Panel1Collapsed ? SplitPanelVisibility.Panel2 : _split.Panel2Collapsed ? SplitPanelVisibility.Panel1 : SplitPanelVisibility.Both;
            set { _split.Panel1Collapsed = value == SplitPanelVisibility.Panel2; _split.Panel2Collapsed = value == SplitPanelVisibility.Panel1; }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }

    public partial class MarqueeProgressBarControl : ProgressBar, ISupportInitialize
    {
        public MarqueeProgressBarControl() { Style = ProgressBarStyle.Marquee; }
        public RepositoryItemMarqueeProgressBar Properties { get; } = new RepositoryItemMarqueeProgressBar();
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>
    /// Every overload goes straight to the plain WinForms MessageBox, and AllowCustomLookAndFeel is
    /// never read, unlike DevExpress, which shows its own skinned dialog.
    /// </summary>
    public static class XtraMessageBox
    {
        public static bool AllowCustomLookAndFeel { get; set; }
        public static DialogResult Show(string text) => MessageBox.Show(text);
        public static DialogResult Show(string text, string caption) => MessageBox.Show(text, caption);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text, caption, buttons);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(text, caption, buttons, icon, defaultButton);
        public static DialogResult Show(IWin32Window owner, string text) => MessageBox.Show(owner, text);
        public static DialogResult Show(IWin32Window owner, string text, string caption) => MessageBox.Show(owner, text, caption);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(owner, text, caption, buttons);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text, caption, buttons, icon);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
    }

    // ---------------------------------------------------------------- editors

    /// <summary>
    /// Base of the editors: a plain control that hosts one WinForms control (TextBox, ComboBox,
    /// CheckBox ...) and forwards its input events, with the value under EditValue.
    /// </summary>
    public class BaseEdit : Control, ISupportInitialize
    {
        readonly RepositoryItem _properties;
        Control _inner;
        object _editValue;
        internal bool Updating;

        public BaseEdit()
        {
            _properties = CreateRepositoryItem();
            _properties.OwnerEdit = this;
            _properties.Changed += (s, e) => ApplyProperties();
            SetStyle(ControlStyles.Selectable, false);
            Size = new Size(100, 20);
        }

        protected virtual RepositoryItem CreateRepositoryItem() => new RepositoryItem();
        protected virtual Control CreateInner() => null;

        /// <summary>The hosted WinForms control, made on first use.</summary>
        protected Control Inner
        {
            get
            {
                if (_inner == null)
                {
                    _inner = CreateInner();
                    if (_inner != null)
                    {
                        _inner.Dock = DockStyle.Fill;
                        Hook(_inner);
                        Controls.Add(_inner);
                        ApplyProperties();
                    }
                }
                return _inner;
            }
        }

        void Hook(Control c)
        {
            c.KeyDown += (s, e) => OnKeyDown(e);
            c.KeyUp += (s, e) => OnKeyUp(e);
            c.KeyPress += (s, e) => OnKeyPress(e);
            c.Click += (s, e) => OnClick(e);
            c.DoubleClick += (s, e) => OnDoubleClick(e);
            c.MouseDown += (s, e) => OnMouseDown(e);
            c.MouseUp += (s, e) => OnMouseUp(e);
            c.MouseMove += (s, e) => OnMouseMove(e);
            c.MouseEnter += (s, e) => OnMouseEnter(e);
            c.MouseLeave += (s, e) => OnMouseLeave(e);
            c.TextChanged += (s, e) => { if (!Updating) OnInnerTextChanged(); };
        }

        protected override void OnCreateControl() { _ = Inner; base.OnCreateControl(); }

        public RepositoryItem Properties => _properties;
        public AppearanceObject Appearance => _properties.Appearance;
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public ToolTipController ToolTipController { get; set; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public bool IsModified { get; set; }
        /// <summary>
        /// ErrorText is only stored here, so setting it shows nothing, unlike DevExpress, where a
        /// non-empty ErrorText puts an error icon with that text beside the editor.
        /// </summary>
        public string ErrorText { get; set; }
        public bool ReadOnly { get => _properties.ReadOnly; set => _properties.ReadOnly = value; }
        /// <summary>
        /// EnterMoveNextControl is stored but never read, so Enter does not move focus, unlike
        /// DevExpress, where true sends focus to the next control in tab order.
        /// </summary>
        public bool EnterMoveNextControl { get; set; }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;

        /// <summary>The value; editors that show text keep it in step with Text.</summary>
        public virtual object EditValue
        {
            get => _editValue;
            set
            {
                if (Equals(_editValue, value)) return;
                var ch = new ChangingEventArgs(_editValue, value);
                EditValueChanging?.Invoke(this, ch);
                if (ch.Cancel) return;
                _editValue = value;
                Updating = true;
                try { ShowValue(value); } finally { Updating = false; }
                IsModified = true;
                OnEditValueChanged();
            }
        }
        internal object RawValue { get => _editValue; set => _editValue = value; }

        protected virtual void ShowValue(object value) { if (Inner != null) Inner.Text = Properties.FormatValue(value); }
        protected virtual void OnInnerTextChanged() { EditValue = Inner.Text; OnTextChanged(EventArgs.Empty); }
        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            _properties.RaiseEditValueChanged(this);
        }

        public override string Text
        {
            get => Inner != null ? Inner.Text : base.Text;
            set { if (Inner != null) EditValue = value; else base.Text = value; }
        }

        /// <summary>Pushes the repository settings into the hosted control.</summary>
        protected internal virtual void ApplyProperties()
        {
            if (_inner == null) return;
            if (_properties.Appearance.Options.UseFont) _inner.Font = _properties.Appearance.Font;
            if (_properties.Appearance.Options.UseForeColor) _inner.ForeColor = _properties.Appearance.ForeColor;
            if (_properties.Appearance.Options.UseBackColor) _inner.BackColor = _properties.Appearance.BackColor;
        }

        /// <summary>
        /// This stub always returns true without running any validation or raising Validating,
        /// unlike DevExpress, where DoValidate validates the editor and returns false when that
        /// fails.
        /// </summary>
        public bool DoValidate() => true;
        public virtual void SelectAll() { }
        public new bool Focus() => Inner != null ? Inner.Focus() : base.Focus();
        public void BeginInit() { }
        public void EndInit() { ApplyProperties(); }
    }

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; }
        public object NewValue { get; set; }
    }
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class TextEdit : BaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();
        protected override Control CreateInner() => new TextBox();
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;
        public TextBox TextBox => Inner as TextBox;
        public override void SelectAll() => TextBox?.SelectAll();
        public int SelectionStart { get => TextBox?.SelectionStart ?? 0; set { if (TextBox != null) TextBox.SelectionStart = value; } }
        public int SelectionLength { get => TextBox?.SelectionLength ?? 0; set { if (TextBox != null) TextBox.SelectionLength = value; } }
        public string SelectedText { get => TextBox?.SelectedText ?? ""; set { if (TextBox != null) TextBox.SelectedText = value; } }
        public void DeselectAll() => TextBox?.DeselectAll();

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (TextBox != null) TextBox.ContextMenuStrip = BuildMenu();
        }

        /// <summary>The Cut/Copy/Paste menu, built each time so BeforeShowMenu handlers can change it.</summary>
        ContextMenuStrip BuildMenu()
        {
            var strip = new ContextMenuStrip();
            strip.Opening += (s, e) =>
            {
                var menu = new DevExpress.Utils.Menu.DXPopupMenu();
                menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Cut", (o, a) => TextBox.Cut()) { Tag = StringId.TextEditMenuCut });
                menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Copy", (o, a) => TextBox.Copy()) { Tag = StringId.TextEditMenuCopy });
                menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Paste", (o, a) => TextBox.Paste()) { Tag = StringId.TextEditMenuPaste });
                menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Select All", (o, a) => TextBox.SelectAll()) { Tag = StringId.TextEditMenuSelectAll });
                Properties.RaiseBeforeShowMenu(this, new BeforeShowMenuEventArgs(menu, PointToClient(MousePosition)));
                strip.Items.Clear();
                menu.FillTo(strip.Items);
                e.Cancel = strip.Items.Count == 0;
            };
            return strip;
        }

        protected internal override void ApplyProperties()
        {
            base.ApplyProperties();
            if (TextBox == null) return;
            var p = Properties;
            // A MaxLength of 0 or less becomes the TextBox default of 32767 characters here,
            // unlike DevExpress, where 0 means no length limit.
            TextBox.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
            TextBox.PasswordChar = p.PasswordChar;
            TextBox.UseSystemPasswordChar = p.UseSystemPasswordChar;
            TextBox.ReadOnly = p.ReadOnly;
            if (p.Appearance.TextOptions.HAlignment == HorzAlignment.Far) TextBox.TextAlign = HorizontalAlignment.Right;
            else if (p.Appearance.TextOptions.HAlignment == HorzAlignment.Center) TextBox.TextAlign = HorizontalAlignment.Center;
        }
    }

    public partial class MemoEdit : TextEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMemoEdit();
        protected override Control CreateInner() => new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true };
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
        public string[] Lines { get => TextBox.Lines; set => TextBox.Lines = value; }
    }

    /// <summary>A text box with the editor buttons on its right; pressing one raises ButtonClick and ButtonPressed.</summary>
    public class ButtonEdit : TextEdit
    {
        readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
        public ButtonEdit() { Controls.Add(_buttons); }
        public event ButtonPressedEventHandler ButtonClick { add => Properties.ButtonClick += value; remove => Properties.ButtonClick -= value; }
        protected internal override void ApplyProperties()
        {
            base.ApplyProperties();
            _buttons.Controls.Clear();
            foreach (EditorButton b in Properties.Buttons)
            {
                if (!b.Visible) continue;
                // Each visible button is fixed at 22 pixels and docked right, so
                // EditorButton.Width and IsLeft are ignored, unlike DevExpress, which sizes
                // buttons by Width and puts IsLeft buttons on the left edge.
                var btn = new Button { Text = b.Caption ?? (b.Kind == ButtonPredefines.Ellipsis ? "..." : b.Kind == ButtonPredefines.Combo ? "v" : ""), Width = 22, Dock = DockStyle.Right, Enabled = b.Enabled, Tag = b, Margin = Padding.Empty, Image = b.ImageOptions.Image };
                btn.Click += (s, e) => PerformClick(b);
                _buttons.Controls.Add(btn);
            }
        }
        /// <summary>
        /// ButtonPressed and ButtonClick are both raised at once on click, ButtonPressed first,
        /// unlike DevExpress, which raises ButtonPressed when the button is pressed and ButtonClick
        /// when it is released.
        /// </summary>
        public void PerformClick(EditorButton button)
        {
            Properties.RaiseButtonPressed(this, new ButtonPressedEventArgs(button));
            Properties.RaiseButtonClick(this, new ButtonPressedEventArgs(button));
        }
    }

    public class PopupBaseEdit : ButtonEdit
    {
        /// <summary>
        /// ShowPopup and ClosePopup do nothing in this base class, so IsPopupOpen stays false
        /// unless a subclass sets it, unlike DevExpress, where they open and close the editor's
        /// drop-down.
        /// </summary>
        public virtual void ShowPopup() { }
        public virtual void ClosePopup() { }
        public bool IsPopupOpen { get; protected set; }
    }

    /// <summary>A drop-down list over a ComboBox; the list is Properties.Items.</summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemComboBox();
        protected override Control CreateInner()
        {
            var cb = new ComboBox();
            cb.DropDown += (s, e) => { Fill(); IsPopupOpen = true; Properties.RaisePopup(this); };
            cb.DropDownClosed += (s, e) => { IsPopupOpen = false; Properties.RaiseCloseUp(this, new CloseUpEventArgs(cb.SelectedItem)); };
            cb.SelectedIndexChanged += (s, e) => { if (!Updating) { EditValue = cb.SelectedItem; SelectedIndexChanged?.Invoke(this, EventArgs.Empty); Properties.RaiseSelectedIndexChanged(this); } };
            return cb;
        }
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;
        ComboBox Combo => (ComboBox)Inner;
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged { add => SelectedIndexChanged += value; remove => SelectedIndexChanged -= value; }

        void Fill()
        {
            Updating = true;
            try
            {
                var text = Combo.Text;
                // items added to the repository item after this editor was made (e.g. a bar's combo filled later)
                if (Properties.Source is RepositoryItemComboBox source)
                {
                    Properties.Items.Clear();
                    Properties.Items.AddRange(source.Items);
                }
                Combo.Items.Clear();
                foreach (var o in Properties.Items) Combo.Items.Add(o);
                var i = Properties.Items.IndexOf(RawValue);
                if (i >= 0) Combo.SelectedIndex = i; else Combo.Text = text;
            }
            finally { Updating = false; }
        }
        protected override void ShowValue(object value) { Fill(); var i = Properties.Items.IndexOf(value); if (i < 0) Combo.Text = value?.ToString() ?? ""; }
        protected internal override void ApplyProperties()
        {
            if (Inner == null) return;
            Combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            Combo.Enabled = !Properties.ReadOnly;
            if (Properties.Appearance.Options.UseFont) Combo.Font = Properties.Appearance.Font;
            Fill();
        }
        public int SelectedIndex
        {
            get => Properties.Items.IndexOf(EditValue);
            set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null;
        }
        public object SelectedItem { get => SelectedIndex >= 0 ? EditValue : null; set => EditValue = value; }
        public override void ShowPopup() { Fill(); Combo.DroppedDown = true; }
        public override void ClosePopup() => Combo.DroppedDown = false;
    }

    /// <summary>
    /// This inherits ComboBoxEdit unchanged, so EditValue becomes the selected ImageComboBoxItem
    /// itself and the list shows its Description, unlike DevExpress, where EditValue is the Value
    /// of the selected item.
    /// </summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemImageComboBox();
        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;
    }

    /// <summary>
    /// No popup is made here, so this is a text box with the repository buttons and no drop-down
    /// list of check boxes, unlike DevExpress, which shows the items with check boxes in its popup.
    /// </summary>
    public class CheckedComboBoxEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckedComboBoxEdit();
        public new RepositoryItemCheckedComboBoxEdit Properties => (RepositoryItemCheckedComboBoxEdit)base.Properties;
    }

    public class HyperLinkEdit : TextEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemHyperLinkEdit();
        public new RepositoryItemHyperLinkEdit Properties => (RepositoryItemHyperLinkEdit)base.Properties;
        protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); Properties.RaiseOpenLink(this, new OpenLinkEventArgs(EditValue)); }
    }

    /// <summary>A number box over a NumericUpDown.</summary>
    public class SpinEdit : BaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemSpinEdit();
        protected override Control CreateInner()
        {
            var n = new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue };
            n.ValueChanged += (s, e) => { if (!Updating) EditValue = n.Value; };
            return n;
        }
        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;
        NumericUpDown Num => (NumericUpDown)Inner;
        public decimal Value { get => Convert.ToDecimal(EditValue ?? 0m); set => EditValue = value; }
        protected override void ShowValue(object value) { var d = Convert.ToDecimal(value ?? 0m); Num.Value = Math.Max(Num.Minimum, Math.Min(Num.Maximum, d)); }
        protected override void OnInnerTextChanged() { }
        protected internal override void ApplyProperties()
        {
            if (Inner == null) return;
            var p = Properties;
            if (p.MinValue != 0 || p.MaxValue != 0) { Num.Minimum = p.MinValue; Num.Maximum = p.MaxValue; }
            Num.Increment = p.Increment;
            Num.DecimalPlaces = p.IsFloatValue ? 2 : 0;
            Num.ReadOnly = p.ReadOnly;
        }
    }

    /// <summary>A check box; EditValue is ValueChecked/ValueUnchecked of its properties.</summary>
    public partial class CheckEdit : BaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();
        protected override Control CreateInner()
        {
            var c = new CheckBox { AutoSize = false };
            c.CheckedChanged += (s, e) => { if (!Updating) { EditValue = c.Checked ? Properties.ValueChecked : Properties.ValueUnchecked; } };
            return c;
        }
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;
        CheckBox Box => (CheckBox)Inner;
        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;
        public bool Checked { get => Equals(EditValue, Properties.ValueChecked) || (EditValue is bool b && b); set => EditValue = value ? Properties.ValueChecked : Properties.ValueUnchecked; }
        /// <summary>
        /// Only Checked and Unchecked exist here: setting Indeterminate gives Unchecked, and the
        /// getter never returns Indeterminate, unlike DevExpress CheckEdit, which supports a grayed
        /// third state.
        /// </summary>
        public CheckState CheckState { get => Checked ? CheckState.Checked : CheckState.Unchecked; set => Checked = value == CheckState.Checked; }
        public override object EditValue { get => RawValue ?? Properties.ValueUnchecked; set => base.EditValue = value; }
        protected override void ShowValue(object value) => Box.Checked = Checked;
        protected override void OnInnerTextChanged() { }
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); CheckedChanged?.Invoke(this, EventArgs.Empty); CheckStateChanged?.Invoke(this, EventArgs.Empty); }
        public override string Text { get => Properties.Caption; set => Properties.Caption = value; }
        protected internal override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Inner == null) return;
            Box.Text = Properties.Caption;
            Box.Enabled = !Properties.ReadOnly;
            Box.Checked = Checked;
        }
    }

    /// <summary>An on/off switch over a check box; Toggled follows IsOn.</summary>
    public class ToggleSwitch : CheckEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemToggleSwitch();
        public new RepositoryItemToggleSwitch Properties => (RepositoryItemToggleSwitch)base.Properties;
        public event EventHandler Toggled;
        public bool IsOn { get => Checked; set => Checked = value; }
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); Toggled?.Invoke(this, EventArgs.Empty); }
        public void Toggle() => IsOn = !IsOn;
    }

    public class PictureEdit : BaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPictureEdit();
        protected override Control CreateInner() => new PictureBox();
        public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;
        public Image Image { get => EditValue as Image; set => EditValue = value; }
        protected override void ShowValue(object value) => ((PictureBox)Inner).Image = value as Image;
        protected override void OnInnerTextChanged() { }
        protected internal override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Inner == null) return;
            ((PictureBox)Inner).SizeMode = Properties.SizeMode == PictureSizeMode.Zoom ? PictureBoxSizeMode.Zoom
                : Properties.SizeMode == PictureSizeMode.Stretch ? PictureBoxSizeMode.StretchImage : PictureBoxSizeMode.Normal;
        }
    }

    public class ProgressBarControl : BaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemProgressBar();
        protected override Control CreateInner() => new ProgressBar();
        public new RepositoryItemProgressBar Properties => (RepositoryItemProgressBar)base.Properties;
        /// <summary>
        /// The value is clamped to a fixed 0 to 100, so the Minimum and Maximum of the repository
        /// item are never used, unlike DevExpress, where the bar's range comes from
        /// Properties.Minimum and Maximum.
        /// </summary>
        protected override void ShowValue(object value) => ((ProgressBar)Inner).Value = Math.Max(0, Math.Min(100, Convert.ToInt32(value ?? 0)));
        protected override void OnInnerTextChanged() { }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, Plus, Minus, Redo, Undo, Delete, OK, Search, Clear, DropDown }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum CheckBoxStyle { Default, Standard, Radio, Custom, SvgCheckBox1, SvgToggle1, SvgStar1 }
    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }
    public enum ExceptionMode { Default, DisplayError, ThrowException, NoAction, Ignore }
    public enum StringId { None, TextEditMenuUndo, TextEditMenuCut, TextEditMenuCopy, TextEditMenuPaste, TextEditMenuDelete, TextEditMenuSelectAll }

    public class EditorButtonImageOptions : ImageOptions { }

    /// <summary>One button of a ButtonEdit; the designer's long constructor is accepted as written.</summary>
    public class EditorButton
    {
        public EditorButton() { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        /// <summary>
        /// In this stub the appearance, hovered, pressed and disabled appearance arguments and the
        /// tool tip anchor are accepted but discarded, unlike DevExpress, which applies them to the
        /// button.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut, AppearanceObject appearance, AppearanceObject appearanceHovered,
            AppearanceObject appearancePressed, AppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor toolTipAnchor)
        {
            Kind = kind; Caption = caption; Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft;
            if (imageOptions != null) ImageOptions = imageOptions;
            Shortcut = shortcut; ToolTip = toolTip; Tag = tag; SuperTip = superTip;
        }
        /// <summary>
        /// In this stub the appearance argument and the image transparency flag are accepted but
        /// discarded.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
        {
            Kind = kind; Caption = caption; Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft;
            ImageOptions.Image = image; ImageOptions.Location = imageLocation; Shortcut = shortcut; ToolTip = toolTip; Tag = tag; SuperTip = superTip;
        }
        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = -1;
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool IsLeft { get; set; }
        public EditorButtonImageOptions ImageOptions { get; set; } = new EditorButtonImageOptions();
        public KeyShortcut Shortcut { get; set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public int Index { get; internal set; }
    }

    public class EditorButtonCollection : CollectionBase
    {
        public EditorButton this[int index] => (EditorButton)List[index];
        public int Add(EditorButton button) { button.Index = Count; return List.Add(button); }
        public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) Add(b); }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class CloseUpEventArgs : EventArgs
    {
        public CloseUpEventArgs(object value) { Value = value; AcceptValue = true; }
        public object Value { get; set; }
        public bool AcceptValue { get; set; }
    }
    public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);

    public class BeforeShowMenuEventArgs : EventArgs
    {
        public BeforeShowMenuEventArgs(DevExpress.Utils.Menu.DXPopupMenu menu, Point point) { Menu = menu; Point = point; }
        public DevExpress.Utils.Menu.DXPopupMenu Menu { get; }
        public Point Point { get; }
        public bool RestoreMenu { get; set; }
    }
    public delegate void BeforeShowMenuEventHandler(object sender, BeforeShowMenuEventArgs e);

    public class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue) { EditValue = editValue; }
        public object EditValue { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);

    public class ComboBoxItemCollection : CollectionBase
    {
        public object this[int index] { get => List[index]; set => List[index] = value; }
        public int Add(object item) => List.Add(item);
        public void AddRange(object[] items) { foreach (var i in items) List.Add(i); }
        public void AddRange(ICollection items) { foreach (var i in items) List.Add(i); }
        public void Insert(int index, object item) => List.Insert(index, item);
        public void Remove(object item) => List.Remove(item);
        public bool Contains(object item) => List.Contains(item);
        public int IndexOf(object item) => item == null ? -1 : List.IndexOf(item);
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem() { }
        public ImageComboBoxItem(object value) { Value = value; Description = value?.ToString(); }
        public ImageComboBoxItem(string description, object value) { Description = description; Value = value; }
        public ImageComboBoxItem(string description, object value, int imageIndex) : this(description, value) { ImageIndex = imageIndex; }
        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; } = -1;
        public override string ToString() => Description;
    }

    public class CheckedListBoxItem
    {
        public CheckedListBoxItem() { }
        public CheckedListBoxItem(object value) { Value = value; }
        public CheckedListBoxItem(object value, string description) { Value = value; Description = description; }
        public CheckedListBoxItem(object value, bool isChecked) { Value = value; CheckState = isChecked ? CheckState.Checked : CheckState.Unchecked; }
        public object Value { get; set; }
        public string Description { get; set; }
        public CheckState CheckState { get; set; }
        public override string ToString() => Description ?? Value?.ToString();
    }
}
