/*
 * A settings dialog that edits a dictionary of named values, described by a list of
 * PropertyAttributes, through an embedded CustomPropertiesControl. The caller supplies the live
 * values, their attributes and a set of defaults. Supplying them also takes cloned snapshots for
 * Restore. Each CustomPropertyChanged event from the control writes into the live dictionary,
 * which GetProperties returns. Reset copies the default values back and Restore copies the
 * snapshot values back, in both cases only for keys the live dictionary already holds. Both also
 * replace the attribute list with a fresh clone.
 */
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using System.Linq;
using System.ComponentModel;
using WelveDex.CustomProperties;
using System.Collections.Generic;
using WelveDex.UserControls;
using System;

namespace WelveDex.Forms
{
    public class CustomSettingsForm : XtraForm
    {
        /// <summary>
        /// Working copy of the attributes shown in the control; FillPropsAttributes always replaces
        /// it with a clone, so edits never touch the caller's list or the snapshots.
        /// </summary>
        private BindingList<PropertyAttributes> _propertiesAttributes;
        private Dictionary<string, object> _properties;

        /// <summary>
        /// Snapshots taken when SetProperties and SetPropertiesAttributes are called, used by
        /// Restore.
        /// </summary>
        private Dictionary<string, object> _restoreProperties;
        private BindingList<PropertyAttributes> _restorePropertiesAttributes;

        /// <summary>
        /// Defaults used by Reset, stored by reference and only cloned when applied.
        /// </summary>
        private Dictionary<string, object> _resetProperties;
        private BindingList<PropertyAttributes> _resetPropertiesAttributes;

        private CustomPropertiesControl customPropertiesControl1;
        private SimpleButton btOk;
        private SimpleButton btCancel;
        private SimpleButton btReset;
        private SimpleButton btRestore;
        private IContainer components = null;

        public CustomSettingsForm()
        {
            InitializeComponent();

            _propertiesAttributes = new BindingList<PropertyAttributes>();
            _properties = new Dictionary<string, object>();
            // A Deleted action drops the key (no effect if absent); any other action adds the key
            // or overwrites its value.
            customPropertiesControl1.CustomPropertyChanged += (sender, args) =>
            {
                switch(args.Action)
                {
                    case CustomPropertyChangedAction.Deleted:
                        _properties.Remove(args.VariableName);
                        break;
                    default:
                        _properties[args.VariableName] = args.Value;
                        break;
                }
            };
        }

        /// <summary>
        /// The colour editor is registered before the attributes are pushed, so Color rows can pick
        /// it up when the grid is built.
        /// </summary>
        private void CustomSettings_Load(object sender, EventArgs e)
        {
            AddEditorsToGrid();
            customPropertiesControl1.SetPropertiesAttributes(_propertiesAttributes);
        }

        public void SetPropertiesAttributes(BindingList<PropertyAttributes> propertiesAttributes)
        {
            FillPropsAttributes(propertiesAttributes);
            // Cloned separately from the working copy, so later edits to the working list cannot
            // alter what Restore brings back.
            _restorePropertiesAttributes = ClonePropsAttrBiList(propertiesAttributes);
        }

        public void SetProperties(Dictionary<string, object> properties)
        {
            // The caller's dictionary is kept by reference, so edits made in the dialog change
            // that same object.
            _properties = properties;
            customPropertiesControl1.SetProperties(_properties);
            _restoreProperties = ClonePropsDictionary(_properties);
        }

        public void SetDefaultProperties(Dictionary<string, object> properties)
        {
            _resetProperties = properties;
        }

        public void SetDefaultPropertiesAttributes(BindingList<PropertyAttributes> propertiesAttributes)
        {
            _resetPropertiesAttributes = propertiesAttributes;
        }

        public Dictionary<string, object> GetProperties()
        {
            return _properties;
        }

        private void AddEditorsToGrid()
        {
            // color
            var colorPickEdit = new RepositoryItemColorPickEdit();
            // Only the custom colour tab is offered in the picker.
            colorPickEdit.ShowSystemColors = false;
            colorPickEdit.ShowWebColors = false;
            colorPickEdit.ShowWebSafeColors = false;
            colorPickEdit.ShowCustomColors = true;
            DefaultEditor row = new DefaultEditor(typeof(System.Drawing.Color), colorPickEdit);

            customPropertiesControl1.AddEditors(new DefaultEditor[] { row });
        }

        /// <summary>
        /// ICloneable values are cloned; other values are shared with the source dictionary.
        /// </summary>
        private Dictionary<string, object> ClonePropsDictionary(Dictionary<string, object> properties)
        {
            var clone = new Dictionary<string, object>();

            foreach (var pair in properties)
            {
                if (pair.Value is ICloneable)
                    clone.Add(pair.Key, (pair.Value as ICloneable).Clone());
                else
                    clone.Add(pair.Key, pair.Value);
            }

            return clone;
        }

        private BindingList<PropertyAttributes> ClonePropsAttrBiList(BindingList<PropertyAttributes> propertiesAttr)
        {
            var clone = new BindingList<PropertyAttributes>();
            // ToList iterates a separate list, so the source list is not enumerated while clones
            // are created.
            foreach (var item in propertiesAttr.ToList())
            {
                var attr = item.Clone() as PropertyAttributes;
                clone.Add(attr);
            }

            return clone;
        }

        /// <summary>
        /// Keys missing from _properties are ignored and keys absent from the source keep their
        /// current values, e.g. {A:1,B:2} with source {A:5,C:9} becomes {A:5,B:2}.
        /// </summary>
        private void ReFillProps(Dictionary<string, object> properties)
        {
            // aggiorno le proprietà (Dictionary impostato allo start)
            foreach (var pair in properties)
                if (_properties.ContainsKey(pair.Key))
                    _properties[pair.Key] = pair.Value;

            customPropertiesControl1.SetProperties(_properties);
            customPropertiesControl1.RefreshDialog();
        }

        private void FillPropsAttributes(BindingList<PropertyAttributes> propsAttr)
        {
            // aggiorno gli attributi
            _propertiesAttributes = ClonePropsAttrBiList(propsAttr);
            customPropertiesControl1.SetPropertiesAttributes(_propertiesAttributes);
            customPropertiesControl1.RefreshDialog();
        }

        /// <summary>
        /// Values are applied first, then attributes; each step refreshes the control.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            ReFillProps(_resetProperties);
            FillPropsAttributes(_resetPropertiesAttributes);

        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            ReFillProps(_restoreProperties);
            FillPropsAttributes(_restorePropertiesAttributes);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CustomSettingsForm));
            this.btOk = new SimpleButton();
            this.btCancel = new SimpleButton();
            this.btReset = new SimpleButton();
            this.btRestore = new SimpleButton();
            this.customPropertiesControl1 = new CustomPropertiesControl();
            this.SuspendLayout();
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Name = "btOk";
            this.btOk.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            // 
            // btReset
            // 
            resources.ApplyResources(this.btReset, "btReset");
            this.btReset.Name = "btReset";
            this.btReset.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btReset.Click += new EventHandler(this.btnReset_Click);
            // 
            // btRestore
            // 
            resources.ApplyResources(this.btRestore, "btRestore");
            this.btRestore.Name = "btRestore";
            this.btRestore.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btRestore.Click += new EventHandler(this.btnRestore_Click);
            // 
            // customPropertiesControl1
            // 
            resources.ApplyResources(this.customPropertiesControl1, "customPropertiesControl1");
            this.customPropertiesControl1.FixedPanel = SplitFixedPanel.Panel2;
            this.customPropertiesControl1.Name = "customPropertiesControl1";
            this.customPropertiesControl1.SplitterPosition = 75;
            // 
            // CustomSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.btReset);
            this.Controls.Add(this.btRestore);
            this.Controls.Add(this.customPropertiesControl1);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("CustomSettingsForm.IconOptions.Icon")));
            this.Name = "CustomSettingsForm";
            this.Load += new EventHandler(this.CustomSettings_Load);
            this.ResumeLayout(false);
        }

    }


}
