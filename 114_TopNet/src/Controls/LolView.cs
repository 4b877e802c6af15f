/*
 * Shows a Lol's data rows in an ObjectListView whose columns are built from a Lua table of column
 * definitions. Setting ColumnsDefinitions rebuilds the columns, and setting CurrentLol loads the
 * rows. Each column's getter looks up its cell by header name in CurrentLol when the row is drawn,
 * so both must be set before rows are shown. A FormatRow handler colours checked rows and,
 * optionally, odd rows, and SetMatchingFilter swaps the text filter applied to the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using BrightIdeasSoftware;
using GalriZa;
using TopNet;
using System.ComponentModel;

namespace TopNet.Controls
{
    /// <summary>
    /// Selects which ObjectListView text filter SetMatchingFilter installs; Unknown has no case
    /// there, so passing it leaves the current filter in place.
    /// </summary>
    public enum LolViewMatchFilterMode
    {
        Unknown = -1,
        None = 0,
        Prefix = 1,
        Contains = 2,
        Regex = 3,
    }


    /// <summary>
    /// Description of LolView.
    /// </summary>
    public partial class LolView : UserControl
    {
        /// <summary>
        /// Lua array of per-column tables, read from index 1 using the keys name, prompt, tooltip,
        /// visible and width.
        /// </summary>
        private LuaTable _columnsDefinitions;
        private Lol _currentLol;
        private Color _selectedRowColor = Color.Khaki;
        private Color _alternateRowBackColor = Color.LightBlue;

        /// <summary>
        /// Recupera il valore delle colonne
        /// </summary>
        [Description("Definizione delle colonne")]
        [Category("BRAVEBEX Informatica")]
        [Browsable(false)]
        public LuaTable ColumnsDefinitions
        {
            get
            {
                return _columnsDefinitions;
            }
            set
            {
                // A change takes effect at once: the old columns are discarded and rebuilt from
                // the new definitions.
                _columnsDefinitions = value;
                CreateListColumns();
            }
        }

        [Description("Lol attiva")]
        [Category("BRAVEBEX Informatica")]
        [Browsable(false)]
        public Lol CurrentLol
        {
            get
            {
                return _currentLol;
            }
            set
            {
                // Lol enumerates only the data rows and skips the header row, so the list's model
                // objects are LuaTable rows, which is the type the column getters expect.
                _currentLol = value;
                objectListView1.SetObjects(_currentLol);
            }
        }

        [Description("Colore delle righe selezionate")]
        [Category("BRAVEBEX Informatica")]
        [DefaultValue(typeof(Color),"0xFFF0E68C")]
        public Color SelectedRowColor {
            get {
                return _selectedRowColor;
            }
            set {
                _selectedRowColor = value;
            }
        }

        /// <summary>
        /// Only the FormatRow handler reads this; when it is false, AlternateRowBackColor is
        /// ignored.
        /// </summary>
        [Description("Usa colore alternato nelle righe")]
        [Category("BRAVEBEX Informatica")]
        [DefaultValue(false)]
        public bool UseAlternatingBackColors { get; set; }

        [Description("Colore delle righe dispari")]
        [Category("BRAVEBEX Informatica")]
        [DefaultValue(typeof(Color),"0xFFADD8E6")]
        public Color AlternateRowBackColor {
            get {
                return _alternateRowBackColor;
            }
            set {
                _alternateRowBackColor = value;
            }
        }



        public LolView()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            // This goes through the setter, so the columns are already built once here from the
            // empty table.
            ColumnsDefinitions = new LuaTable();

            // These settings override the designer's; for example, ShowGroups is false there and
            // true here.
            this.objectListView1.ShowGroups = true;
            this.objectListView1.ShowFilterMenuOnRightClick = true;
            this.objectListView1.CheckBoxes = true;
            this.objectListView1.UseFilterIndicator = true;
            this.objectListView1.UseFiltering = true;

            // The checked test comes second, so it wins. With alternation on, a checked row at
            // DisplayIndex 3 gets SelectedRowColor, an unchecked row at 3 gets
            // AlternateRowBackColor, and even rows keep the default colour.
            this.objectListView1.FormatRow += delegate(object sender, FormatRowEventArgs args){
                // Here "selected" means the row's checkbox is ticked, not list selection.
                bool isselected = args.Item.Checked;
                if ((args.DisplayIndex %2 != 0) && UseAlternatingBackColors)
                {
                    args.Item.BackColor = AlternateRowBackColor;
                }
                if (isselected)
                {
                    args.Item.BackColor = SelectedRowColor;
                }
            };

            CreateListColumns();
        }

        /// <summary>
        /// Replaces the list's model filter, and None clears it so that all rows show again. In
        /// Regex mode, filtertxt is used as a pattern.
        /// </summary>
        public void SetMatchingFilter(string filtertxt, LolViewMatchFilterMode mode)
        {
            switch(mode)
            {
                case LolViewMatchFilterMode.Contains:
                    objectListView1.ModelFilter = BrightIdeasSoftware.TextMatchFilter.Contains(objectListView1, filtertxt);
                    break;
                case LolViewMatchFilterMode.Regex:
                    objectListView1.ModelFilter = BrightIdeasSoftware.TextMatchFilter.Regex(objectListView1, filtertxt);
                    break;
                case LolViewMatchFilterMode.Prefix:
                    objectListView1.ModelFilter = BrightIdeasSoftware.TextMatchFilter.Prefix(objectListView1, filtertxt);
                    break;
                case LolViewMatchFilterMode.None:
                    objectListView1.ModelFilter = null;
                    break;
            }
            GC.Collect();
        }

        private void CreateListColumns()
        {
            // Both collections are cleared so that repeated calls do not stack duplicate columns.
            // AllColumns also keeps hidden columns, while Columns holds only the displayed ones.
            this.objectListView1.Columns.Clear();
            this.objectListView1.AllColumns.Clear();

            List<OLVColumn> l = new List<OLVColumn>();
            // Lua tables are 1-based, so definition i is read at key i + 1. Entries that are not
            // tables are skipped and leave no gap among the columns.
            for (int i = 0; i < ColumnsDefinitions.GetN(); i++)
            {
                LuaTable def = ColumnsDefinitions[i + 1] as LuaTable;
                if (def == null)
                {
                    continue;
                }
                string name = (def["name"] as string) ?? "Senza Nome"; // attenzione, non ignore case
                // The prompt only changes the header text; name stays the key used to fetch cell
                // values, and a missing or empty prompt falls back to it.
                string prompt = name;
                string szdefinitionname = def["prompt"] as string;
                if (!string.IsNullOrEmpty(szdefinitionname))
                {
                    prompt = szdefinitionname;
                }
                string tooltip = string.Empty;
                object obj = def["tooltip"];
                if (obj != null)
                {
                    tooltip = Convert.ToString(obj);
                }
                // A definition with no visible entry gives a hidden column, which can still be
                // switched on from the right-click column submenu.
                bool visible = false;
                obj = def["visible"];
                if (obj != null)
                {
                    // Any non-nil value other than false makes the column visible.
                    visible = !(obj is bool) || (bool)obj;
                }

                int olvWidth= 100;
                obj = def["width"];
                if (obj != null)
                {
                    // Lua numbers arrive as doubles, and Convert.ToInt32 rounds halves to the
                    // nearest even integer, so 120.5 gives 120; a non-numeric string throws.
                    olvWidth = Convert.ToInt32(obj);
                }

                OLVColumn col = new OLVColumn()
                {
                    Width = olvWidth,
                    Text = prompt,
                    Tag = this.Tag = def,
                    AspectGetter = delegate(object rowObject){
                        string res = null;
                        LuaTable row = rowObject as LuaTable;
                        if (row != null)
                        {
                            // CurrentLol must be set before rows are drawn. A null cell value
                            // shows as empty text.
                            object value = CurrentLol.GetValue(row, name);
                            res = (value != null) ? value.ToString() : string.Empty;
                        }
                        return res;
                    },
                    IsVisible = visible,
                    ToolTipText = tooltip,
                };

                l.Add(col);
                objectListView1.AllColumns.Add(col);
            }

            // OLVColumn derives from ColumnHeader, so the conversion only upcasts each element for
            // AddRange.
            var ret = l.ConvertAll<ColumnHeader>(delegate(OLVColumn i) { return i; });
            objectListView1.Columns.AddRange(ret.ToArray());
            // RebuildColumns displays only the columns whose IsVisible is set.
            objectListView1.RebuildColumns();
        }

        /// <summary>
        /// Wired to Load in the designer; it does nothing.
        /// </summary>
        void LolView_Load(object sender, EventArgs e)
        {

        }
    }
}
