// Example host for part 047 (TopDistNet), which its Lua-scripted CAD host loads: it calls what the host calls at load
// (Initialization.Initialize: settings, the TOPDIST Lua functions), then what the scripts call: the bill-of-materials
// dialog (TopDistNetMain.CreateTopDistNet, with the columns, types and filters a script adds), the advanced filter form,
// part 071's property grid run as a modal dialog (WinPropDEUsrCtr.start, as the winprp script does), and part 042's
// publish form over a bill of materials (its exporter sets the data; the Snap stand-in reads no .dotx template, so the
// template's DOCVARIABLE fields are put into the document here).
// A script of the user's runs as the host runs one (105's interpreter, MoonSharp): `script <file.lua>` (the script calls
// TopBomDlg{...}); `winprop <file.lua>` gives the script the property grid as the global WINPROP.
//   TopDistNetHost [dialog|filter|winprop|publish] [--attributes]   (--attributes: attribute panel and preview column, as a script asks)
//   TopDistNetHost script <file.lua> | winprop <file.lua>
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TopDistNet;
using TopDistNet.Form;

namespace TopDistNetHost
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Initialization.Initialize();
            if (args.Length > 1 && args[0] == "script")
            {
                Environment.Exit(GalriZa.ApiLua.lua_dofile(args[1]));
            }
            if (args.Length > 0 && args[0] == "filter")
            {
                var filterForm = new AdvancedFilterForm(new List<string> { "Tubi", "Viti" }, "<Tubi> and not <Viti>");
                Application.Run(filterForm);
                Console.WriteLine("Filter: " + filterForm.GetFilterComposition());
                return;
            }
            if (args.Length > 0 && args[0] == "publish")
            {
                var lol = new System.Data.DataTable();
                lol.Columns.Add("Codice");
                lol.Columns.Add("Quantita");
                lol.Rows.Add("VITE-M6", "12");
                lol.Rows.Add("TUBO-20", "3");
                var publisher = new LuaExportNet.Exporters.PublishExporter.PublisherForm { LolData = lol, SubtotalsData = lol.Clone(), BomDescription = "Distinta 1" };
                var document = ((DevExpress.Snap.SnapControl)publisher.Controls.Find("snapControl1", true)[0]).Document;
                document.Fields.Create(document.Range.End, "DOCVARIABLE \"BomDescription\"");
                document.Fields.Create(document.Range.End, "DOCVARIABLE \"LOL\"");
                Application.Run(publisher);
                return;
            }
            if (args.Length > 0 && args[0] == "winprop")
            {
                var grid = new WinPropNet.WinPropDEUsrCtr();
                grid.setTitle("Proprietà");
                if (args.Length > 1)
                {
                    GalriZa.ApiLua.lua_pushnetobj(grid, null);
                    GalriZa.ApiLua.lua_setglobal("WINPROP");
                    Environment.Exit(GalriZa.ApiLua.lua_dofile(args[1]));
                }
                Console.WriteLine("start: " + grid.start(null));
                return;
            }
            TopDistNetDlg dlg = TopDistNetMain.CreateTopDistNet(false);
            if (Array.IndexOf(args, "--attributes") >= 0)
                dlg = new TopDistNetDlg(false, false, true, true);
            dlg.InsertColumn(0, "Codice");
            dlg.InsertColumn(1, "Descrizione");
            dlg.InsertColumn(2, "Quantità", 1);
            dlg.AddType("Distinta completa");
            dlg.AddType("Distinta per tipo");
            dlg.AddFilter("Tutti");
            dlg.AddFilter("Solo commerciali");
            dlg.SetFiltroCurSel(0);
            dlg.DlgSetType(0);
            Application.Run(dlg);
        }
    }
}
