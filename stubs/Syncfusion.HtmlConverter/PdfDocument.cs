// Stand-in for Syncfusion's PDF document (Syncfusion.Pdf, not served): holds the text the stand-in converter took
// from the page and writes it as a plain one-page PDF (Helvetica text lines) to a file or an HTTP response.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;

namespace Syncfusion.Pdf
{
    /// <summary>How a saved document reaches the browser: opened in place or downloaded.</summary>
    public enum HttpReadType
    {
        Open,
        Save
    }

    public class PdfDocument : IDisposable
    {
        public const int MaxLines = 60;

        public PdfDocument(string sourceUrl, string text)
        {
            SourceUrl = sourceUrl;
            Text = text ?? string.Empty;
        }

        public string SourceUrl { get; }

        public string Text { get; }

        public void Save(string fileName, HttpResponse response, HttpReadType readType)
        {
            if (response == null)
                throw new ArgumentNullException(nameof(response));
            response.Clear();
            response.ContentType = "application/pdf";
            response.AddHeader("Content-Disposition", (readType == HttpReadType.Save ? "attachment" : "inline") + "; filename=" + fileName);
            var bytes = ToBytes();
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.End();
        }

        public void Save(Stream stream)
        {
            var bytes = ToBytes();
            stream.Write(bytes, 0, bytes.Length);
        }

        public byte[] ToBytes()
        {
            var content = new StringBuilder("BT /F1 10 Tf 40 800 Td 12 TL\n");
            // Lines past MaxLines are dropped and the text stays on one page, unlike Syncfusion,
            // which lays out and paginates the whole rendered page.
            foreach (var line in Text.Split('\n').Take(MaxLines))
                content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
            content.Append("ET");

            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                "<< /Length " + Encoding.ASCII.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new int[objects.Length];
            for (int i = 0; i < objects.Length; i++)
            {
                offsets[i] = pdf.Length;
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (var offset in offsets)
                pdf.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        private static string Escape(string line)
        {
            var ascii = new string(line.Select(c => c < 32 || c > 126 ? '?' : c).ToArray());
            return ascii.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        }

        /// <summary>
        /// Close and Dispose do nothing here, while Syncfusion's Close releases the document's
        /// resources.
        /// </summary>
        public void Close(bool completely)
        {
        }

        public void Dispose()
        {
        }
    }
}
