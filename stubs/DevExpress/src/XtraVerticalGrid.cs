// Stands in for DevExpress.XtraVerticalGrid: PropertyGridControl over the WinForms PropertyGrid. The selected
// object is shown through a descriptor that asks CustomPropertyDescriptors for its list and raises
// ValidatingEditor before a value is written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    /// <summary>
    /// Hosts a WinForms PropertyGrid inside a UserControl. Setting SelectedObject rebuilds the grid
    /// at once, unless BeginDataUpdate calls are still open; then the EndDataUpdate that closes the
    /// last of them rebuilds it. Edits and selection moves in the hosted grid come back as
    /// CellValueChanged and FocusedRowChanged.
    /// </summary>
    public enum PropertySort { NoSort, Alphabetical, Categorized, CategorizedAlphabetical }

    public class PGridOptionsBehavior
    {
        PropertySort _sort = PropertySort.Categorized;
        internal PropertyGridControl Owner;
        public PropertySort PropertySort { get => _sort; set { _sort = value; Owner?.ApplySort(); } }
        /// <summary>
        /// The stub never reads Editable, so rows stay editable when it is false, unlike
        /// DevExpress, where false makes the grid read-only.
        /// </summary>
        public bool Editable { get; set; } = true;
        public bool ResizeRowHeaders { get; set; } = true;
    }
    public class VGridOptionsMenu { public bool EnableContextMenu { get; set; } = true; }

    public class PropertyGridControl : UserControl, ISupportInitialize
    {
        internal readonly PropertyGrid Grid = new PropertyGrid { Dock = DockStyle.Fill, HelpVisible = false, ToolbarVisible = false };
        object _selected;
        int _updating;

        public PropertyGridControl()
        {
            OptionsBehavior = new PGridOptionsBehavior { Owner = this };
            Controls.Add(Grid);
            Grid.PropertyValueChanged += (s, e) =>
            {
                var row = RowFor(e.ChangedItem);
                CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(row, e.ChangedItem?.Value));
            };
            Grid.SelectedGridItemChanged += (s, e) => FocusedRowChanged?.Invoke(this, EventArgs.Empty);
            ApplySort();
        }
        public PGridOptionsBehavior OptionsBehavior { get; }
        public VGridOptionsMenu OptionsMenu { get; } = new VGridOptionsMenu();
        /// <summary>
        /// The stub never consults these type-to-editor pairs when a row is shown, unlike
        /// DevExpress, which uses them as editors for rows of that type.
        /// </summary>
        public PGridDefaultEditors DefaultEditors { get; } = new PGridDefaultEditors();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public bool AutoGenerateRows { get; set; } = true;
        /// <summary>
        /// RecordWidth and RowHeaderWidth are only stored and size nothing here, unlike DevExpress,
        /// where they set the column widths.
        /// </summary>
        public int RecordWidth { get; set; } = 100;
        public int RowHeaderWidth { get; set; } = 100;

        public event CustomPropertyDescriptorsEventHandler CustomPropertyDescriptors;
        public event InvalidValueExceptionEventHandler InvalidValueException;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event CellValueChangedEventHandler CellValueChanged;
        /// <summary>
        /// The stub never raises these two events, so a handler that assigns a cell editor has no
        /// effect, unlike DevExpress, which raises them when it picks a cell's editor.
        /// </summary>
        public event GetCustomRowCellEditEventHandler CustomRecordCellEditForEditing;
        public event GetCustomRowCellEditEventHandler CustomRecordCellEdit;
        public event EventHandler FocusedRowChanged;

        public object SelectedObject
        {
            get => _selected;
            set { _selected = value; RetrieveFields(); }
        }
        /// <summary>The row of the property under focus.</summary>
        public BaseRow FocusedRow => RowFor(Grid.SelectedGridItem);
        internal BaseRow RowFor(GridItem item)
        {
            var pd = item?.PropertyDescriptor;
            // Each call builds a new PGridRow, so two reads of FocusedRow never give the same
            // object, unlike DevExpress, which returns a row it keeps.
            return pd == null ? null : new PGridRow(pd.Name, pd.PropertyType, pd.DisplayName);
        }
        internal void ApplySort() => Grid.PropertySort = OptionsBehavior.PropertySort == PropertySort.NoSort ? System.Windows.Forms.PropertySort.NoSort
            : OptionsBehavior.PropertySort == PropertySort.Alphabetical ? System.Windows.Forms.PropertySort.Alphabetical : System.Windows.Forms.PropertySort.CategorizedAlphabetical;

        public void RetrieveFields()
        {
            if (_updating > 0) return;
            Grid.SelectedObject = _selected == null ? null : new Wrapper(this, _selected);
        }
        public void BeginDataUpdate() => _updating++;
        public void EndDataUpdate() { if (_updating > 0) _updating--; RetrieveFields(); }
        public void BeginUpdate() => BeginDataUpdate();
        public void EndUpdate() => EndDataUpdate();
        public void BeginInit() { }
        public void EndInit() { }
        public void UpdateRows() => Grid.Refresh();
        public new void Refresh() { Grid.Refresh(); base.Refresh(); }

        /// <summary>Raises ValidatingEditor; a refused value throws, which the PropertyGrid reports as an error.</summary>
        internal void Validate(PropertyDescriptor pd, object value)
        {
            var args = new BaseContainerValidateEditorEventArgs(value);
            ValidatingEditor?.Invoke(this, args);
            if (args.Valid) return;
            var ex = new InvalidValueExceptionEventArgs(args.ErrorText, value);
            InvalidValueException?.Invoke(this, ex);
            // The stub throws whenever a value is refused and ignores any ExceptionMode set by the
            // InvalidValueException handler, unlike DevExpress, which follows that mode, for
            // example Ignore.
            throw new ArgumentException(args.ErrorText ?? "Invalid value");
        }

        internal PropertyDescriptorCollection Describe(object component, PropertyDescriptor parent, Attribute[] attributes)
        {
            var props = attributes == null ? TypeDescriptor.GetProperties(component) : TypeDescriptor.GetProperties(component, attributes);
            var args = new CustomPropertyDescriptorsEventArgs(new Context(component, parent), props);
            CustomPropertyDescriptors?.Invoke(this, args);
            return new PropertyDescriptorCollection(args.Properties.Cast<PropertyDescriptor>().Select(p => (PropertyDescriptor)new CheckedDescriptor(this, p)).ToArray());
        }

        sealed class Context : ITypeDescriptorContext
        {
            public Context(object instance, PropertyDescriptor pd) { Instance = instance; PropertyDescriptor = pd; }
            public IContainer Container => null;
            public object Instance { get; }
            public PropertyDescriptor PropertyDescriptor { get; }
            public object GetService(Type serviceType) => null;
            public void OnComponentChanged() { }
            public bool OnComponentChanging() => true;
        }

        sealed class Wrapper : CustomTypeDescriptor
        {
            readonly PropertyGridControl _grid;
            readonly object _target;
            public Wrapper(PropertyGridControl grid, object target) : base(TypeDescriptor.GetProvider(target).GetTypeDescriptor(target)) { _grid = grid; _target = target; }
            public override PropertyDescriptorCollection GetProperties() => _grid.Describe(_target, null, null);
            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) => _grid.Describe(_target, null, attributes);
            public override object GetPropertyOwner(PropertyDescriptor pd) => _target;
        }

        sealed class CheckedDescriptor : PropertyDescriptor
        {
            readonly PropertyGridControl _grid;
            readonly PropertyDescriptor _inner;
            public CheckedDescriptor(PropertyGridControl grid, PropertyDescriptor inner) : base(inner) { _grid = grid; _inner = inner; }
            public override Type ComponentType => _inner.ComponentType;
            public override bool IsReadOnly => _inner.IsReadOnly;
            public override Type PropertyType => _inner.PropertyType;
            public override bool CanResetValue(object component) => _inner.CanResetValue(Unwrap(component));
            public override object GetValue(object component) => _inner.GetValue(Unwrap(component));
            public override void ResetValue(object component) => _inner.ResetValue(Unwrap(component));
            public override void SetValue(object component, object value) { _grid.Validate(_inner, value); _inner.SetValue(Unwrap(component), value); }
            public override bool ShouldSerializeValue(object component) => _inner.ShouldSerializeValue(Unwrap(component));
            public override string Description => _inner.Description;
            public override string Category => _inner.Category;
            public override string DisplayName => _inner.DisplayName;
            static object Unwrap(object c) => c is Wrapper w ? w.GetPropertyOwner(null) : c;
        }
    }

    /// <summary>Shows the description of the property under focus in the grid it is tied to.</summary>
    public class PropertyDescriptionControl : Label
    {
        PropertyGridControl _grid;
        public PropertyDescriptionControl() { BorderStyle = BorderStyle.FixedSingle; }
        public PropertyGridControl PropertyGrid
        {
            get => _grid;
            set
            {
                _grid = value;
                if (value != null) value.Grid.SelectedGridItemChanged += (s, e) => Text = e.NewSelection?.PropertyDescriptor?.Description ?? "";
            }
        }
    }
}

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class RowProperties
    {
        public string FieldName { get; set; }
        public Type RowType { get; set; }
        public string Caption { get; set; }
        public bool ReadOnly { get; set; }
        public RepositoryItem RowEdit { get; set; }
    }

    public class BaseRow
    {
        public RowProperties Properties { get; } = new RowProperties();
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
    }
    public class EditorRow : BaseRow { }
    public class PGridRow : EditorRow
    {
        public PGridRow(string fieldName, Type type, string caption) { Properties.FieldName = fieldName; Properties.RowType = type; Properties.Caption = caption; Name = fieldName; }
    }

    public class DefaultEditor
    {
        public DefaultEditor() { }
        public DefaultEditor(Type editingType, RepositoryItem editor) { EditingType = editingType; Editor = editor; }
        public Type EditingType { get; set; }
        public RepositoryItem Editor { get; set; }
    }

    public class PGridDefaultEditors : List<DefaultEditor>
    {
        public RepositoryItem this[Type type] => this.FirstOrDefault(e => e.EditingType == type)?.Editor;
        public void Add(Type type, RepositoryItem editor) => Add(new DefaultEditor(type, editor));
    }
}

namespace DevExpress.XtraVerticalGrid.Events
{
    public class CustomPropertyDescriptorsEventArgs : EventArgs
    {
        public CustomPropertyDescriptorsEventArgs(ITypeDescriptorContext context, PropertyDescriptorCollection properties) { Context = context; Properties = properties; }
        public ITypeDescriptorContext Context { get; }
        public object Source => Context.Instance;
        public PropertyDescriptorCollection Properties { get; set; }
    }
    public delegate void CustomPropertyDescriptorsEventHandler(object sender, CustomPropertyDescriptorsEventArgs e);

    public class InvalidValueExceptionEventArgs : EventArgs
    {
        public InvalidValueExceptionEventArgs(string errorText, object value) { ErrorText = errorText; Value = value; }
        public string ErrorText { get; set; }
        public object Value { get; }
        public ExceptionMode ExceptionMode { get; set; }
        public string WindowCaption { get; set; }
    }
    public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);

    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value) { Value = value; }
        public object Value { get; set; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
    }
    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(BaseRow row, object value) { Row = row; Value = value; }
        public BaseRow Row { get; }
        public object Value { get; }
        public int RecordIndex => 0;
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class GetCustomRowCellEditEventArgs : EventArgs
    {
        public GetCustomRowCellEditEventArgs(BaseRow row, RepositoryItem item) { Row = row; RepositoryItem = item; }
        public BaseRow Row { get; }
        public RepositoryItem RepositoryItem { get; set; }
        public int RecordIndex => 0;
    }
    public delegate void GetCustomRowCellEditEventHandler(object sender, GetCustomRowCellEditEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemColorPickEdit : RepositoryItemPopupBase
    {
        public bool ShowSystemColors { get; set; } = true;
        public bool ShowWebColors { get; set; } = true;
        public bool ShowWebSafeColors { get; set; } = true;
        public bool ShowCustomColors { get; set; } = true;
    }
}
