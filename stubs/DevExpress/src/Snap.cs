// Stands in for DevExpress.XtraRichEdit and DevExpress.Snap (a document and reporting engine, not rebuilt):
// a plain document model of text, fields, tables and lists that the callers build and read back, shown in
// a RichTextBox as plain text. Templates are not parsed; fields are the DOCVARIABLE fields inserted in code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Snap.Core.API;
using DevExpress.XtraRichEdit.API.Native;

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { Undefined, PlainText, Rtf, Html, OpenXml, Doc, Dotx, Docx }

    public class CalculateDocumentVariableEventArgs : EventArgs
    {
        public CalculateDocumentVariableEventArgs(string variableName, ArgumentCollection arguments) { VariableName = variableName; Arguments = arguments; }
        public string VariableName { get; }
        public ArgumentCollection Arguments { get; }
        public object Value { get; set; }
        public bool Handled { get; set; }
        public bool KeepLastParagraph { get; set; }
    }
    public delegate void CalculateDocumentVariableEventHandler(object sender, CalculateDocumentVariableEventArgs e);
}

namespace DevExpress.XtraRichEdit.API.Native
{
    public enum WidthType { None, Auto, FiftiethsOfPercent, Fixed }

    public class DocumentPosition
    {
        public DocumentPosition(int pos) { ToInt = pos; }
        public int ToInt { get; }
        public override string ToString() => ToInt.ToString();
    }

    public class DocumentRange
    {
        public DocumentRange(int start, int length) { Start = new DocumentPosition(start); End = new DocumentPosition(start + length); Length = length; }
        public DocumentPosition Start { get; }
        public DocumentPosition End { get; }
        public int Length { get; }
    }

    public class Argument
    {
        public Argument(string value) { Value = value; }
        public string Value { get; }
        public override string ToString() => Value;
    }
    public class ArgumentCollection : List<Argument> { }

    /// <summary>A DOCVARIABLE field: its code range and result range in the document text.</summary>
    public class Field
    {
        internal Field(SubDocument doc, string variable, int start) { Document = doc; Variable = variable; Start = start; }
        internal readonly SubDocument Document;
        internal readonly string Variable;
        internal int Start;
        internal string Result = "";
        public string Code => " DOCVARIABLE \"" + Variable + "\" ";
        /// <summary>
        /// ShowCodes is only stored; the field code always stays in the text shown. DevExpress
        /// displays either the code or the result depending on this flag.
        /// </summary>
        public bool ShowCodes { get; set; }
        /// <summary>
        /// Locked is stored but UpdateField never checks it, so a locked field is still
        /// recalculated in this stub. In DevExpress, a locked field keeps its result on update.
        /// </summary>
        public bool Locked { get; set; }
        public DocumentRange Range => new DocumentRange(Start, Document.FieldLength(this));
        public DocumentRange CodeRange => new DocumentRange(Start, Code.Length);
        public DocumentRange ResultRange => new DocumentRange(Start + Code.Length, Result.Length);
        public void Update() => Document.UpdateField(this);
    }

    public class FieldCollection : List<Field>
    {
        readonly SubDocument _doc;
        internal FieldCollection(SubDocument doc) { _doc = doc; }
        public void Update() { foreach (var f in this.ToList()) f.Update(); }
        public Field Create(DocumentPosition pos, string code) => _doc.CreateField(pos, code);
    }

    public class TableBorder { public Color LineColor { get; set; } public int LineThickness { get; set; } }
    public class TableCellBorders
    {
        public TableBorder Left { get; } = new TableBorder();
        public TableBorder Right { get; } = new TableBorder();
        public TableBorder Top { get; } = new TableBorder();
        public TableBorder Bottom { get; } = new TableBorder();
    }

    public class TableCell
    {
        internal readonly StringBuilder Text = new StringBuilder();
        internal int Offset;
        public TableCellBorders Borders { get; } = new TableCellBorders();
        public Color BackgroundColor { get; set; }
        public DocumentRange ContentRange => new DocumentRange(Offset, Text.Length);
        public DocumentRange Range => ContentRange;
    }
    public class TableCellCollection : List<TableCell> { }
    public class TableRow
    {
        public TableCellCollection Cells { get; } = new TableCellCollection();
        public TableCell this[int column] => Cells[column];
    }
    public class TableRowCollection : List<TableRow>
    {
        public TableRow First => this.FirstOrDefault();
        public TableRow Last => this.LastOrDefault();
    }

    public class Table
    {
        internal Table(int rows, int columns, int offset)
        {
            for (int r = 0; r < rows; r++) { var row = new TableRow(); for (int c = 0; c < columns; c++) row.Cells.Add(new TableCell { Offset = offset }); Rows.Add(row); }
        }
        public TableRowCollection Rows { get; } = new TableRowCollection();
        public TableRow FirstRow => Rows.First;
        public TableRow LastRow => Rows.Last;
        public TableCell this[int row, int column] => Rows[row].Cells[column];
        public int PreferredWidth { get; private set; }
        public WidthType PreferredWidthType { get; private set; }
        public void SetPreferredWidth(int width, WidthType type) { PreferredWidth = width; PreferredWidthType = type; }
        /// <summary>
        /// Empty in this stub, so nothing is batched. In DevExpress, these suspend updates of the
        /// table until EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }

    public class TableCollection : List<Table>
    {
        readonly SubDocument _doc;
        internal TableCollection(SubDocument doc) { _doc = doc; }
        public Table Create(DocumentPosition pos, int rowCount, int columnCount) { var t = new Table(rowCount, columnCount, pos.ToInt); Add(t); _doc.Changed(); return t; }
    }

    public class CharacterProperties
    {
        internal CharacterProperties(DocumentRange range) { Range = range; }
        public DocumentRange Range { get; }
        public bool? Bold { get; set; }
        public bool? Italic { get; set; }
        public Color? ForeColor { get; set; }
        public Color? BackColor { get; set; }
        public string FontName { get; set; }
        public float? FontSize { get; set; }
    }

    /// <summary>Document text with its fields and tables; each table cell keeps its own text.</summary>
    public class SubDocument
    {
        readonly StringBuilder _text = new StringBuilder();
        internal event EventHandler ContentChanged;
        internal Func<string, ArgumentCollection, object> ResolveVariable;
        public SubDocument() { Fields = new FieldCollection(this); Tables = new TableCollection(this); }
        public FieldCollection Fields { get; }
        public TableCollection Tables { get; }
        public List<CharacterProperties> CharacterFormats { get; } = new List<CharacterProperties>();
        public DocumentRange Range => new DocumentRange(0, _text.Length);
        public string Text => _text.ToString();
        internal void Changed() => ContentChanged?.Invoke(this, EventArgs.Empty);

        internal int FieldLength(Field f) => f.Code.Length + f.Result.Length;
        public string GetText(DocumentRange range) => _text.ToString(range.Start.ToInt, Math.Min(range.Length, _text.Length - range.Start.ToInt));
        public DocumentRange InsertText(DocumentPosition pos, string text)
        {
            var cell = Tables.SelectMany(t => t.Rows).SelectMany(r => r.Cells).FirstOrDefault(c => c.Offset + c.Text.Length == pos.ToInt && c.Text.Length == 0) ?? CellAt(pos);
            if (cell != null) { cell.Text.Append(text); Changed(); return new DocumentRange(pos.ToInt, text.Length); }
            _text.Insert(pos.ToInt, text);
            Shift(pos.ToInt, text.Length);
            Changed();
            return new DocumentRange(pos.ToInt, text.Length);
        }
        TableCell CellAt(DocumentPosition pos) => Tables.SelectMany(t => t.Rows).SelectMany(r => r.Cells).LastOrDefault(c => c.ContentRange.End.ToInt == pos.ToInt);
        public void AppendText(string text) => InsertText(Range.End, text);
        public void Delete(DocumentRange range)
        {
            foreach (var f in Fields.Where(f => f.Start >= range.Start.ToInt && f.Start < range.End.ToInt).ToList()) Fields.Remove(f);
            var len = Math.Min(range.Length, _text.Length - range.Start.ToInt);
            if (len > 0) _text.Remove(range.Start.ToInt, len);
            Shift(range.Start.ToInt, -range.Length);
            Changed();
        }
        void Shift(int from, int by) { foreach (var f in Fields) if (f.Start > from) f.Start += by; }
        /// <summary>Adds a DOCVARIABLE field; its code is kept in the text, its result follows it.</summary>
        public Field CreateField(DocumentPosition pos, string code)
        {
            var m = System.Text.RegularExpressions.Regex.Match(code ?? "", "DOCVARIABLE\\s+\"?([^\"\\s]+)\"?", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            var f = new Field(this, m.Success ? m.Groups[1].Value : code, pos.ToInt);
            _text.Insert(pos.ToInt, f.Code);
            Shift(pos.ToInt, f.Code.Length);
            Fields.Add(f);
            Changed();
            return f;
        }
        internal void UpdateField(Field f)
        {
            var value = ResolveVariable?.Invoke(f.Variable, new ArgumentCollection { new Argument(f.Variable) });
            var old = f.Result.Length;
            _text.Remove(f.Start + f.Code.Length, Math.Min(old, _text.Length - f.Start - f.Code.Length));
            f.Result = value?.ToString() ?? "";
            _text.Insert(f.Start + f.Code.Length, f.Result);
            Shift(f.Start + 1, f.Result.Length - old);
            Changed();
        }
        /// <summary>
        /// Returns new properties with every value null rather than the range's current formatting,
        /// and EndUpdateCharacters only records them, so the displayed text is never formatted.
        /// DevExpress applies these changes to the range.
        /// </summary>
        public CharacterProperties BeginUpdateCharacters(DocumentRange range) => new CharacterProperties(range);
        public void EndUpdateCharacters(CharacterProperties properties) => CharacterFormats.Add(properties);
        public void BeginUpdate() { }
        public void EndUpdate() => Changed();

        /// <summary>The text with each table laid out as tab-separated rows.</summary>
        public virtual string Render()
        {
            var sb = new StringBuilder(_text.ToString());
            // Tables are appended after all the text, one line per row, wherever they were
            // created. In DevExpress, a table sits at its insertion position.
            foreach (var t in Tables) foreach (var r in t.Rows) sb.AppendLine().Append(string.Join("\t", r.Cells.Select(c => c.Text.ToString())));
            return sb.ToString();
        }
    }

    public class Document : SubDocument { }
}

namespace DevExpress.Snap.Core.API
{
    using DevExpress.XtraRichEdit;

    public class Parameter
    {
        public string Name { get; set; }
        public Type Type { get; set; } = typeof(string);
        public object Value { get; set; }
    }
    public class ParameterCollection : List<Parameter> { }

    /// <summary>A list bound to a data source: a header and a row template, repeated for each data row.</summary>
    public class SnapList
    {
        readonly SnapDocument _owner;
        internal SnapList(SnapDocument owner, string name, int position) { _owner = owner; Name = name; Position = position; Field = new SnapListField(this); }
        public string Name { get; set; }
        internal int Position;
        public string DataSourceName { get; set; }
        public string DataMember { get; set; }
        public SnapDocument ListHeader { get; } = new SnapDocument();
        public SnapDocument RowTemplate { get; } = new SnapDocument();
        public SnapDocument ListFooter { get; } = new SnapDocument();
        public SnapListField Field { get; }
        public void BeginUpdate() { }
        public void EndUpdate() => _owner.Changed();
        internal SnapDocument Owner => _owner;
    }

    public class SnapListField
    {
        readonly SnapList _list;
        internal SnapListField(SnapList list) { _list = list; }
        public void Update() => _list.Owner.Changed();
    }

    public class SnapText
    {
        public SnapText(string dataFieldName) { DataFieldName = dataFieldName; }
        public string DataFieldName { get; set; }
    }

    public class SnapDocument : DevExpress.XtraRichEdit.API.Native.Document
    {
        public ParameterCollection Parameters { get; } = new ParameterCollection();
        public List<SnapList> Lists { get; } = new List<SnapList>();
        public List<SnapText> SnTexts { get; } = new List<SnapText>();
        internal DataSourceInfoCollection DataSources;
        public SnapList CreateSnList(DevExpress.XtraRichEdit.API.Native.DocumentPosition pos, string name) { var l = new SnapList(this, name, pos.ToInt); Lists.Add(l); return l; }
        /// <summary>A data field placeholder; in a row template it is filled per data row.</summary>
        public SnapText CreateSnText(DevExpress.XtraRichEdit.API.Native.DocumentPosition pos, string dataFieldName)
        {
            var t = new SnapText(dataFieldName);
            SnTexts.Add(t);
            InsertText(pos, "«" + dataFieldName + "»");
            return t;
        }
        /// <summary>The text, with each list laid out over the rows of its data source.</summary>
        public override string Render()
        {
            var sb = new StringBuilder(base.Render());
            foreach (var l in Lists)
            {
                sb.AppendLine().Append(l.ListHeader.Render());
                var table = DataSources?[l.DataSourceName ?? l.Name]?.DataSource as DataTable;
                if (table == null) continue;
                var template = l.RowTemplate.Render();
                foreach (DataRow r in table.Rows)
                {
                    var line = template;
                    foreach (DataColumn c in table.Columns) line = line.Replace("«" + c.ColumnName + "»", Convert.ToString(r[c]));
                    sb.AppendLine().Append(line.Trim('\r', '\n'));
                }
            }
            return sb.ToString();
        }
    }

    public class DataSourceInfo
    {
        public DataSourceInfo(string name, object dataSource) { DataSourceName = name; DataSource = dataSource; }
        public string DataSourceName { get; }
        public object DataSource { get; }
    }

    public class DataSourceInfoCollection : List<DataSourceInfo>
    {
        public DataSourceInfo this[string name] => this.FirstOrDefault(d => string.Equals(d.DataSourceName, name, StringComparison.InvariantCultureIgnoreCase));
        public void Add(string name, object dataSource) => Add(new DataSourceInfo(name, dataSource));
    }
}

namespace DevExpress.Snap
{
    using DevExpress.XtraRichEdit;

    /// <summary>Shows the document as plain text in a read-only RichTextBox; fields ask CalculateDocumentVariable.</summary>
    public class SnapControl : RichTextBox, ISupportInitialize
    {
        SnapDocument _doc;
        public SnapControl() { ReadOnly = true; Document = new SnapDocument(); }
        public DataSourceInfoCollection DataSources { get; } = new DataSourceInfoCollection();
        public object MenuManager { get; set; }
        public DocumentFormat LoadedFormat { get; private set; }
        public string LoadedFileName { get; private set; }
        public event CalculateDocumentVariableEventHandler CalculateDocumentVariable;
        public SnapDocument Document
        {
            get => _doc;
            private set
            {
                _doc = value;
                _doc.DataSources = DataSources;
                _doc.ContentChanged += (s, e) => Text = _doc.Render();
                _doc.ResolveVariable = (name, args) =>
                {
                    var e = new CalculateDocumentVariableEventArgs(name, args);
                    CalculateDocumentVariable?.Invoke(this, e);
                    // The value is returned whether or not a handler set Handled, and
                    // KeepLastParagraph is never read. In DevExpress, the value is used only once
                    // Handled is true.
                    return e.Value;
                };
            }
        }
        /// <summary>Starts a new document from the template file; the template's content is not read.</summary>
        public void LoadDocumentTemplate(string fileName, DocumentFormat format)
        {
            LoadedFileName = fileName;
            LoadedFormat = format;
            var parameters = _doc.Parameters.ToList();
            Document = new SnapDocument();
            _doc.Parameters.AddRange(parameters);
            Text = "";
        }
        public void BeginUpdate() { }
        public void EndUpdate() => Text = _doc.Render();
        public void BeginInit() { }
        public void EndInit() { }
        /// <summary>
        /// Empty in this stub, so no preview appears, unlike DevExpress, which opens a print
        /// preview window.
        /// </summary>
        public void ShowPrintPreview() { }
    }
}
