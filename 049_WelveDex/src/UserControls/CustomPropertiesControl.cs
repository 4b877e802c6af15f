/*
 * Hosts a vertical property grid that displays a dynamic bag of named values above a description
 * pane, and reports each cell edit through the CustomPropertyChanged event. Callers push values
 * with SetProperties and per-property metadata with SetPropertiesAttributes. The grid shows a
 * PropertiesCollector that asks this control for each property's attributes by name. A cell edit
 * can flip the read-only state of other properties, depending on the edited value. The edit is
 * then passed on to subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraVerticalGrid;
using PropertySort = DevExpress.XtraVerticalGrid.PropertySort;
using DevExpress.XtraVerticalGrid.Events;
using WelveDex.CustomProperties;
using WelveDex.CustomProperties.Events;

namespace WelveDex.UserControls
{
    public class CustomPropertiesControl: XtraUserControl
    {
        /// <summary>
        /// The dynamic property bag bound to the grid; it is created in InitializePropertyGrid and
        /// then kept for the control's lifetime.
        /// </summary>
        PropertiesCollector _properties = null;
        /// <summary>
        /// Set to true while SetProperties rewrites the bag in a batch, so the bag's
        /// PropertyChanged handler can tell bulk updates apart from single edits.
        /// </summary>
        bool _skipUpdate = false;

        public SplitFixedPanel FixedPanel { get { return splitContainerControl1.FixedPanel; } set { splitContainerControl1.FixedPanel = value; } }

        public int SplitterPosition { get { return splitContainerControl1.SplitterPosition; } set { splitContainerControl1.SplitterPosition = value; } }

        public event CustomPropertyChangedEventHandler CustomPropertyChanged;

        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first, because it creates the grid and the binding source
        /// that InitializePropertyGrid wires up.
        /// </summary>
        public CustomPropertiesControl()
        {
            InitializeComponent();
            _skipUpdate = false;
            InitializePropertyGrid();
        }

        /// <summary>
        /// Appends the given editors to the grid's default editor list.
        /// </summary>
        public void AddEditors(DevExpress.XtraVerticalGrid.Rows.DefaultEditor[] editors)
        {
            DevExpress.XtraVerticalGrid.Rows.PGridDefaultEditors repositryEditors = this.propertyGridControl1.DefaultEditors;
            foreach(DevExpress.XtraVerticalGrid.Rows.DefaultEditor editor in editors)
            {
                repositryEditors.Add(editor);
            }
        }



        void InitializePropertyGrid()
        {
            propertyGridControl1.OptionsMenu.EnableContextMenu = false;
            propertyGridControl1.AutoGenerateRows = true;
            //Do not sort properties
            this.propertyGridControl1.OptionsBehavior.PropertySort = PropertySort.NoSort;
            // At the root level (no parent descriptor), the properties are ordered by
            // SortPropertiesDescriptor while the grid's own sorting stays off, so that order is
            // the one shown.
            propertyGridControl1.CustomPropertyDescriptors += (sender, args) =>
            {
                var grid = (PropertyGridControl)sender;
                grid.OptionsBehavior.PropertySort = PropertySort.NoSort;
                if (args.Context.PropertyDescriptor == null)
                    args.Properties = args.Properties.Sort(new SortPropertiesDescriptor());
            };

            propertyGridControl1.InvalidValueException += (sender, args) =>
            {
                args.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.DisplayError;
            };
            // A null value passes only when the row type is a Nullable<T>. For a string or int
            // row, GetUnderlyingType returns null, so clearing the cell is rejected with a message
            // that names the property.
            propertyGridControl1.ValidatingEditor += (sender, args) =>
            {
                var row = this.propertyGridControl1.FocusedRow;
                string propName = row.Properties.FieldName;

                object newVal = args.Value;
                Type rowType = row.Properties.RowType;
                var nullablePropertyType = Nullable.GetUnderlyingType(rowType);
                if (newVal == null && nullablePropertyType == null)
                {
                    args.Valid = false;
                    args.ErrorText = String.Format(Properties.Resources.CustomPropertiesControl_InitializePropertyGrid_Unable_to_assign_a_null_value_to___0___Please_set_a_valid_value_, propName);
                }
            };
            // Each key of ChildrenReadOnlyCondition names another property, and its value holds
            // trigger values. For example, with an entry Port: [Auto], setting this property to
            // Auto makes Port read-only, and any other value makes it editable again.
            propertyGridControl1.CellValueChanged += (sender, args) =>
            {
                var row = args.Row;
                string propName = row.Properties.FieldName;
                object newVal = args.Value;
                PropertyAttributes pAttr = this.GetPropertyAttributes(propName);
                if (pAttr != null)
                {
                    var dictionaries = pAttr.ChildrenReadOnlyCondition;
                    if (dictionaries != null)
                    {
                        foreach (string childPropName in dictionaries.Keys)
                        {
                            PropertyAttributes childPAttr = this.GetPropertyAttributes(childPropName);
                            if (dictionaries[childPropName].Contains(newVal))
                                childPAttr.IsReadOnly = true;
                            else
                                childPAttr.IsReadOnly = false;
                        }
                    }
                }
                OnCustomPropertyChanged(propName, newVal, CustomPropertyChangedAction.Changed, null);
            };

            // This second handler runs after the sorting one and drops every descriptor whose
            // IsBrowsable is false, so hidden properties never become rows.
            propertyGridControl1.CustomPropertyDescriptors += (sender, args) =>
            {
                var lst = args.Properties;
                PropertyDescriptorCollection cs =
                    new PropertyDescriptorCollection(lst.Cast<PropertyDescriptor>().Where<PropertyDescriptor>
                        (property => property.IsBrowsable).ToArray());
                args.Properties = cs;
            };
                _properties = new PropertiesCollector();
            // Supplies the attributes for a property when the bag builds its descriptor; names
            // with no attributes keep the bag's defaults.
            _properties.PropertyDescriptorRequired += (sender, args) =>
            {
                PropertyAttributes pAttr = this.GetPropertyAttributes(args.PropertyName);
                if(pAttr!=null)
                    args.Attributes = pAttr;
            };

            _properties.PropertyChanged += (sender, args) =>
            {
                if (!_skipUpdate)
                {
                }
            };
            this.propertyGridControl1.CustomRecordCellEditForEditing += (sender, args) =>
            {
                string propName = args.Row.Properties.FieldName;
                PropertyAttributes pAttr = this.GetPropertyAttributes(propName);
                if (pAttr != null)
                {
                }
            };

            // The bag is bound inside a data-update bracket so the grid builds its rows once.
            propertyGridControl1.BeginDataUpdate();
            propertyGridControl1.SelectedObject = _properties;

            propertyGridControl1.EndDataUpdate();
        }

        /// <summary>
        /// Lookups in GetPropertyAttributes find entries only when this source is a
        /// BindingList&lt;PropertyAttributes&gt;; for any other enumerable they return null.
        /// </summary>
        public void SetPropertiesAttributes(IEnumerable<PropertyAttributes> propertiesAttributes)
        {
            bindingSource1.DataSource = propertiesAttributes;
        }

        /// <summary>
        /// Matches the name case-insensitively and returns the first match, or null if no entry
        /// matches.
        /// </summary>
        public PropertyAttributes GetPropertyAttributes(string propName)
        {
            var dataSource = bindingSource1.DataSource as BindingList<PropertyAttributes>;
            if (dataSource == null)
                return null;
            return dataSource.FirstOrDefault(pa => pa.Name.Equals(propName, StringComparison.InvariantCultureIgnoreCase));
        }


        /// <summary>
        /// Makes the bag mirror the dictionary exactly and then rebuilds the grid rows. For
        /// example, a bag {A, B} given {B: 1, C: null} ends as {B: 1, C: " "}, and A is removed. A
        /// null value is stored as a single space.
        /// </summary>
        public void SetProperties(Dictionary<string, object> properties)
        {
                _skipUpdate = true;

                foreach (var p in properties)
                    _properties[p.Key] = p.Value == null ? " " : p.Value;

                // The names are copied into a list before any removal, so the bag is not changed
                // while its member names are still being read.
                var removableProps = _properties.GetDynamicMemberNames().Where<String>(
                               mName => !properties.ContainsKey(mName)).ToList();

                foreach (string propName in removableProps)
                {
                    _properties.Remove(propName);
                }

                _skipUpdate = false;

                RefreshDialog();
        }

        public void RemoveAll()
        {
            _properties.Clear();
        }



        /// <summary>
        /// Raised for every grid cell edit with a null databag; nothing happens when no handler is
        /// attached.
        /// </summary>
        protected virtual void OnCustomPropertyChanged(string propertyName, object val, CustomPropertyChangedAction action, Dictionary<string, object> databag)
        {
            if (CustomPropertyChanged == null)
                return;
            var ce = new CustomPropertyChangedEventArgs(propertyName, val, action, databag);
            CustomPropertyChanged(this, ce);
        }

        /// <summary>
        /// RetrieveFields regenerates rows from the bag's current members, so added or removed
        /// properties appear.
        /// </summary>
        public void RefreshDialog()
        {
            this.propertyGridControl1.BeginDataUpdate();
            this.propertyGridControl1.RetrieveFields();
            this.propertyGridControl1.Refresh();
            this.propertyGridControl1.EndDataUpdate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.propertyGridControl1 = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.propertyDescriptionControl1 = new DevExpress.XtraVerticalGrid.PropertyDescriptionControl();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);

            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.propertyGridControl1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.propertyDescriptionControl1);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(335, 379);
            this.splitContainerControl1.SplitterPosition = 307;
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // propertyGridControl1
            // 
            this.propertyGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridControl1.Location = new System.Drawing.Point(0, 0);
            this.propertyGridControl1.Name = "propertyGridControl1";
            this.propertyGridControl1.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
            this.propertyGridControl1.Size = new System.Drawing.Size(335, 307);
            this.propertyGridControl1.TabIndex = 0;
            // 
            // propertyDescriptionControl1
            // 
            this.propertyDescriptionControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyDescriptionControl1.Location = new System.Drawing.Point(0, 0);
            this.propertyDescriptionControl1.Name = "propertyDescriptionControl1";
            this.propertyDescriptionControl1.PropertyGrid = this.propertyGridControl1;
            this.propertyDescriptionControl1.Size = new System.Drawing.Size(335, 67);
            this.propertyDescriptionControl1.TabIndex = 0;
            this.propertyDescriptionControl1.TabStop = false;
            // 
            // CustomPropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "CustomPropertiesControl";
            this.Size = new System.Drawing.Size(335, 379);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        SplitContainerControl splitContainerControl1;
        PropertyGridControl propertyGridControl1;
        PropertyDescriptionControl propertyDescriptionControl1;

        BindingSource bindingSource1;

    }
}
