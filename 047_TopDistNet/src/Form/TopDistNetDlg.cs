/*
 * Builds a DevExpress dialog that hosts either a 2D or a 3D list control and, optionally, a
 * property-grid control for block attributes beside it in a split container. The constructor
 * restores the window position, size, splitter positions, collapse state and delimiter from one
 * registry key under HKEY_CURRENT_USER, and FormClosing writes the same values back, so each
 * session reopens as the last one was left. The public methods mostly forward to the list control
 * or to the attribute control. Calls meant for the attribute control do nothing when the dialog
 * was built without the attribute panel. On closing, two optional global Lua functions are also
 * invoked through the Lua C API.
 */
using System;
using System.Windows.Forms;
using GalriZa;

#pragma warning disable IDE0017 // Semplifica l'inizializzazione dell'oggetto
#pragma warning disable IDE0028 // Inizializzazione della raccol

using WinPropNet;

namespace TopDistNet.Form
{
    // Dialogo distinta
    public class TopDistNetDlg : DevExpress.XtraEditors.XtraForm
    {
        // variabili collegate agli oggetti grafici
        private TopDistNet.Interface.ITopDistNetUsrCtr _myCtr;   // lista dei dati
        /// <summary>
        /// Stays null unless the constructor was asked for the attribute panel; every attribute
        /// wrapper below checks it before forwarding.
        /// </summary>
        private WinPropNet.WinPropDEUsrCtr _attrCtr;             // attributi dei blocchi

        // Chiavi di registro per separatore, posizione e dimensione finestra di dialogo principale
        private const string RegistryDlgPosDir = @"HKEY_CURRENT_USER\Software\TorteLor\TopDistNet\";
        /// <summary>
        /// Registry value names under RegistryDlgPosDir; X, Y, W and H hold the window location and
        /// size as integers written by FormClosing.
        /// </summary>
        private const string RegistryDlgPosKeyX = "X";
        private const string RegistryDlgPosKeyY = "Y";
        private const string RegistryDlgPosKeyW = "W";
        private const string RegistryDlgPosKeyH = "H";
        /// <summary>
        /// Outer splitter (list vs attributes) position and its collapsed flag; both are written
        /// only when the attribute panel exists.
        /// </summary>
        private const string RegistryDlgPosKeySP = "AttrSplitterPosition";
        private const string RegistryDlgPosKeySC = "AttrSplitterCollapse";
        /// <summary>
        /// Position of the list control's own splitter, saved whether or not the attribute panel
        /// exists.
        /// </summary>
        private const string RegistryDlgPosKeySub = "SubTSplitterPosition";
        private const string RegistryDlgPosKeyDelim = "Delim";

        // variabili di stato
        private bool _showAttribPanel;
        private bool _showPreviewCol;
        /// <summary>
        /// Set only when the attribute panel is built, so FormClosing also tests it for null before
        /// saving the outer splitter.
        /// </summary>
        private DevExpress.XtraEditors.SplitContainerControl _splitContainer;

        // componenti del designer
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;

        /// <summary>
        /// Decides whether FormClosing persists the outer splitter; the constructor sets it only
        /// when it actually creates the split container.
        /// </summary>
        public bool ShowAttribPanel
        {
            get { return _showAttribPanel; }
            set { _showAttribPanel = value; }
        }

        /// <summary>
        /// Default delimiter, used only when the registry has no string value for it; the
        /// constructor replaces it with the saved one and FormClosing writes the current value
        /// back.
        /// </summary>
        private string _delim = ";";
        public string Delim
        {
            get { return _delim; }
            set { _delim = value; }
        }


        //------------------------------------------------------------
        // Init dialogo distinta
        public TopDistNetDlg(bool is3D = false, bool byViewer = false, bool showAttribPanel = false, bool showPreview = false)
        {
            try
            {
                InitializeComponent();
                this.Text = "Distinta";

                // is3D picks the 3D list control; byViewer and showPreview only affect the 2D
                // control, which receives the negation of byViewer.
                if (is3D)
                    this._myCtr = new TopDistNet.UserControl.TopDistNetUsrCtr3D();
                else
                    this._myCtr = new TopDistNet.UserControl.TopDistNetUsrCtr2D(!byViewer, showPreview);
                this._showPreviewCol = showPreview;
                // Both concrete list controls must derive from XtraUserControl; otherwise the cast
                // gives null and the next line throws, which the catch rethrows.
                var usrCtr = this._myCtr as DevExpress.XtraEditors.XtraUserControl;
                usrCtr.Dock = DockStyle.Fill;
                usrCtr.Location = new System.Drawing.Point(12, 12);
                // Minimum form width is the list control's minimum plus 20, e.g. a 600-pixel
                // minimum gives 620; it also feeds the default splitter position below.
                int userCtrStrechedW = usrCtr.MinimumSize.Width + 20;

                // aggiungo il controllo lista alla finestra di dialogo
                if (!showAttribPanel)
                    this.Controls.Add(usrCtr);
                else
                {
                    // aggiungo il controllo per l'attributo
                    var spCtr = new DevExpress.XtraEditors.SplitContainerControl();
                    // Layout is suspended while the split container is configured and resumed only
                    // after splitter position and collapse state are restored, so no layout runs
                    // with partial settings.
                    spCtr.SuspendLayout();
                    spCtr.Horizontal = true;
                    spCtr.Name = "spCtr";
                    spCtr.Panel1.Text = "Panel1";
                    spCtr.Panel2.Text = "Panel2";
                    spCtr.Text = "spCtr";
                    spCtr.Dock = DockStyle.Fill;
                    // The attribute side keeps at least 200 pixels and is the side that collapses.
                    spCtr.Panel2.MinSize = 200;
                    spCtr.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;

                    spCtr.Panel1.Controls.Add(usrCtr);
                    this._attrCtr = new WinPropNet.WinPropDEUsrCtr();
                    var attrCtr = this._attrCtr as DevExpress.XtraEditors.XtraUserControl;
                    attrCtr.Dock = DockStyle.Fill;
                    spCtr.Panel2.Controls.Add(attrCtr);

                    this.ShowAttribPanel = showAttribPanel;
                    this.Controls.Add(spCtr);
                    // The saved width is read here only to derive a default splitter position,
                    // clamped up to the minimum width; the form size itself is applied further
                    // down.
                    int width = (int)RegistryGetValue(RegistryDlgPosDir, RegistryDlgPosKeyW, userCtrStrechedW);
                    width = width < userCtrStrechedW ? userCtrStrechedW : width;

                    // With no saved splitter position, the default is width minus 250, e.g. a
                    // saved width of 1000 gives 750, leaving roughly 250 pixels for the
                    // attributes.
                    int sp = (int)RegistryGetValue(RegistryDlgPosDir, RegistryDlgPosKeySP, (width - 250));
                    spCtr.SplitterPosition = sp;

                    // The collapsed flag is read back as a string because Registry.SetValue stores
                    // a bool as its ToString text, "True" or "False"; only an exact "True"
                    // collapses the panel.
                    string result = (string)RegistryGetValue(RegistryDlgPosDir, RegistryDlgPosKeySC, "false");
                    spCtr.Collapsed = result == "True";
                    spCtr.ResumeLayout();
                    this._splitContainer = spCtr;
                }

                // The default is the current Delim string, so a missing or non-string registry
                // value leaves the delimiter unchanged.
                string str = RegistryGetValue(RegistryDlgPosDir, RegistryDlgPosKeyDelim, this.Delim).ToString();
                this.Delim = str;

                // Height gets 50 pixels above the list control's minimum, so the caption and
                // borders fit.
                this.MinimumSize = new System.Drawing.Size(userCtrStrechedW, usrCtr.MinimumSize.Height + 50);

                // riposiziono la finestra come era stata lasciata l'ultima volta
                var pos = this.Location;
                // RegistryGetValue returns pos.X or pos.Y itself when nothing is saved, which is
                // why the equality test below detects missing keys.
                pos.X = (int)RegistryGetValue(RegistryDlgPosDir, RegistryDlgPosKeyX, pos.X);
                pos.Y = (int)RegistryGetValue(RegistryDlgPosDir, RegistryDlgPosKeyY, pos.Y);
                // A saved location that falls outside every screen's working area is also
                // rejected, e.g. X = -3000 after a monitor was removed, and the dialog is centred
                // on its parent instead.
                if (pos.Equals(this.Location) || !this.IsPointOnScreen(pos))  // se non trovo le chiavi in registro
                    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                else
                {
                    this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                    this.Location = pos;
                }

                // sposto il separatore
                int res = (int)RegistryGetValue(RegistryDlgPosDir, RegistryDlgPosKeySub, this._myCtr.SplitterPosition);
                this._myCtr.SplitterPosition = res;

                // riscalo la finestra come era stata lasciata l'ultima volta
                var size = this.Size;
                // Same default trick as the location: unchanged values mean no saved size was
                // found.
                size.Height = (int)RegistryGetValue(RegistryDlgPosDir, RegistryDlgPosKeyH, size.Height);
                size.Width = (int)RegistryGetValue(RegistryDlgPosDir, RegistryDlgPosKeyW, size.Width);
                // Without a saved size the width becomes half the primary screen's working area,
                // e.g. 1920 gives 960, and the height keeps its designer value.
                if (size.Equals(this.Size))  // se non trovo le chiavi in registro
                    size.Width = (Screen.PrimaryScreen.WorkingArea.Width) / 2;
                // Both dimensions are then clamped up to MinimumSize, so a saved size smaller than
                // the current minimum cannot shrink the list control below its own minimum.
                if (size.Width < this.MinimumSize.Width)
                    size.Width = this.MinimumSize.Width;
                if (size.Height < this.MinimumSize.Height)
                    size.Height = this.MinimumSize.Height;
                if (!size.Equals(this.Size))
                    this.Size = size;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //------------------------------------------------------------
        // getto il registro se ho chiaio e se è dello stesso tipo altrimenti restituisco il default
        private object RegistryGetValue(string dir, string key, object def)
        {
            // Registry.GetValue gives null here both when the key and when the value is missing.
            // The saved value is accepted only when its runtime type matches the default's, e.g.
            // an int for a DWORD, so def must not be null. A value of another type falls back to
            // def.
            var val = Microsoft.Win32.Registry.GetValue(dir, key, null);
            if (val != null && val.GetType() == def.GetType())
                return val;
            return def;
        }

        //------------------------------------------------------------
        // controllo se il punto appartiene a uno degli schermi
        public bool IsPointOnScreen(System.Drawing.Point pt)
        {
            // Controlla ogni schermo
            foreach (Screen screen in Screen.AllScreens)
            {
                // Se il punto è all'interno dell'area di lavoro dello schermo, restituisce true
                if (screen.WorkingArea.Contains(pt))
                    return true;
            }

            // Se il punto non è all'interno di alcuno schermo, restituisce false
            return false;
        }


        //------------------------------------------------------------
        // cancello tutte le colonni
        public void ClearColumns(bool subTot = false) { this._myCtr.ClearColumns(subTot); }

        //------------------------------------------------------------
        // Inserisco una colonna
        public void InsertColumn(int id, string name, int align = 0, int width = -1,
            bool subTot = false,
            bool hidden = false)
        {
            // Arguments go through unchanged; width -1 and align 0 are the defaults that the list
            // control receives when the caller omits them.
            this._myCtr.InsertColumn(id, name, align, width, subTot, hidden);
        }

        //------------------------------------------------------------
        // Aggiungo un tipo di esportazione
        public void AddType(string name) { this._myCtr.AddType(name); }

        //------------------------------------------------------------
        // Pulisco tipi schermo
        public void ClearTypes() { this._myCtr.ClearTypes(); }

        //------------------------------------------------------------
        // setto il filtro corrente
        public void SetFiltroCurSel(int id) { this._myCtr.SetFiltroCurSel(id); }

        //------------------------------------------------------------
        // Abilita il pulsante chiudi 
        public void EnableCloseButton(int enable) { this._myCtr.EnableCloseButton(enable); }

        //------------------------------------------------------------
        // Abilita il pulsante attiva
        public void EnableActiveButton(int enable) { this._myCtr.EnableActiveButton(enable); }
        //------------------------------------------------------------
        // Abilita la visibilità del pulsante export 
        public void EnableExportButton(int enable) { this._myCtr.EnableExportButton(enable); }

        //------------------------------------------------------------
        // Abilita la visibilità del pulsante disegna
        public void EnableDrawButton(int enable) { this._myCtr.EnableDrawButton(enable); }

        //------------------------------------------------------------
        // Abilita la visibilità della listbox dei sottototali
        public void EnableSubTotalList(int enable) { this._myCtr.EnableSubTotalList(enable); }

        //------------------------------------------------------------
        // Abilita la visibilità della combo boxdei filtri
        public void EnableFilterList(int enable) { this._myCtr.EnableFilterList(enable); }

        //------------------------------------------------------------
        // Seleziona exporter
        public void DlgSetType(int id) { this._myCtr.DlgSetType(id); }

        //------------------------------------------------------------
        // Aggiungo un filtro alla combo box
        public void AddFilter(string add) { this._myCtr.AddFilter(add); }

        //------------------------------------------------------------
        // Elimino tutti i filtri dalla combo
        public void ClearFilters() { this._myCtr.ClearFilters(); }

        //------------------------------------------------
        // leggo una stringa dal registro
        private static bool GetRegistryString(Microsoft.Win32.RegistryKey rKey, string subkey, string name, out string value)
        {
            // Reads one value from a subkey of rKey and returns whether it existed; both the
            // opened subkey and rKey are closed before returning, so the caller's key cannot be
            // used afterwards.
            var getValueOk = false;
            object oValue = null;

            Microsoft.Win32.RegistryKey openkey = rKey.OpenSubKey(subkey);
            if (openkey != null)
            {
                oValue = openkey.GetValue(name);
                if (oValue != null)
                    getValueOk = true;
                openkey.Close();
            }

            // The out parameter is always assigned; a found value of any type is converted with
            // ToString.
            value = getValueOk ? oValue.ToString() : String.Empty;

            rKey.Close();
            return getValueOk;
        }

        //------------------------------------------------
        // inizio l'aggiornamento del pannello attributi
        public void BeginUpdate()
        {
            // Like the other attribute-panel wrappers below, this silently does nothing when the
            // dialog was created without the attribute panel.
            if (this._attrCtr != null)
                this._attrCtr.BeginUpdate();
        }

        //------------------------------------------------
        // termino l'aggiornamento del pannello attributi
        public void EndUpdate()
        {
            if (this._attrCtr != null)
                this._attrCtr.EndUpdate();
        }

        //------------------------------------------------
        // svuoto il pannello attributi
        public void clear()
        {
            if (this._attrCtr != null)
                this._attrCtr.clear();
        }

        //------------------------------------------------
        // aggiungo un editbox
        public void addEdit(LuaTable param)
        {
            // The LuaTable is passed to the attribute control as is; this class does not read it.
            if (this._attrCtr != null)
                this._attrCtr.addEdit(param);
        }

        //------------------------------------------------
        // aggiungo una combobox
        public void addCombo(LuaTable param)
        {
            if (this._attrCtr != null)
                this._attrCtr.addCombo(param);
        }

        //------------------------------------------------
        // cambio lo stato dei parametri in read only se sono di tipo calcolati
        public void setReadOnlyPalette(bool flag)
        {
            if (this._attrCtr != null)
                this._attrCtr.setReadOnlyPalette(flag);
        }

        //------------------------------------------------
        // Abilita o disabilita le categorie
        public void enableCategory(bool flag)
        {
            if (this._attrCtr != null)
                this._attrCtr.enableCategory(flag);
        }

        //------------------------------------------------
        // Aggiorna il layout della griglia 
        public void UpdateLayout()
        {
            if (this._attrCtr != null)
                this._attrCtr.UpdateLayout();
        }

        //------------------------------------------------
        // Salva lo stato dei GrpupRow della griglia
        public void SaveGroupState()
        {
            if (this._attrCtr != null)
                this._attrCtr.SaveGroupState();
        }

        //------------------------------------------------
        // Restore lo stato dei GrpupRow della griglia
        public void RestoreGroupState()
        {
            if (this._attrCtr != null)
                this._attrCtr.RestoreGroupState();
        }

        //------------------------------------------------
        // Setto i metodi
        public void SaveMethod(string mName, LuaFunction method)
        {
            // Stores a Lua function under a name in the attribute control; ignored, like the other
            // wrappers, when there is no attribute panel.
            if (this._attrCtr != null)
                this._attrCtr.SaveMethod(mName, method);
        }

        //------------------------------------------------
        // Quando ho finito il caricamento abilito il dialogo
        private void TopDistNetDlg_Load(object sender, EventArgs e)
        {
            // Runs once the form has loaded, after the constructor has already restored position,
            // size and splitters.
            this._myCtr.OnInitDialog();
        }

        //------------------------------------------------------------
        // salvo lo stato della dialog
        private void TopDistNetDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Location and Size are stored as int, which Registry.SetValue writes as DWORD,
                // matching the int defaults the constructor uses when reading them back.
                var pos = this.Location;
                Microsoft.Win32.Registry.SetValue(RegistryDlgPosDir, RegistryDlgPosKeyX, pos.X);
                Microsoft.Win32.Registry.SetValue(RegistryDlgPosDir, RegistryDlgPosKeyY, pos.Y);
                var size = this.Size;
                Microsoft.Win32.Registry.SetValue(RegistryDlgPosDir, RegistryDlgPosKeyW, size.Width);
                Microsoft.Win32.Registry.SetValue(RegistryDlgPosDir, RegistryDlgPosKeyH, size.Height);
                if (this.ShowAttribPanel && this._splitContainer != null)
                {
                    Microsoft.Win32.Registry.SetValue(RegistryDlgPosDir, RegistryDlgPosKeySP, this._splitContainer.SplitterPosition);
                    // Collapsed is a bool, which Registry.SetValue stores as the string "True" or
                    // "False"; the constructor compares against "True".
                    Microsoft.Win32.Registry.SetValue(RegistryDlgPosDir, RegistryDlgPosKeySC, this._splitContainer.Collapsed);
                }
                Microsoft.Win32.Registry.SetValue(RegistryDlgPosDir, RegistryDlgPosKeySub, this._myCtr.SplitterPosition);
                Microsoft.Win32.Registry.SetValue(RegistryDlgPosDir, RegistryDlgPosKeyDelim, this.Delim);

                // chiudo eventuale dialogo aperto nei progetti
                int top1 = ApiLua.lua_gettop();
                ApiLua.lua_getglobal("CloseBomEnforcedOpenedDocs");
                // lua_call with 0 arguments and 0 results pops the function and leaves nothing, so
                // the stack is already balanced on that path and settop changes nothing there.
                if (ApiLua.lua_isfunction(ApiLua.lua_gettop()))
                    ApiLua.lua_call(0, 0);
                ApiLua.lua_settop(top1);

                // chiudo la cache aperta nelle distinte 2d
                int top2 = ApiLua.lua_gettop();
                // Same pattern as above for a second optional global; a missing global just pushes
                // a non-function that settop then discards.
                ApiLua.lua_getglobal("ClearDynBlkPropsCache");
                if (ApiLua.lua_isfunction(ApiLua.lua_gettop()))
                    ApiLua.lua_call(0, 0);
                ApiLua.lua_settop(top2);
            }
            catch (Exception except)
            {
                throw except;
            }
        }

        //------------------------------------------------------------
        private void TopDistNetDlg_Shown(object sender, EventArgs e) { }

        //------------------------------------------------------------
        // rilascio le risorse
        protected override void Dispose(bool disposing)
        {
            // components holds the bar manager created in InitializeComponent; the list and
            // attribute controls are disposed through the form's control tree by base.Dispose.
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        //------------------------------------------------------------
        // inizializzazione dei componenti grafici
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TopDistNetDlg));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            //
            // barManager1
            //
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            //
            // barDockControlTop
            //
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager1;
            //
            // barDockControlBottom
            //
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager1;
            //
            // barDockControlLeft
            //
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager1;
            //
            // barDockControlRight
            //
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager1;
            //
            // simpleButton1
            //
            resources.ApplyResources(this.simpleButton1, "simpleButton1");
            this.simpleButton1.Name = "simpleButton1";
            //
            // simpleButton2
            //
            resources.ApplyResources(this.simpleButton2, "simpleButton2");
            this.simpleButton2.Name = "simpleButton2";
            //
            // TopDistNetDlg
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.simpleButton2);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IconOptions.ShowIcon = false;
            this.Name = "TopDistNetDlg";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TopDistNetDlg_FormClosing);
            this.Load += new System.EventHandler(this.TopDistNetDlg_Load);
            this.Shown += new System.EventHandler(this.TopDistNetDlg_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
