// Stands in for DevExpress WinForms (XtraEditors input box, tooltip items, button image options):
// the members part 019 calls, as plain WinForms.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class ToolTipTitleItem
    {
        public string Text { get; set; }
        public override string ToString() => Text;
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
        public int LeftIndent { get; set; }
        public override string ToString() => Text;
    }
}

namespace DevExpress.XtraEditors
{
    public class ButtonImageOptions
    {
        public Image Image { get; set; }
    }

    public class XtraInputBoxArgs
    {
        public BaseEdit Editor { get; set; }
        public string Caption { get; set; }
        public string Prompt { get; set; }
        public object DefaultResponse { get; set; }
    }

    /// <summary>A small modal dialog: the prompt, the editor, OK and Cancel. OK gives the editor's value, Cancel null.</summary>
    public static class XtraInputBox
    {
        public static object Show(XtraInputBoxArgs args)
        {
            var editor = args.Editor ?? new TextEdit();
            editor.EditValue = args.DefaultResponse;
            using (var form = new XtraForm { Text = args.Caption, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(320, 100), MinimizeBox = false, MaximizeBox = false })
            {
                var ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(150, 68) };
                var cancel = new SimpleButton { Text = "Annulla", DialogResult = DialogResult.Cancel, Location = new Point(235, 68) };
                editor.SetBounds(10, 36, 300, 22);
                form.Controls.AddRange(new Control[] { new LabelControl { Text = args.Prompt, Location = new Point(10, 10), AutoSize = true }, editor, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog() == DialogResult.OK ? editor.EditValue : null;
            }
        }
    }
}

namespace DevExpress.XtraGrid
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;

    /// <summary>Writes the grid's rows (header first) as CSV, an HTML table, or a plain one-font PDF.</summary>
    internal static class TextExport
    {
        public static void Csv(string path, List<string[]> rows) =>
            File.WriteAllLines(path, rows.Select(r => string.Join(";", r.Select(v => "\"" + (v ?? "").Replace("\"", "\"\"") + "\""))), Encoding.UTF8);

        public static void Html(string path, List<string[]> rows) =>
            File.WriteAllText(path, "<html><body><table border=\"1\">\n" + string.Concat(rows.Select((r, i) => "<tr>" + string.Concat(r.Select(v => (i == 0 ? "<th>" : "<td>") + WebUtility.HtmlEncode(v) + (i == 0 ? "</th>" : "</td>"))) + "</tr>\n")) + "</table></body></html>\n", Encoding.UTF8);

        /// <summary>One A4 page per 60 rows, in Courier 8, each row's cells joined by " | ".</summary>
        public static void Pdf(string path, List<string[]> rows)
        {
            // Pages are cut at every 60 rows, whatever the text length. A 130-row list gives three
            // pages of 60, 60 and 10 rows. DevExpress's own PDF export instead lays the grid out
            // with its appearance.
            var pages = rows.Select((r, i) => new { r, i }).GroupBy(x => x.i / 60, x => string.Join(" | ", x.r)).ToList();
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Courier >>" };
            var kids = new List<string>();
            foreach (var page in pages)
            {
                var text = new StringBuilder("BT /F1 8 Tf 20 820 Td 10 TL\n");
                foreach (var line in page)
                    text.Append("(" + new string(line.Select(c => c < 128 ? c : '?').ToArray()).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T*\n");
                text.Append("ET");
                objects.Add("<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + objects.Count + " 0 R >>");
                kids.Add(objects.Count + " 0 R");
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids) + "] /Count " + kids.Count + " >>";
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (var o in offsets) pdf.Append(o.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes(pdf.ToString()));
        }
    }
}
