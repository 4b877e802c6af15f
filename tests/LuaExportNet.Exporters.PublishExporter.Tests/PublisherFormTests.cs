/*
 * Drives the load of PublisherForm on its SnapControl document. The helper gives the form a
 * one-row bill-of-materials table and a copy of it as subtotals, then appends DOCVARIABLE fields
 * for BomDescription, LOL, SUBTOTALS and Missing. Each test shows the form and pumps messages so
 * the load runs, then reads the document's text and lists.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Snap;
using Xunit;

namespace LuaExportNet.Exporters.PublishExporter.Tests
{
    public class PublisherFormTests
    {
        private static (PublisherForm, SnapControl) Form(bool exportSubtotals, string description)
        {
            var lol = new DataTable();
            // The caption, not the column name, is what the header row is expected to show
            // ("Codice articolo").
            lol.Columns.Add("Codice").Caption = "Codice articolo";
            lol.Columns.Add("Quantita");
            lol.Rows.Add("VITE-M6", "12");
            var form = new PublisherForm { LolData = lol, SubtotalsData = lol.Copy(), BomDescription = description, ExportSubtotals = exportSubtotals };
            var snap = (SnapControl)form.Controls.Find("snapControl1", true).Single();
            foreach (var variable in new[] { "BomDescription", "LOL", "SUBTOTALS", "Missing" })
                snap.Document.Fields.Create(snap.Document.Range.End, "DOCVARIABLE \"" + variable + "\"");
            return (form, snap);
        }

        [Fact]
        public void Load_PutsTheBomInPlaceOfItsFields_AndFillsTheDescription()
        {
            var (form, snap) = Form(false, "Distinta 1");
            using (form)
            {
                form.Show();
                Application.DoEvents();
                var lines = snap.Text.Split('\n').Select(l => l.Trim()).ToList();
                // The description field keeps its code text and is followed by its value.
                Assert.Contains("DOCVARIABLE \"BomDescription\" Distinta 1", snap.Text);
                Assert.Contains("Codice articolo\tQuantita", lines);
                Assert.Contains("VITE-M6\t12", lines);
                // With ExportSubtotals off, only the LOL table becomes a document list, and the
                // SUBTOTALS field is left as field text.
                Assert.Single(snap.Document.Lists);
                Assert.Contains("DOCVARIABLE \"SUBTOTALS\"", snap.Text);
            }
        }

        [Fact]
        public void Load_ExportsSubtotalsOnRequest_AndAMissingDescriptionIsADash()
        {
            var (form, snap) = Form(true, null);
            using (form)
            {
                form.Show();
                Application.DoEvents();
                // With subtotals requested, both tables become lists and the SUBTOTALS field is
                // replaced. A null description is written as a dash.
                Assert.Equal(2, snap.Document.Lists.Count);
                Assert.DoesNotContain("DOCVARIABLE \"SUBTOTALS\"", snap.Text);
                Assert.Contains("DOCVARIABLE \"BomDescription\" -", snap.Text);
            }
        }
    }
}
