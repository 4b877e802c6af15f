/*
 * Shows a read-only Name/Value grid for the parts assigned to SelectedParts. Rows come either from
 * the Lua table Definitions, which ReadAttribTxt loads from the global TopAttribList, or, when
 * ShowAllAttributes is on, from every attribute the parts report. Setting SelectedParts,
 * ShowAllAttributes or ShowHiddenAttributes rebuilds the rows through UpdateAttributes, and a
 * value on which the parts disagree shows as "<DIV>". Names starting with "." are hidden unless
 * ShowHiddenAttributes is set, and the colours from each row's definition are applied to the Name
 * column when the grid paints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using GalriZa;
using TopNet;

namespace WelveDex.UserControls {
  public class AttributesGridControl : XtraUserControl {
    #region Fields

    /// <summary>
    /// Created with Name and Value string columns on the first UpdateAttributes; later calls only
    /// clear its rows.
    /// </summary>
    private DataTable _dt;
    /// <summary>
    /// Holds the definitions built in show-all mode, which are disposed at the start of each
    /// rebuild and when the handle is destroyed.
    /// </summary>
    private  List<LuaTable> _definitionsCache;
    
		private IEnumerable<Part> _selectedParts;
    private bool _showAllAttributes;
    private bool _showHiddenAttributes;
    private DevExpress.XtraGrid.GridControl grdControl;
    private DevExpress.XtraGrid.Views.Grid.GridView grdView;
    private IContainer components = null;
    #endregion Fields

    #region Constructors

    public AttributesGridControl() {

      InitializeComponent();
      Definitions = new LuaTable();
      _definitionsCache = new List<LuaTable>();
      if (ParentForm != null) ParentForm.FormClosing += ParentForm_FormClosing;
      HandleDestroyed += EditAttr_HandleDestroyed;
    }
    #endregion Constructors
    #region Properties

    public LuaTable Definitions { get; set; }
    private List<AttributeItem> Attributes { get; set; }
    public string AttribTxt { get; set; }

    #endregion Properties
    #region Methods

    /// <summary>
    /// The stack top is recorded after the file runs and restored at the end, so the global pushed
    /// for inspection is popped whatever its type. On a missing file, which also shows a message
    /// box, or on a non-table global, the method returns false and Definitions keeps its old value.
    /// The grid is not refreshed here.
    /// </summary>
    public bool ReadAttribTxt(string path) {
      var ret = false;
      if (File.Exists(path)) {
        ApiLua.lua_dofile(path);
        var n = ApiLua.lua_gettop();
        ApiLua.lua_getglobal("TopAttribList");
        if (ApiLua.lua_istable(-1)) {
          AttribTxt = path;
          Definitions = (LuaTable)ApiLua.lua_tonetobj(-1);
          ret = true;
        }
        ApiLua.lua_settop(n);

      }
      else MessageBox.Show(Properties.Resources.AttributesGridControl_ReadAttribTxt_File_attrib_txt_does_not_exist);
      return ret;
    }
    /// <summary>
    /// BeginUpdate/EndUpdate keep the grid from repainting while the rows are refilled.
    /// </summary>
    public void UpdateAttributes() {
      grdControl.BeginUpdate();
	    DisposeDefinitionsCache();
			if (_showAllAttributes) {
				Attributes = new List<AttributeItem>();
				if (_selectedParts != null) {
					var parts = new List<Part>(_selectedParts);
					if (parts.Count > 0) {
						// Merge across parts: part 0 sets the values, and a later part leaves
						// equal values alone, turns unequal ones into "<DIV>", adds its extra
						// names as "<DIV>" and marks "<DIV>" any existing name it lacks. Example:
						// A {w=1, h=2} and B {w=1, d=3} give w=1, h=<DIV>, d=<DIV>.
						for (var k = 0; k < parts.Count; k++) {
							var curPart = parts[k];
							var allattr = curPart.GetAllAttr();
							var seenNames = new HashSet<string>();
							foreach (var attr in allattr) {
								AttributeItem attitem;
								var name = attr.Name;
								// Recorded before the hidden check, so a hidden attribute still
								// counts as present in the missing-name pass.
								seenNames.Add(name);
								var startswithdot = !ShowHiddenAttributes && name.StartsWith(".");
								if (startswithdot)
									continue;
								// Each synthesised edit definition is registered so that the next
								// rebuild or handle destruction disposes it.
								var attdef = new LuaTable();
								attdef["input"] = "edit";
								attdef["name"] = name;
								RegisterDefinition(attdef);
								attitem = new AttributeItem(name, attr.Value, attdef);
								// A colour is either a Color or a numeric string read as a Win32
								// COLORREF (0x00BBGGRR), so "255" gives red; a non-numeric string
								// makes Convert.ToInt32 throw.
								if (attdef["colorpf"] != null) {
									if (attdef["colorpf"] is Color)
										attitem.ForeColor = (Color)attdef["colorpf"];
									else if (!string.IsNullOrEmpty(attdef["colorpf"].ToString()))
										attitem.ForeColor = ColorTranslator.FromWin32(Convert.ToInt32(attdef["colorpf"].ToString()));
								}
								if (attdef["colorpb"] != null) {
									if (attdef["colorpb"] is Color)
										attitem.BackColor = (Color)attdef["colorpb"];
									else if (!string.IsNullOrEmpty(attdef["colorpb"].ToString()))
										attitem.BackColor = ColorTranslator.FromWin32(Convert.ToInt32(attdef["colorpb"].ToString()));
								}
								var index = Attributes.FindIndex(x => x.Name == attitem.Name);
								if (index >= 0) {
									if (Attributes[index].Value != attitem.Value)
										Attributes[index].Value = "<DIV>";
								}
								else if (k == 0)
									Attributes.Add(attitem);
								else {
									attitem.Value = "<DIV>";
									Attributes.Add(attitem);
								}
							}
							if (k > 0)
								foreach (var item in Attributes)
									if (!seenNames.Contains(item.Name))
										item.Value = "<DIV>";
						}
					}
				}
			}
			else {
        Attributes = new List<AttributeItem>();
        // Walks indices 1..GetN, so rows follow the order of the definition list; entries that are
        // not tables are skipped.
        var n = Definitions.GetN();
        for (var i = 1; i <= n; i++) {
          var curAttr = Definitions[i] as LuaTable;
		      if (curAttr == null) continue;
		      var attrName = curAttr["name"] as string;
		      if (attrName != null && !ShowHiddenAttributes && attrName.StartsWith(".")) continue;
		      var curValue = string.Empty;
		      // The first part's value, with a missing one read as empty, becomes curValue; the
		      // first later part whose value differs by ordinal comparison sets "<DIV>" and ends
		      // the scan. With no parts selected every value is empty.
		      if (_selectedParts != null) {
		        var j = 0;
		        foreach (var curPart in _selectedParts) {
		          var newValue = curPart.GetAttr(attrName) ?? string.Empty;
		          var startswithdot = attrName != null && (!ShowHiddenAttributes && attrName.StartsWith("."));
              if (startswithdot)
                continue;
		          if (j == 0) curValue = newValue;
		          else {
                if (string.Equals(curValue, newValue, StringComparison.Ordinal))
                  continue;
                curValue = "<DIV>";
                break;
              }
              j++;
            }
          }
          // A non-empty prompt replaces the name as the shown label, and grdView_RowCellStyle
          // looks items up by that label.
          var promptAttr = curAttr["prompt"] as string;
          if (!string.IsNullOrEmpty(promptAttr))
            attrName = promptAttr;
          var curItem = new AttributeItem(attrName, curValue, curAttr);
          if (curAttr["colorpf"] != null) {
            if (curAttr["colorpf"] is Color)
              curItem.ForeColor = (Color)curAttr["colorpf"];
            else if (!string.IsNullOrEmpty(curAttr["colorpf"].ToString()))
              curItem.ForeColor = ColorTranslator.FromWin32(Convert.ToInt32(curAttr["colorpf"].ToString()));
          }
          if (curAttr["colorpb"] != null) {
            if (curAttr["colorpb"] is Color)
              curItem.BackColor = (Color)curAttr["colorpb"];
            else if (!string.IsNullOrEmpty(curAttr["colorpb"].ToString()))
              curItem.BackColor = ColorTranslator.FromWin32(Convert.ToInt32(curAttr["colorpb"].ToString()));
          }
          Attributes.Add(curItem);
        }
      }
      if (_dt == null) {
        _dt = new DataTable();
        _dt.Columns.Add("Name", typeof(string));
        _dt.Columns.Add("Value", typeof(string));
      }
      else
        _dt.Rows.Clear();
      foreach (var curItem in Attributes) {
        _dt.Rows.Add(curItem.Name, curItem.Value);
      }
      grdControl.DataSource = _dt;
	    grdControl.EndUpdate();
		}
    private void DisposeDefinitionsCache() {
      foreach (var lt in _definitionsCache)
        lt.Dispose();
      _definitionsCache.Clear();
    }

    private void RegisterDefinition(LuaTable attdef) {
      _definitionsCache.Add(attdef);
    }
    #endregion Methods
    #region EventHandlers

    /// <summary>
    /// Writes the backing fields directly, so Load resets both flags without triggering a rebuild.
    /// </summary>
    private void PartAttributes_Load(object sender, EventArgs e) {
      _showAllAttributes = false;
      _showHiddenAttributes = false;
    }
    /// <summary>
    /// Raising HandleDestroyed here releases the definition cache through EditAttr_HandleDestroyed.
    /// </summary>
    private void ParentForm_FormClosing(object sender, FormClosingEventArgs e) {
      OnHandleDestroyed(new EventArgs());
    }
    private void EditAttr_HandleDestroyed(object sender, EventArgs e) {
      DisposeDefinitionsCache();
    }
    /// <summary>
    /// Uses the row's first cell, the shown name, to find the first matching item; a null colour
    /// leaves the default appearance.
    /// </summary>
    private void grdView_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e) {
      if (e.Column.Name != "colName") return;
      var row = grdView.GetDataRow(e.RowHandle);
			var attrName = row.ItemArray.First() as string;
      var item = Attributes.First(attr=>attr.Name == attrName);
      if (item.BackColor != null) e.Appearance.BackColor = item.BackColor.Value;
      if (item.ForeColor != null) e.Appearance.ForeColor = item.ForeColor.Value;
    }

    private void grdView_ShowingEditor(object sender, CancelEventArgs e) {
      e.Cancel = grdView.FocusedColumn.Name == "colName";
    }

    [Description("Mostra attributi nascosti"), Category("TorteLor"), DefaultValue(false), Browsable(true)]
    public bool ShowHiddenAttributes {
      get { return _showHiddenAttributes; }
      // Every assignment rebuilds the grid, even if the value is unchanged.
      set {
        _showHiddenAttributes = value;
        UpdateAttributes();
      }
    }

    [Description("Mostra tutti gli attributi della parte"), Category("TorteLor"), DefaultValue(false), Browsable(true)]
    public bool ShowAllAttributes {
      get { return _showAllAttributes; }
      set {
        _showAllAttributes = value;
        UpdateAttributes();
      }
    }

    [Description("Parti Selezionate"), Category("TorteLor"), 
      Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IEnumerable<Part> SelectedParts {
      get { return _selectedParts; }
      set {
        _selectedParts = value;
        UpdateAttributes();
      }
    }

    #endregion EventHandlers

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      grdControl = new DevExpress.XtraGrid.GridControl();
      grdView = new DevExpress.XtraGrid.Views.Grid.GridView();
      ((ISupportInitialize)grdControl).BeginInit();
      ((ISupportInitialize)grdView).BeginInit();
      SuspendLayout();
      grdControl.Dock = DockStyle.Fill;
      grdControl.Location = new System.Drawing.Point(0, 0);
      grdControl.MainView = grdView;
      grdControl.Name = "grdControl";
      grdControl.Size = new System.Drawing.Size(351, 254);
      grdControl.TabIndex = 0;
      grdControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { grdView });
      grdView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
      grdView.GridControl = grdControl;
      grdView.Name = "grdView";
      grdView.OptionsBehavior.ReadOnly = true;
      grdView.OptionsCustomization.AllowColumnMoving = false;
      grdView.OptionsCustomization.AllowQuickHideColumns = false;
      grdView.OptionsCustomization.AllowSort = false;
      grdView.OptionsSelection.EnableAppearanceFocusedCell = false;
      grdView.OptionsSelection.EnableAppearanceFocusedRow = false;
      grdView.OptionsView.ShowGroupPanel = false;
      grdView.OptionsView.ShowIndicator = false;
      grdView.RowCellStyle += grdView_RowCellStyle;
      grdView.ShowingEditor += grdView_ShowingEditor;
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      Controls.Add(grdControl);
      Name = "AttributesGridControl";
      Size = new System.Drawing.Size(351, 254);
      Load += PartAttributes_Load;
      ((ISupportInitialize)grdControl).EndInit();
      ((ISupportInitialize)grdView).EndInit();
      ResumeLayout(false);
    }
  }
  /// <summary>
  /// One grid row: its shown name, its value or "&lt;DIV&gt;", the definition it came from, and
  /// optional colours where null means the grid's default.
  /// </summary>
  class AttributeItem {
    public AttributeItem(string name, string value, LuaTable definition) {
      Name = name;
      Value = value;
      Definition = definition;
      ForeColor = null;
      BackColor = null;
    }

    public string Name { get; set; }
    public string Value { get; set; }
    public LuaTable Definition { get; set; }
    public Color? ForeColor { get; set; }
    public Color? BackColor { get; set; }
  }
}
