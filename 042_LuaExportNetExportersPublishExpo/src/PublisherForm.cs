/*
 * Loads an optional Word template into a Snap editor and registers two data tables as the data
 * sources LOL and SUBTOTALS, plus a BomDescription parameter. It then replaces DOCVARIABLE fields
 * named LOL and SUBTOTALS with data-bound Snap lists. Field updates go through
 * CalculateDocumentVariable, which ResolveVariable answers by looking up a document parameter with
 * the variable's name. The _updateFields flag stops re-entry while one variable is being resolved.
 * InsertLol and InsertSubtotals build the same header-plus-row-template table from their table's
 * columns, and FormatList styles both.
 */
using System;
using System.Data;
using DevExpress.XtraEditors;
using System.IO;
using DevExpress.Snap.Core.API;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit;
using System.Text.RegularExpressions;
using System.Drawing;

namespace LuaExportNet.Exporters.PublishExporter
{
    ///<summary>
    ///<para>Builds a Microsoft Word compatible document.</para>
    ///</summary>
    public partial class PublisherForm : XtraForm
    {
        #region Public Variables

        /// <summary>
        /// Registered as the LOL data source on load; its columns decide how many cells, headers
        /// and bound fields the LOL list gets.
        /// </summary>
        public DataTable LolData { get; set; }
        /// <summary>
        /// Registered as the SUBTOTALS data source; it becomes a list only when ExportSubtotals is
        /// true.
        /// </summary>
        public DataTable SubtotalsData { get; set; }
        /// <summary>
        /// Becomes the value of the BomDescription document parameter; null is replaced by "-".
        /// </summary>
        public string BomDescription { get; set; }
        /// <summary>
        /// Path of a .dotx template, loaded only when File.Exists is true; otherwise the control
        /// keeps its current document.
        /// </summary>
        public string TemplateDocumentPath { get; set; }
        /// <summary>
        /// When false, SUBTOTALS fields stay in place and ResolveVariable later gives them their
        /// default value.
        /// </summary>
        public bool ExportSubtotals { get; set; }

        #endregion

        #region Constructor

        ///<summary>
        ///<para>PublisherForm class constructor.</para>
        ///</summary>
        public PublisherForm()
        {
            InitializeComponent();
            // Starts true so the first CalculateDocumentVariable event is answered;
            // ResolveVariable clears and restores it.
            _updateFields = true;
        }

        #endregion

        #region Public Functions
        #endregion

        #region Private Functions

        ///<summary>
        ///<para>Main form load event.</para>
        ///</summary>
        ///<param name="sender">Form object</param>
        ///<param name="e">Event data</param>
        private void PrintForm_Load(object sender, EventArgs e)
        {
            // Must run before ReplaceBomFields, because InsertLol and InsertSubtotals look these
            // names up and insert nothing if they are missing.
            snapControl1.DataSources.Add("LOL", this.LolData);
            snapControl1.DataSources.Add("SUBTOTALS", this.SubtotalsData);

            // A missing file or a null path skips the template without error.
            if (File.Exists(TemplateDocumentPath))
                snapControl1.LoadDocumentTemplate(TemplateDocumentPath, DevExpress.XtraRichEdit.DocumentFormat.Dotx);

            var parameter = new Parameter
            {
                Name = "BomDescription",
                Type = typeof(string),
                Value = BomDescription ?? "-"
            };

            // Added before the field update so ResolveVariable can find it for DOCVARIABLE
            // "BomDescription".
            snapControl1.Document.Parameters.Add(parameter);

            // Ocultar os DockPanels
            fieldListDockPanel1.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            reportExplorerDockPanel1.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;

            // Substituir LOL e SUBTOTALS pela tabela real em runtime
            ReplaceBomFields();
            // Runs after the replacement, so only DOCVARIABLE fields that were not turned into
            // lists still need a value from ResolveVariable.
            UpdateFieldsContent();
        }

        ///<summary>
        ///<para>Checks if a DOCVARIABLE field code is for a specific variable.</para>
        ///</summary>
        ///<param name="fieldCode">The raw field code text (e.g., " DOCVARIABLE "LOL" ")</param>
        ///<param name="variableName">The variable name to check for (e.g., "LOL")</param>
        ///<returns>True if the field code matches the variable, false otherwise</returns>
        private bool IsDocVariable(string fieldCode, string variableName)
        {
            // Leading and trailing spaces are removed so a code like " DOCVARIABLE "LOL" " still
            // starts with the keyword.
            string trimmed = fieldCode.Trim();
            if (!trimmed.StartsWith("DOCVARIABLE", StringComparison.InvariantCultureIgnoreCase))
                return false;

            // Extrair parte do nome do campo usando regex
            Regex re = new Regex(@"""(.*?)""");
            // The pattern is non-greedy, so each match ends at the next quote; for DOCVARIABLE
            // "SUBTOTALS" "x" there are two matches, and only the first names the variable.
            MatchCollection matches = re.Matches(trimmed);
            // An unquoted name such as DOCVARIABLE LOL has no match and returns false.
            if (matches.Count < 1)
                return false;

            Match firstArg = matches[0];
            if (firstArg.Groups.Count < 2)
                return false;

            string varName = firstArg.Groups[1].Value;
            // The comparison ignores case, so "lol" and "LOL" both match.
            return varName.Equals(variableName, StringComparison.InvariantCultureIgnoreCase);
        }

        ///<summary>
        ///<para>Replaces the DOCVARIABLE LOL and SUBTOTALS fields with actual table content.</para>
        ///</summary>
        private void ReplaceBomFields()
        {
            // Both the control and the document are held in update mode until every replacement is
            // done; the nested finally blocks release them in reverse order even if an insert
            // throws.
            snapControl1.BeginUpdate();
            try
            {
                SnapDocument doc = snapControl1.Document;
                doc.BeginUpdate();
                try
                {
                    FieldCollection fields = doc.Fields;
                    // Walks from the last field to the first, so deleting a field and inserting a
                    // list never shifts the index of a field not yet visited.
                    for (int i = fields.Count - 1; i >= 0; i--)
                    {
                        Field field = fields[i];
                        // Codes are shown only while the code text is read and are hidden right
                        // after, leaving the field showing its result.
                        field.ShowCodes = true;
                        string fieldCode = doc.GetText(field.CodeRange);
                        field.ShowCodes = false;

                        if (IsDocVariable(fieldCode, "LOL"))
                        {
                            // The start is taken before Delete, so the new list lands where the
                            // field used to be.
                            DocumentPosition pos = field.Range.Start;
                            doc.Delete(field.Range);
                            InsertLol(doc, pos);
                        }
                        else if (IsDocVariable(fieldCode, "SUBTOTALS") && this.ExportSubtotals)
                        {
                            DocumentPosition pos = field.Range.Start;
                            doc.Delete(field.Range);
                            InsertSubtotals(doc, pos);
                        }
                    }
                }
                finally
                {
                    doc.EndUpdate();
                }
            }
            finally
            {
                snapControl1.EndUpdate();
            }
        }

        ///<summary>
        ///<para>Updates the Snap control fields content with actual data.</para>
        ///</summary>
        private void UpdateFieldsContent()
        {
            SnapDocument doc = snapControl1.Document;
            if (doc == null)
                return;

            // Updating the fields raises CalculateDocumentVariable for any remaining DOCVARIABLE
            // fields.
            doc.Fields.Update();
        }

        ///<summary>
        ///<para>Resolves Document Variables.</para>
        ///</summary>
        ///<param name="sender">SnapControl object</param>
        ///<param name="e">Event data</param>
        private void snapControl1_CalculateDocumentVariable(object sender, CalculateDocumentVariableEventArgs e)
        {
            // Skips events raised while ResolveVariable is already running.
            if (!_updateFields)
                return;

            ResolveVariable(e);
        }

        ///<summary>
        ///<para>Resolves a variable.</para>
        ///</summary>
        ///<param name="args">Calculate document variable event data</param>
        private void ResolveVariable(CalculateDocumentVariableEventArgs args)
        {
            try
            {
                // Cleared so any nested event returns at once; the finally block sets it back even
                // after an exception.
                _updateFields = false;

                string variableName = args.VariableName;
                ArgumentCollection arguments = args.Arguments;

                DocVariableExtender.GetFormat(arguments);
                // Used when no parameter supplies a value.
                string defaultValue = DocVariableExtender.GetDefaultValue(arguments);

                object value = null;
                bool handled = false;

                SnapDocument doc = snapControl1.Document;

                // LOL and SUBTOTALS skip the lookup and get the default value with Handled false,
                // for example a SUBTOTALS field left in place because ExportSubtotals is false.
                bool isLol = variableName.Equals("LOL", StringComparison.InvariantCultureIgnoreCase);
                bool isSubtotals = variableName.Equals("SUBTOTALS", StringComparison.InvariantCultureIgnoreCase);

                if (!isLol && !isSubtotals)
                {
                    Parameter parameter = null;
                    // The first parameter whose name matches, ignoring case, wins.
                    foreach (Parameter item in doc.Parameters)
                    {
                        if (item.Name.Equals(variableName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            parameter = item;
                            break;
                        }
                    }

                    if (parameter != null)
                    {
                        // For DOCVARIABLE "BomDescription" with a null BomDescription, this yields
                        // "-".
                        value = parameter.Value;
                        handled = true;
                    }
                }

                // A matched parameter with a null Value still falls back to the default value but
                // keeps Handled true.
                args.Value = value ?? defaultValue;
                args.Handled = handled;
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box instead of being thrown to the Snap control.
                XtraMessageBox.Show(string.Format("Error resolving document variable: {0}", ex.Message), "Example Software");
            }
            finally
            {
                _updateFields = true;
            }
        }

        ///<summary>
        ///<para>Inserts LOL content at the specified position.</para>
        ///</summary>
        ///<param name="doc">SnapDocument instance</param>
        ///<param name="pos">Insertion position</param>
        private void InsertLol(SnapDocument doc, DocumentPosition pos)
        {
            // The name registered in PrintForm_Load.
            DataSourceInfo dataSourceInfo = snapControl1.DataSources["LOL"];
            if (dataSourceInfo == null)
                return;

            // A source that is not a DataTable yields no list.
            DataTable dt = dataSourceInfo.DataSource as DataTable;
            if (dt == null)
                return;

            int columnCount = dt.Columns.Count;
            // Creates the list at the position the deleted field held.
            SnapList list = doc.CreateSnList(pos, "LOL");

            list.BeginUpdate();
            list.DataSourceName = dataSourceInfo.DataSourceName;

            // Header
            SnapDocument headerDoc = list.ListHeader;
            // A one-row table with one cell per column; cell i gets the caption of column i.
            TableCellCollection headerCells = headerDoc.Tables
                .Create(headerDoc.Range.End, 1, columnCount)
                .FirstRow.Cells;

            for (int i = 0; i < headerCells.Count; i++)
            {
                string headerText = dt.Columns[i].Caption;
                headerDoc.InsertText(headerCells[i].ContentRange.End, headerText);
            }

            // Row Template
            SnapDocument rowDoc = list.RowTemplate;
            // Each row-template cell holds a Snap text field bound to the column name, so the list
            // repeats this row once per record.
            TableCellCollection rowCells = rowDoc.Tables
                .Create(rowDoc.Range.End, 1, columnCount)
                .FirstRow.Cells;

            for (int i = 0; i < rowCells.Count; i++)
            {
                string fieldName = dt.Columns[i].ColumnName;
                rowDoc.CreateSnText(rowCells[i].ContentRange.End, fieldName);
            }

            // Formatting is applied while the list is still in update mode; Field.Update
            // afterwards fills it with data.
            FormatList(list);
            list.EndUpdate();

            list.Field.Update();
        }

        ///<summary>
        ///<para>Inserts SUBTOTALS content at the specified position.</para>
        ///</summary>
        ///<param name="doc">SnapDocument instance</param>
        ///<param name="pos">Insertion position</param>
        private void InsertSubtotals(SnapDocument doc, DocumentPosition pos)
        {
            // Same steps as InsertLol, for the SUBTOTALS source.
            DataSourceInfo dataSourceInfo = snapControl1.DataSources["SUBTOTALS"];
            if (dataSourceInfo == null)
                return;

            DataTable dt = dataSourceInfo.DataSource as DataTable;
            if (dt == null)
                return;

            int columnCount = dt.Columns.Count;
            SnapList list = doc.CreateSnList(pos, "SUBTOTALS");

            list.BeginUpdate();
            list.DataSourceName = dataSourceInfo.DataSourceName;

            // Header
            SnapDocument headerDoc = list.ListHeader;
            TableCellCollection headerCells = headerDoc.Tables
                .Create(headerDoc.Range.End, 1, columnCount)
                .FirstRow.Cells;

            for (int i = 0; i < headerCells.Count; i++)
            {
                string headerText = dt.Columns[i].Caption;
                headerDoc.InsertText(headerCells[i].ContentRange.End, headerText);
            }

            // Row Template
            SnapDocument rowDoc = list.RowTemplate;
            TableCellCollection rowCells = rowDoc.Tables
                .Create(rowDoc.Range.End, 1, columnCount)
                .FirstRow.Cells;

            for (int i = 0; i < rowCells.Count; i++)
            {
                string fieldName = dt.Columns[i].ColumnName;
                rowDoc.CreateSnText(rowCells[i].ContentRange.End, fieldName);
            }

            FormatList(list);
            list.EndUpdate();

            list.Field.Update();
        }

        private void FormatList(SnapList list)
        {
            // Header
            SnapDocument headerDoc = list.ListHeader;
            if (headerDoc.Tables.Count > 0)
            {
                var table = headerDoc.Tables[0];
                // 5000 fiftieths of a percent is 100 percent of the available width.
                table.SetPreferredWidth(5000, WidthType.FiftiethsOfPercent);

                foreach (var row in table.Rows)
                {
                    foreach (var cell in row.Cells)
                    {
                        // set colors
                        cell.Borders.Left.LineColor = System.Drawing.Color.White;
                        cell.Borders.Right.LineColor = System.Drawing.Color.White;
                        cell.Borders.Top.LineColor = System.Drawing.Color.White;
                        cell.Borders.Bottom.LineColor = System.Drawing.Color.White;

                        cell.BackgroundColor = System.Drawing.Color.SteelBlue;

                        // Character formatting is changed inside a begin/end pair and applied by
                        // EndUpdateCharacters; the text becomes bold and white.
                        var header = headerDoc.BeginUpdateCharacters(cell.ContentRange);
                        header.Bold = true;
                        header.ForeColor = System.Drawing.Color.White;
                        headerDoc.EndUpdateCharacters(header);
                    }
                }

            }

            // Row Template
            SnapDocument rowDoc = list.RowTemplate;
            if (headerDoc.Tables.Count > 0)
            {
                // Only the bottom border of each record row stays visible, in LightGray, so
                // records are separated by horizontal lines.
                var table = rowDoc.Tables[0];
                table.SetPreferredWidth(5000, WidthType.FiftiethsOfPercent);

                foreach (var row in table.Rows)
                {
                    foreach (var cell in row.Cells)
                    {
                        // set colors
                        cell.Borders.Left.LineColor = System.Drawing.Color.Transparent;
                        cell.Borders.Right.LineColor = System.Drawing.Color.Transparent;
                        cell.Borders.Top.LineColor = System.Drawing.Color.Transparent;
                        cell.Borders.Bottom.LineColor = System.Drawing.Color.LightGray;
                    }
                }

            }

        }

        ///<summary>
        ///<para>Clean up any resources being used.</para>
        ///</summary>
        ///<param name="disposing">True if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's components are released only on an explicit dispose, not from a
            // finalizer.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion
    }
}
