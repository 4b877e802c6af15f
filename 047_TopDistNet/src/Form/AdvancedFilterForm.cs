/*
 * Runs a dialog where the user builds a filter expression from bracketed predicates such as <name>
 * joined by and, or, not and parentheses, with each bracketed token shown in blue. Load fills the
 * combo from the supplied list and formats any starting text; every button inserts text at the
 * caret, and each resulting TextChanged rebuilds the RTF under the _inciclo guard. OK and the
 * syntax button call the static ValidateFilterExpression, which works through the embedded Lua
 * state. It swaps each token for a call to a stub function in a temporary _EVALFILTERS table,
 * compiles the text as _EVALFILTERS.TEST, runs it, and then drops the table. The static
 * ResolutionErrors list carries errors from the Regex.Replace callback back to the validator, so
 * only one validation may run at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using GalriZa;

namespace TopDistNet.Form
{
    public class AdvancedFilterForm : XtraForm
    {
        /// <summary>
        /// Supplies the combo items in order, so a combo index is also an index into this list.
        /// </summary>
        readonly List<string> _filterFunctions;
        /// <summary>
        /// Holds the starting text, and after OK the text as it stood in the box.
        /// </summary>
        private string _filterComposition;
        /// <summary>
        /// RTF header whose color table makes \cf1 blue (0,0,255); \fs16 sets the size in
        /// half-points, so 8 pt.
        /// </summary>
        private const string Txtrichprefix = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1040 {\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft Sans Serif;}}\r\n{\\colortbl ;\\red0\\green0\\blue255;}\r\n\\viewkind4\\uc1\\pard\\f0\\fs16 ";
        private const string Txtrichsuffix = "\\par\r\n}\r\n";
        /// <summary>
        /// The trailing space ends the RTF control word and is not shown as text; the same holds
        /// for Txttagnormal.
        /// </summary>
        private const string Txttagblu = "\\cf1 ";
        private const string Txttagnormal = "\\cf0 ";
        /// <summary>
        /// Matches a '&lt;' up to the next '&gt;', so tokens cannot contain '&gt;' and do not nest.
        /// </summary>
        private Regex _regex;
        /// <summary>
        /// True while the box is being reformatted, so the TextChanged raised by setting Rtf is
        /// ignored instead of recursing.
        /// </summary>
        private bool _inciclo;

        private IContainer components;
        private RichTextBox rtbComposition;
        private SimpleButton btCanc;
        private SimpleButton btOK;
        private LabelControl labelControl2;
        private SimpleButton sbAddPredicate;
        private LabelControl labelControl1;
        private ComboBoxEdit cmbFilters;
        private SimpleButton sbAddGroupBegin;
        private SimpleButton sbAddGroupEnd;
        private SimpleButton sbAddAnd;
        private SimpleButton sbAddOr;
        private SimpleButton sbAddNot;
        private SimpleButton sbCheckSyntax;

        public AdvancedFilterForm(List<string> filterFunctions, string filterComposition)
        {
            InitializeComponent();
            _filterFunctions = filterFunctions;
            _filterComposition = filterComposition;
        }

        private void AdvancedFilterForm_Load(object sender, EventArgs e)
        {
            for (int i = 0;
                i < _filterFunctions.Count;
                i++)
            {
                cmbFilters.Properties.Items.Add(_filterFunctions[i]);
            }
            _inciclo = false;
            _regex = new Regex("<([^>]*)>");
            if (!string.IsNullOrEmpty(_filterComposition))
            {
                rtbComposition.Text = _filterComposition;
                FormattaRichText();
            }
        }

        public string GetFilterComposition()
        {
            return _filterComposition;
        }

        

        /// <summary>
        /// Rebuilds the whole box as RTF from its plain text, then puts back the caret and
        /// selection, because assigning Rtf resets them. For the text "a &lt;x&gt;" the body
        /// becomes "a \cf1 &lt;x&gt;\cf0 " followed by the suffix.
        /// </summary>
        private void FormattaRichText()
        {
            var sb = new StringBuilder(Txtrichprefix);
            int cursore = rtbComposition.SelectionStart;
            int selection = rtbComposition.SelectionLength;
            // Escaping comes before the color tags are added, so the backslashes in those tags are
            // not escaped.
            String resultString = EscapeRtf(rtbComposition.Text);
            foreach (Match match in _regex.Matches(resultString))
            {
                if (match.Success)
                {
                    // The text is escaped plain text wrapped in RTF, so each bracketed token is simply
                    // surrounded by the blue and normal color tags.
                    resultString = resultString.Replace(match.Value, Txttagblu + match.Value + Txttagnormal);
                }
            }
            sb.Append(resultString);
            sb.Append(Txtrichsuffix);
            rtbComposition.Rtf = sb.ToString();
            rtbComposition.SelectionStart = cursore;
            rtbComposition.SelectionLength = selection;
        }

        private static string EscapeRtf(string s)
        {
            // Backslashes are doubled first; otherwise the backslashes added before the braces
            // would be doubled as well.
            return s.Replace("\\", "\\\\").Replace("{", "\\{").Replace("}", "\\}").Replace("\n", "\\par\r\n");
        }

        private void SetCaretAtEnd()
        {
            rtbComposition.Select(rtbComposition.Text.Length, 0);
        }

        /// <summary>
        /// Puts a space before the caret when the preceding character is not one, so inserted
        /// pieces stay apart. For "(" with the caret at 1, the text becomes "( " and the caret
        /// moves to 2.
        /// </summary>
        private void EnsureTrailSpace()
        {
            if (rtbComposition.Text.Length == 0) return;
            var text = rtbComposition.Text;
            var pos = rtbComposition.SelectionStart;
            // The range check keeps Text[pos - 1] inside the string.
            if (pos > 0 && pos <= text.Length && rtbComposition.Text[pos - 1] != ' ')
            {
                // Assigning Text raises TextChanged and resets the caret, so the caret is put back
                // just after the inserted space.
                rtbComposition.Text = rtbComposition.Text.Insert(pos, " ");
                rtbComposition.Select(pos + 1, 0);
            }
        }

        /// <summary>
        /// Setting Text raises TextChanged, so every insertion is recolored right away.
        /// </summary>
        private void AddTextAtPosition(int pos, String txt)
        {
            rtbComposition.Text = rtbComposition.Text.Insert(pos, txt);
        }

        private void sbAddPredicate_Click(object sender, EventArgs e)
        {
            // Relies on the combo items having been added in the same order as _filterFunctions.
            int index = cmbFilters.SelectedIndex;
            if (index < 0) return;
            string func = _filterFunctions[index];
            EnsureTrailSpace();
            int pos = rtbComposition.SelectionStart;
            // Wraps the entry in angle brackets so the validator and the highlighter both see it
            // as a token.
            AddTextAtPosition(pos, String.Format("<{0}>", func));
            SetCaretAtEnd();
        }

        /// <summary>
        /// Adds no trailing space; the next insertion adds its own leading space through
        /// EnsureTrailSpace.
        /// </summary>
        private void AddSymbol(string sym)
        {
            EnsureTrailSpace();
            int pos = rtbComposition.SelectionStart;
            AddTextAtPosition(pos, sym);
            SetCaretAtEnd();
        }

        private void sbAddAnd_Click(object sender, EventArgs e)
        {
            AddSymbol("and");
        }

        private void sbAddOr_Click(object sender, EventArgs e)
        {
            AddSymbol("or");
        }

        private void sbAddGroupBegin_Click(object sender, EventArgs e)
        {
            AddSymbol("(");
        }

        private void sbAddGroupEnd_Click(object sender, EventArgs e)
        {
            AddSymbol(")");
        }

        private void sbAddNot_Click(object sender, EventArgs e)
        {
            AddSymbol("not");
        }

        private void rtbComposition_TextChanged(object sender, EventArgs e)
        {
            if (_inciclo) return;
            _inciclo = true;
            FormattaRichText();
            _inciclo = false;
        }


        #region static

        private static List<string> ResolutionErrors = new List<string>();

        /// <summary>
        /// Asks Lua's TOPDIST.findFilter for the index matching the description, then reads element
        /// 2 of that row in TOPDIST.cfg.filters as the function name. It returns an empty string if
        /// the lookup fails or gives no number. The stack top is saved first and restored at the
        /// end, whichever branch runs.
        /// </summary>
        public static string GetFilterFuncNameByDescription(string prompt)
        {
            //reperisce il filtro in base al prompt
            string resultFunctionName = string.Empty;
            int top = ApiLua.lua_gettop();
            if (ApiLua.lua_getglobalmulti("TOPDIST.findFilter"))
            {
                ApiLua.lua_pushstring(prompt); //param 
                ApiLua.lua_call(1, 1);
                //restituiact l'indice del filtro
                if (ApiLua.lua_isnumber(-1))
                {
                    double idx = ApiLua.lua_tonumber(-1);
                    if (ApiLua.lua_getglobalmulti("TOPDIST.cfg.filters"))
                    {
                        LuaTable tb = (LuaTable)ApiLua.lua_tonetobj(-1);
                        LuaTable ft = (LuaTable)tb[idx];
                        resultFunctionName = (string)ft[2];
                    }
                }
            }
            ApiLua.lua_settop(top);
            return resultFunctionName;
        }

        /// <summary>
        /// Reports whether lua_getglobalmulti succeeds for BOMFILTERS plus the name, restoring the
        /// stack in both cases.
        /// </summary>
        public static bool IsFilterDefined(string filterFuncName)
        {
            int top = ApiLua.lua_gettop();
            bool isDefined = ApiLua.lua_getglobalmulti("BOMFILTERS." + filterFuncName);
            ApiLua.lua_settop(top);
            return isDefined;
        }

        public static void EnsureTemporaryFunctionsTable()
        {
            ApiLua.lua_dostring("_EVALFILTERS={}");
        }

        public static void ClearTemporaryFunctionsTable()
        {
            ApiLua.lua_dostring("_EVALFILTERS=nil");
        }

        /// <summary>
        /// Defines a stub that ignores prt and returns 1, so the test expression can be compiled
        /// and run without calling the real filter.
        /// </summary>
        public static void AddTemporaryFilter(string filterFuncName)
        {
            ApiLua.lua_dostring(String.Format("_EVALFILTERS.{0} = function(prt) return 1 end", filterFuncName));
        }

        /// <summary>
        /// For the name F1 this gives "_EVALFILTERS.F1(prt)", which replaces the bracketed token in
        /// the expression.
        /// </summary>
        public static string GetTemporaryFilterFunc(string filterFuncName)
        {
            return String.Format("_EVALFILTERS.{0}(prt)",filterFuncName);
        }

        /// <summary>
        /// Compiles the expression as the body of _EVALFILTERS.TEST and returns true when
        /// lua_dostring returns 0. _ERRORMESSAGE is parked in _SAFE_ERRORMESSAGE during the compile
        /// and put back after it.
        /// </summary>
        public static bool SetTemporaryTestFunc(string expression)
        {
            //disattiva la gestione degli errori
            const string askErrorFunc = "_SAFE_ERRORMESSAGE = _ERRORMESSAGE;_ERRORMESSAGE = nil";
            ApiLua.lua_dostring(askErrorFunc);
            int idx = ApiLua.lua_dostring(String.Format(
                "_EVALFILTERS.TEST = function(prt) return {0} end", expression));
            //ripristina la cestione degli errori
            const string restoreErrorFunc = "_ERRORMESSAGE= _SAFE_ERRORMESSAGE;_SAFE_ERRORMESSAGE = nil";
            ApiLua.lua_dostring(restoreErrorFunc);
            return idx==0;
        }

        /// <summary>
        /// Calls _EVALFILTERS.TEST with nil as prt. It returns true only if the call returns 0 and
        /// leaves a number or nil on the stack; with stubs returning 1, "1 and 1" gives 1. The
        /// value from lua_tobool is not used, so true means only that the evaluation ran. Each path
        /// restores the saved stack top.
        /// </summary>
        public static bool EvaluateTemporaryTestFunction()
        {
            int top = ApiLua.lua_gettop();
            //1) recupero la funzione di valutazione del test
            if (!ApiLua.lua_getglobalmulti("_EVALFILTERS.TEST"))
            {
                ApiLua.lua_settop(top);
                return false;
            }
            if (!ApiLua.lua_isfunction(-1))
            {
                ApiLua.lua_settop(top);
                return false;
            }

            //2) predispongo un argomento
            ApiLua.lua_pushnil();
            //3) eseguo la funzione
            if (ApiLua.lua_call(1, 1) != 0)
            {
                ApiLua.lua_settop(top);
                return false;
            }
            //4)recupero il risultato (un boolean previsto)
            if (!ApiLua.lua_isnumber(-1) && !ApiLua.lua_isnil(-1))
            {
                ApiLua.lua_settop(top);
                return false;
            }
            ApiLua.lua_tobool(-1);
            ApiLua.lua_settop(top);
            return true;
        }

        /// <summary>
        /// Called once per token by Regex.Replace. "&lt;Foo&gt;" has length 5, so Substring(1, 3)
        /// gives "Foo". On failure it records an error and returns an empty string, letting the
        /// scan go on and report every bad token.
        /// </summary>
        private static string ResolveFilter(Match match)
        {
            string filterDescription = match.Value.Substring(1, match.Value.Length - 2);
            string filterFuncName = GetFilterFuncNameByDescription(filterDescription);
            if (string.IsNullOrEmpty(filterFuncName))
            {
                ResolutionErrors.Add(String.Format("Impossibile trovare il filtro: {0}", filterDescription));
                return string.Empty;
            }
            if (!IsFilterDefined(filterFuncName))
            {
                ResolutionErrors.Add(String.Format("Funzione non definita per il filtro: {0}", filterDescription));
                return string.Empty;
            }
            AddTemporaryFilter(filterFuncName);
            return GetTemporaryFilterFunc(filterFuncName);
        }

        /// <summary>
        /// Resolution must finish before compiling, because the stubs it defines have to exist when
        /// TEST runs.
        /// </summary>
        public static bool ValidateFilterExpression(string expr, out string errmsg)
        {
            // The list is static and shared, so errors from an earlier call are cleared first.
            ResolutionErrors.Clear();
            //assicura la presenza della tabella temporanea
            EnsureTemporaryFunctionsTable();
            errmsg = string.Empty;
            string express = Regex.Replace(expr, "<([^>]*)>", ResolveFilter,
                RegexOptions.IgnorePatternWhitespace,
                Regex.InfiniteMatchTimeout);
            if (ResolutionErrors.Count > 0)
            {
                // Several unresolved tokens are reported together, joined by ';'.
                errmsg = string.Join(";", ResolutionErrors);
                // Every exit path drops _EVALFILTERS so no stubs are left in the Lua state.
                ClearTemporaryFunctionsTable();
                return false;
            }
            if (!SetTemporaryTestFunc(express))
            {
                errmsg = "Errore di sintassi nell'espressione";
                ClearTemporaryFunctionsTable();
                return false;
            }
            if (!EvaluateTemporaryTestFunction())
            {
                errmsg = "Errore nella valutazione dell'espressione";
                ClearTemporaryFunctionsTable();
                return false;
            }
            ClearTemporaryFunctionsTable();
            return true;

        }


        #endregion

        private void btOK_Click(object sender, EventArgs e)
        {
            string errmsg;
            if (!ValidateFilterExpression(rtbComposition.Text, out errmsg))
            {
                XtraMessageBox.Show(errmsg, "Contoso Software", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // btOK has DialogResult.OK, which would close the form; None keeps it open so the
                // user can fix the expression.
                DialogResult = DialogResult.None;
            }

            _filterComposition = rtbComposition.Text;
        }

        private void sbCheckSyntax_Click(object sender, EventArgs e)
        {
            string errmsg;
            if (!ValidateFilterExpression(rtbComposition.Text, out errmsg))
            {
                XtraMessageBox.Show(errmsg, "Contoso Software", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls from resources and wires the handlers, including
        /// TextChanged, Load and the button clicks used above.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AdvancedFilterForm));
            rtbComposition = new RichTextBox();
            btCanc = new SimpleButton();
            btOK = new SimpleButton();
            labelControl2 = new LabelControl();
            sbAddPredicate = new SimpleButton();
            labelControl1 = new LabelControl();
            cmbFilters = new ComboBoxEdit();
            sbAddGroupBegin = new SimpleButton();
            sbAddGroupEnd = new SimpleButton();
            sbAddAnd = new SimpleButton();
            sbAddOr = new SimpleButton();
            sbAddNot = new SimpleButton();
            sbCheckSyntax = new SimpleButton();
            ((ISupportInitialize)cmbFilters.Properties).BeginInit();
            SuspendLayout();
            // 
            // rtbComposition
            // 
            resources.ApplyResources(rtbComposition, "rtbComposition");
            rtbComposition.AutoWordSelection = true;
            rtbComposition.BorderStyle = BorderStyle.FixedSingle;
            rtbComposition.Name = "rtbComposition";
            rtbComposition.TextChanged += rtbComposition_TextChanged;
            // 
            // btCanc
            // 
            resources.ApplyResources(btCanc, "btCanc");
            btCanc.DialogResult = DialogResult.Cancel;
            btCanc.ImageOptions.Image = (Image)resources.GetObject("btCanc.ImageOptions.Image");
            btCanc.ImageOptions.Location = ImageLocation.MiddleLeft;
            btCanc.Name = "btCanc";
            btCanc.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            // 
            // btOK
            // 
            resources.ApplyResources(btOK, "btOK");
            btOK.DialogResult = DialogResult.OK;
            btOK.ImageOptions.Image = (Image)resources.GetObject("btOK.ImageOptions.Image");
            btOK.ImageOptions.Location = ImageLocation.MiddleLeft;
            btOK.Name = "btOK";
            btOK.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            btOK.Click += btOK_Click;
            // 
            // labelControl2
            // 
            resources.ApplyResources(labelControl2, "labelControl2");
            labelControl2.Name = "labelControl2";
            // 
            // sbAddPredicate
            // 
            resources.ApplyResources(sbAddPredicate, "sbAddPredicate");
            sbAddPredicate.ImageOptions.Location = ImageLocation.MiddleLeft;
            sbAddPredicate.ImageOptions.SvgImage = (SvgImage)resources.GetObject("sbAddPredicate.ImageOptions.SvgImage");
            sbAddPredicate.ImageOptions.SvgImageSize = new Size(20, 20);
            sbAddPredicate.Name = "sbAddPredicate";
            sbAddPredicate.Click += sbAddPredicate_Click;
            // 
            // labelControl1
            // 
            resources.ApplyResources(labelControl1, "labelControl1");
            labelControl1.Name = "labelControl1";
            // 
            // cmbFilters
            // 
            resources.ApplyResources(cmbFilters, "cmbFilters");
            cmbFilters.Name = "cmbFilters";
            cmbFilters.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("cmbFilters.Properties.Buttons"))
            });
            // 
            // sbAddGroupBegin
            // 
            resources.ApplyResources(sbAddGroupBegin, "sbAddGroupBegin");
            sbAddGroupBegin.ImageOptions.Location = ImageLocation.MiddleLeft;
            sbAddGroupBegin.ImageOptions.SvgImageSize = new Size(20, 20);
            sbAddGroupBegin.Name = "sbAddGroupBegin";
            sbAddGroupBegin.Click += sbAddGroupBegin_Click;
            // 
            // sbAddGroupEnd
            // 
            resources.ApplyResources(sbAddGroupEnd, "sbAddGroupEnd");
            sbAddGroupEnd.ImageOptions.Location = ImageLocation.MiddleLeft;
            sbAddGroupEnd.ImageOptions.SvgImageSize = new Size(20, 20);
            sbAddGroupEnd.Name = "sbAddGroupEnd";
            sbAddGroupEnd.Click += sbAddGroupEnd_Click;
            // 
            // sbAddAnd
            // 
            resources.ApplyResources(sbAddAnd, "sbAddAnd");
            sbAddAnd.ImageOptions.Location = ImageLocation.MiddleLeft;
            sbAddAnd.ImageOptions.SvgImageSize = new Size(20, 20);
            sbAddAnd.Name = "sbAddAnd";
            sbAddAnd.Click += sbAddAnd_Click;
            // 
            // sbAddOr
            // 
            resources.ApplyResources(sbAddOr, "sbAddOr");
            sbAddOr.ImageOptions.Location = ImageLocation.MiddleLeft;
            sbAddOr.ImageOptions.SvgImageSize = new Size(20, 20);
            sbAddOr.Name = "sbAddOr";
            sbAddOr.Click += sbAddOr_Click;
            // 
            // sbAddNot
            // 
            resources.ApplyResources(sbAddNot, "sbAddNot");
            sbAddNot.ImageOptions.Location = ImageLocation.MiddleLeft;
            sbAddNot.ImageOptions.SvgImageSize = new Size(20, 20);
            sbAddNot.Name = "sbAddNot";
            sbAddNot.Click += sbAddNot_Click;
            // 
            // sbCheckSyntax
            // 
            resources.ApplyResources(sbCheckSyntax, "sbCheckSyntax");
            sbCheckSyntax.ImageOptions.Location = ImageLocation.MiddleLeft;
            sbCheckSyntax.ImageOptions.SvgImage = (SvgImage)resources.GetObject("sbCheckSyntax.ImageOptions.SvgImage");
            sbCheckSyntax.ImageOptions.SvgImageSize = new Size(16, 16);
            sbCheckSyntax.Name = "sbCheckSyntax";
            sbCheckSyntax.Click += sbCheckSyntax_Click;
            // 
            // AdvancedFilterForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(sbCheckSyntax);
            Controls.Add(sbAddNot);
            Controls.Add(sbAddOr);
            Controls.Add(sbAddAnd);
            Controls.Add(sbAddGroupEnd);
            Controls.Add(sbAddGroupBegin);
            Controls.Add(rtbComposition);
            Controls.Add(btCanc);
            Controls.Add(btOK);
            Controls.Add(labelControl2);
            Controls.Add(sbAddPredicate);
            Controls.Add(labelControl1);
            Controls.Add(cmbFilters);
            IconOptions.ShowIcon = false;
            Name = "AdvancedFilterForm";
            Load += AdvancedFilterForm_Load;
            ((ISupportInitialize)cmbFilters.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
