/*
 * Prints the active layout of the open drawing, either straight from a dictionary of command
 * options (PlotDirect) or through a page-setup dialog (PlotDlg). Both entry points open the layout
 * for write, build a plot-generation context and a printer device over a module loaded as
 * WinGDI.txv, and store these in fields. They then sync a .NET PrintDocument's printer and paper
 * from the layout. PrintPage, the document's page handler, reads those fields back to work out the
 * view, scale and placement in millimetres and render into the page's graphics. Afterwards the
 * device, layout and context are disposed and the drawing-view field is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.IO;
using System.Diagnostics;
using WelveDex.Wrappers;

using Teigha.Core;
using Teigha.TD;
using WelveDex.Forms;
using WelveDex.Helpers;
using static WelveDex.Properties.Resources;

namespace WelveDex.Services
{
    /// <summary>
    /// Holds the plotting state that PlotDirect or PlotDlg sets up and that PrintPage consumes
    /// while a PrintDocument prints.
    /// </summary>
    internal class PrintService
    {
        /// <summary>
        /// Source of the drawing database and host services; it is used to open the layout, to find
        /// style sheet files and to get the plot settings validator.
        /// </summary>
        private readonly CadService _cadService;
        /// <summary>
        /// Plot-generation drawing context, created anew by each plot method and disposed at its
        /// end; PrintPage reads it back through the device's user context.
        /// </summary>
        private OdGiContextForDbDatabase _ctx;
        /// <summary>
        /// Layout helper wrapping the printer device; PrintPage returns at once while it is null.
        /// </summary>
        private OdGsLayoutHelper _pPrinterDevice;
        /// <summary>
        /// Layout opened for write by the plot methods; PrintPage reads every plot setting from it.
        /// </summary>
        private OdDbLayout _activeLayout;
        /// <summary>
        /// View whose target and field size are used for display-type plots: device view 0 in
        /// PlotDirect, the caller's view in PlotDlg, null once either method returns.
        /// </summary>
        private OdGsView _pViewDr;

        public PrintService(CadService cadService)
        {
            _cadService = cadService;
        }

        /// <summary>
        /// Exposes the layout that the plot methods set; assigning it replaces the layout PrintPage
        /// and PreparePlotstyles will read.
        /// </summary>
        public OdDbLayout ActiveLayout
        {
            get { return _activeLayout; }
            set { _activeLayout = value; }
        }

        /// <summary>
        /// Prints without a dialog, starting from the active layout's stored settings and
        /// overriding them with any keys found in printData. The pView argument is not read: the
        /// drawing view comes from the new device instead. After the overrides, the PrintDocument
        /// is synced again and printed only if its printer settings are valid.
        /// </summary>
        public void PlotDirect(OdGsView pView, Dictionary<string, object> printData)
        {
            using (OdDbBlockTableRecord pBlock = (OdDbBlockTableRecord) _cadService.Database.getActiveLayoutBTRId().safeOpenObject()
            )
            {
                // Opened for write because the validator calls below change the layout's plot
                // settings in place.
                _activeLayout = (OdDbLayout) pBlock.getLayoutId().safeOpenObject(OpenMode.kForWrite);
                using (PrintDocument pDoc = new PrintDocument())
                {
                    // PrintPage runs inside pDoc.Print() and depends on the fields filled in
                    // below, so they must be set before Print is called.
                    pDoc.PrintPage += PrintPage;

                    // The first, silent sync only brings the document in line with the stored
                    // layout, so an invalid printer is logged instead of shown in a message box.
                    UpdatePrintDocumentFromLayout(_activeLayout, pDoc, true);
                    pDoc.PrinterSettings.PrinterName = _activeLayout.getPlotCfgName();

                    // The module is loaded by name from the dynamic linker; the devices it creates
                    // render through GDI, and PrintPage later hands them the printer's device
                    // context.
                    using (
                        OdGsModule pGsModule =
                            (OdGsModule) Globals.odrxDynamicLinker().loadModule("WinGDI.txv", false)
                    )
                    {
                        using (OdGsDevice pGsDevice = pGsModule.createDevice())
                        {
                            // Plot generation makes PreparePlotstyles read the layout's
                            // plotPlotStyles flag rather than showPlotStyles.
                            _ctx = OdGiContextForDbDatabase.createObject();
                            _ctx.setPlotGeneration(true);
                            _ctx.enableGsModel(true);
                            _ctx.setDatabase(_cadService.Database);

                            // The helper returned here is the device that PrintPage resizes and
                            // updates for each page.
                            _pPrinterDevice = TD_Db.setupActiveLayoutViews(pGsDevice, _ctx);
                            // Display-type plots in PrintPage take their window from this first
                            // view of the new device.
                            _pViewDr = pGsDevice.viewAt(0);
                            // Needs _ctx and _activeLayout set first; it loads the layout's style
                            // sheet into the context.
                            PreparePlotstyles();
                            pGsDevice.setUserGiContext(_ctx);
                            // Set white background w/black context entities
                            uint[] pPalette = AllPalettes.getLightPalette();
                            // A light palette with a white background (0x00FFFFFF) gives dark
                            // entities on white paper, and the context is told the same
                            // background.
                            _pPrinterDevice.setLogicalPalette(pPalette, 256);
                            _pPrinterDevice.setBackgroundColor(0x00FFFFFF);
                            _ctx.setPaletteBackground(_pPrinterDevice.getBackgroundColor());

                            // Loading of printdlg settings from dictionary

                            //Adjusting print settings to given data from command
                            OdDbPlotSettings plotSettings = _activeLayout;
                            // The validator both applies changes to plotSettings and normalizes
                            // them, for example to a media name the device knows.
                            OdDbPlotSettingsValidator validator = _cadService.HostApp.plotSettingsValidator();
                            // Lists are refreshed first so the printer and media lists the
                            // validator checks against match the installed devices.
                            validator.refreshLists(plotSettings);

                            string lastPrinter = plotSettings.getPlotCfgName();
                            string lastFormat = plotSettings.getCanonicalMediaName();
                            // The layout's current printer and paper are reapplied before any
                            // overrides, so later validator calls start from settings the
                            // validator has already accepted.
                            PrintHelper.SetPlotCfgName2Validator(validator, plotSettings, lastPrinter, lastFormat);
                            // Validation apply some 'normalization' to inputting data.
                            PrintHelper.InitPlotDevices(validator, plotSettings);

                            #region validation & sanitize of givi input data

                            // A paper size is applied only together with a device name; without
                            // "devicename", a "papersize" entry is ignored.
                            if (printData.ContainsKey("devicename"))
                            {
                                lastPrinter = (string) printData["devicename"];
                                if (printData.ContainsKey("papersize"))
                                    lastFormat = (string) printData["papersize"];

                                // When the validator rejects the name, both names are logged and
                                // the document keeps the printer set from the layout earlier.
                                OdResult r = validator.setPlotCfgName(plotSettings, lastPrinter, lastFormat);
                                if (r == OdResult.eInvalidInput)
                                {
                                    Console.WriteLine($"{PrintService_UpdatePrintDocumentFromLayout_Invalid_printer_} \"{lastPrinter}\"");
                                    Console.WriteLine($"{PrintService_UpdatePrintDocumentFromLayout_It_will_be_used} \"{pDoc.PrinterSettings.PrinterName}\"");
                                }
                            }
                            // Only the "_W" window option is handled, compared without regard to
                            // case, and only when "plotwindowarea" is also present.
                            if (printData.ContainsKey("plotarea"))
                            {
                                string plotting = (string) printData["plotarea"];
                                if (plotting.Equals("_W", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    if (printData.ContainsKey("plotwindowarea"))
                                    {
                                        // Needs at least two points; the first and second are
                                        // passed as the window corners unchanged, in the order
                                        // given.
                                        List<CadPoint> pw = (List<CadPoint>) printData["plotwindowarea"];

                                        CadPoint p1 = pw[0];
                                        CadPoint p2 = pw[1];

                                        // The window area is set before the plot type switches to
                                        // kWindow, so PrintPage finds the new rectangle when it
                                        // reads getPlotWindowArea.
                                        var res = validator.setPlotWindowArea(plotSettings, p1.X, p1.Y, p2.X, p2.Y);
                                        DebugHelper.ValidateResult(res);
                                        res = validator.setPlotType(plotSettings, OdDbPlotSettings.PlotType.kWindow);
                                        DebugHelper.ValidateResult(res);
                                    }
                                }
                            }

                            // The string is handed to the validator as the style sheet name;
                            // PreparePlotstyles later resolves it to a file with the host's
                            // findFile.
                            if (printData.ContainsKey("plotstyle"))
                            {
                                string plotstyle = (string)printData["plotstyle"];
                                OdResult r = validator.setCurrentStyleSheet(plotSettings, plotstyle);
                                DebugHelper.ValidateResult(r);
                            }

                            // Any string value means a centered plot with a zero origin, and any
                            // other value must be a list of at least two doubles, read as the x
                            // and y origin.
                            if (printData.ContainsKey("plotoffset"))
                            {
                                object ploffset = printData["plotoffset"];
                                if (ploffset is string)
                                {
                                    validator.setPlotOrigin(plotSettings, 0.0, 0.0);
                                    validator.setPlotCentered(plotSettings, true);
                                }
                                else
                                {
                                    List<double> poff = (List<double>) ploffset;
                                    OdResult r = validator.setPlotOrigin(plotSettings, poff[0], poff[1]);
                                    DebugHelper.ValidateResult(r);
                                }
                            }

                            if (printData.ContainsKey("orientation"))
                            {
                                object plorient = printData["orientation"];
                                string s = plorient as string;
                                if (s != null)
                                {
                                    // "_P" (any case) selects 0 degrees; every other string,
                                    // including an empty one, selects 90 degrees, and a non-string
                                    // value changes nothing.
                                    if (s.Equals("_P", StringComparison.InvariantCultureIgnoreCase))
                                        validator.setPlotRotation(plotSettings, OdDbPlotSettings.PlotRotation.k0degrees);
                                    else
                                        validator.setPlotRotation(plotSettings, OdDbPlotSettings.PlotRotation.k90degrees);
                                }
                            }

                            if (printData.ContainsKey("paperunits"))
                            {
                                object pag = printData["paperunits"];
                                string s = pag as string;
                                if (s != null)
                                {
                                    // "_M" (any case) selects millimetres, any other string
                                    // selects inches, and a non-string value is ignored.
                                    if (s.Equals("_M", StringComparison.InvariantCultureIgnoreCase))
                                        validator.setPlotPaperUnits(plotSettings, OdDbPlotSettings.PlotPaperUnits.kMillimeters);
                                    else
                                        validator.setPlotPaperUnits(plotSettings, OdDbPlotSettings.PlotPaperUnits.kInches);
                                }
                            }

                            // A double or an int becomes a custom scale; the string "_F" switches
                            // standard scale off; any other value is ignored.
                            if (printData.ContainsKey("plotscale"))
                            {
                                object pscale = printData["plotscale"];
                                if (pscale is double)
                                {
                                    double scale = (double) pscale;
                                    // The real scale is turned into a Fraction by FromReal with
                                    // 1e-3 passed, and its two parts become the custom print scale
                                    // arguments.
                                    Fraction f = Fraction.FromReal(scale, 1e-3);
                                    OdResult r = validator.setCustomPrintScale(plotSettings, f.N, f.D);
                                    DebugHelper.ValidateResult(r);
                                }
                                else if ((pscale is string) && ((string) pscale).Equals("_F", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Only standard scale is switched off here, and PrintPage uses
                                    // the useStandardScale flag to decide whether to fit the
                                    // drawing to the paper.
                                    OdResult r = validator.setUseStandardScale(plotSettings, false);
                                    DebugHelper.ValidateResult(r);
                                }
                                else if (pscale is int)
                                {
                                    // Same path as the double case; for example 2 becomes a custom
                                    // scale built from the Fraction of 2.0.
                                    int scale = (int) pscale;
                                    Fraction f = Fraction.FromReal(scale, 1e-3);
                                    OdResult r = validator.setCustomPrintScale(plotSettings, f.N, f.D);
                                    DebugHelper.ValidateResult(r);
                                }
                            }
                            #endregion

                            // The second, non-silent sync carries the validated overrides
                            // (printer, rotation, paper) into the PrintDocument, so an invalid
                            // printer now shows a message box.
                            UpdatePrintDocumentFromLayout(plotSettings, pDoc);

                            // Printing raises PrintPage synchronously; when settings are invalid
                            // the job is skipped and an error box is shown.
                            if (pDoc.PrinterSettings.IsValid)
                                pDoc.Print();
                            else
                            {
                                Console.WriteLine(PrintService_UpdatePrintDocumentFromLayout_Invalid_printer_settings);
                                MessageBox.Show(PrinterSettings_Non_Validi_La_Stampa_Verrà_Annullata, "Top Viewer",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            // Disposed in this order while the GS device is still alive, inside
                            // the device's using block.
                            _pPrinterDevice.Dispose();
                            _activeLayout.Dispose();
                            _ctx.Dispose();
                        }
                    }
                }
            }
            // Cleared so a later PrintPage cannot use a view from this run.
            _pViewDr = null;
        }

        /// <summary>
        /// Reapplies the printer, paper format and style sheet remembered on the main form to the
        /// active layout, through the host's validator so names are normalized. _activeLayout must
        /// already be open for write.
        /// </summary>
        private void UpdateLayoutFromSessionData(Forms.MainViewerForm mainform)
        {
            // Refreshing alternate validator
            OdDbPlotSettingsValidator mainPsv;
            // The host's validator is fetched and its lists refreshed before use, as in
            // PlotDirect.
            mainPsv = _cadService.HostApp.plotSettingsValidator();
            // Refreshing alternate validator
            mainPsv.refreshLists(_activeLayout);
            string printerName = mainform.LastPrinter;
            string printerFormat = mainform.LastPrinterFormat;
            // The remembered printer and format go through the same helper PlotDirect uses, so
            // both paths set the printer name and media the same way.
            PrintHelper.SetPlotCfgName2Validator(mainPsv, (OdDbPlotSettings)_activeLayout, printerName, printerFormat);
            mainPsv.setCurrentStyleSheet((OdDbPlotSettings)_activeLayout, mainform.LastStyleSheet);
        }

        /// <summary>
        /// Prints through the PageSetup dialog, seeding the layout from the last session and saving
        /// the final choices back onto the main form. The dialog is shown repeatedly until it ends
        /// with Ok or Cancel; any other status means the user wants to pick a plot window in the
        /// drawing.
        /// </summary>
        public void PlotDlg(OdGsView pView, bool topMost = false)
        {
            // Ottenimento BlocktableRecord attiva per guadagnare il layout attivo
            using (
                OdDbBlockTableRecord pBlock = (OdDbBlockTableRecord) _cadService.Database.getActiveLayoutBTRId().safeOpenObject()
            )
            {
                _activeLayout = (OdDbLayout) pBlock.getLayoutId().safeOpenObject(OpenMode.kForWrite);
                using (PrintDocument pDoc = new PrintDocument())
                {
                    pDoc.PrintPage += PrintPage;
                    Forms.MainViewerForm mainform = SystemHelper.MainForm();
                    // A remembered printer other than "NONE" (any case) is always applied;
                    // otherwise session data is applied only when the layout's printer is not an
                    // installed printer.
                    if (!string.IsNullOrEmpty(mainform.LastPrinter) && mainform.LastPrinter.ToUpper() != "NONE")
                        // Adjusting layout from last session info.
                        UpdateLayoutFromSessionData(mainform);
                    else if (!PlotSettingsValidity(_activeLayout)) // Adjusting layout from last session info.
                        UpdateLayoutFromSessionData(mainform);

                    // Adjusting print document from layout settings.
                    UpdatePrintDocumentFromLayout(_activeLayout, pDoc, true);
                    pDoc.PrinterSettings.PrinterName = _activeLayout.getPlotCfgName();

                    using (
                        OdGsModule gs =
                            (OdGsModule) Globals.odrxDynamicLinker().loadModule("WinGDI.txv", false)
                    )
                    {
                        using (OdGsDevice device = gs.createDevice())
                        {
                            _ctx = OdGiContextForDbDatabase.createObject();
                            _ctx.setPlotGeneration(true);
                            _ctx.enableGsModel(true);
                            _ctx.setDatabase(_cadService.Database);

                            _pPrinterDevice = TD_Db.setupActiveLayoutViews(device, _ctx);
                            // Unlike PlotDirect, display-type plots here use the caller's view,
                            // which is the view the user sees.
                            _pViewDr = pView;

                            PreparePlotstyles();

                            device.setUserGiContext(_ctx);
                            uint[] pPalette = AllPalettes.getLightPalette();

                            _pPrinterDevice.setLogicalPalette(pPalette, 256);
                            _pPrinterDevice.setBackgroundColor(0x00FFFFFF);
                            _ctx.setPaletteBackground(_pPrinterDevice.getBackgroundColor());

                            // The dialog gets the host, the layout and the PrintDocument, so it
                            // works on the same objects PrintPage later reads.
                            PageSetup setup = new PageSetup(_cadService.HostApp, _activeLayout, ShowPrintDialogMode.Print)
                            {
                                PrintDocument = pDoc
                            };

                            bool canceln = false;
                            // Looping lets the user leave the dialog to pick a window and then
                            // return to it with the new area filled in.
                            while (!canceln)
                            {
                                setup.TopMost = topMost;
                                setup.MaximizeBox = false;
                                setup.StartPosition = FormStartPosition.CenterParent;
                                setup.ShowDialog();

                                DialogStatus st = setup.Status;
                                // Both Ok and Cancel end the loop and store the layout's current
                                // printer, media and style sheet as the next session's defaults.
                                if ((st == DialogStatus.Ok) || (st == DialogStatus.Cancel))
                                {
                                    canceln = true;
                                    if ((st == DialogStatus.Ok) || (st == DialogStatus.Cancel))
                                    {
                                        mainform.LastPrinter = _activeLayout.getPlotCfgName();
                                        mainform.LastPrinterFormat = _activeLayout.getCanonicalMediaName();
                                        mainform.LastStyleSheet = _activeLayout.getCurrentStyleSheet();
                                    }
                                }
                                else
                                {
                                    // For any other status, two points are requested in the active
                                    // drawing window; if the request fails, the dialog reopens
                                    // unchanged.
                                    if (mainform.ActiveDwgForm.GetPointWindow(out OdGePoint3d pnt1, out OdGePoint3d pnt2))
                                    {
                                        // Corners are normalized per axis, so picks (10,50) and
                                        // (30,20) give the window (10,20) to (30,50).
                                        CadPoint wa1 = new CadPoint(Math.Min(pnt1.x, pnt2.x), Math.Min(pnt1.y, pnt2.y),
                                            Math.Min(pnt1.z, pnt2.z));
                                        CadPoint wa2 = new CadPoint(Math.Max(pnt1.x, pnt2.x), Math.Max(pnt1.y, pnt2.y),
                                            Math.Max(pnt1.z, pnt2.z));

                                        setup.SetWindowArea(wa1, wa2);
                                    }
                                }
                            }

                            // Called after the loop ends and before the device, layout and context
                            // are disposed.
                            setup.Terminate();

                            _pPrinterDevice.Dispose();
                            _activeLayout.Dispose();
                            _ctx.Dispose();
                        }
                    }
                }
            }
            _pViewDr = null;
        }
        /// <summary>
        /// Loads the layout's current style sheet into _ctx so plotted entities take its pens. Any
        /// step that finds styles off, no sheet name or an unresolved file returns without loading,
        /// and exceptions go to a message box instead of the caller. _ctx and _activeLayout must be
        /// set.
        /// </summary>
        internal void PreparePlotstyles()
        {
            try
            {
                //Open style sheet
                bool usePlotStyles = _ctx.isPlotGeneration() ? _activeLayout.plotPlotStyles() : _activeLayout.showPlotStyles();
                // During plot generation the layout's plot-styles flag decides; otherwise its
                // show-plot-styles flag does.
                if (!usePlotStyles) return;
                string psName = _activeLayout.getCurrentStyleSheet();
                if (string.IsNullOrEmpty(psName)) return;
                // The sheet name is resolved through the host's file search, so a bare name can
                // map to a full path.
                string fName =
                    _cadService.HostApp.findFile(psName, _cadService.Database,
                        OdDbBaseHostAppServices.FindFileHint.kDefault);
                if (string.IsNullOrEmpty(fName)) return;

                Trace.WriteLine("QSDWGV: Resolved file: {0}", fName);
                // A resolved name must also exist on disk before a stream is opened.
                if (File.Exists(fName))
                {
                    // The stream is opened through the drawing library's system services and
                    // loaded into the context, then disposed when the using block ends.
                    using (OdStreamBuf pSb = TD_Db.odSystemServices().createFile(fName))
                    {
                        if (pSb != null)
                            _ctx.loadPlotStyleTable(pSb);
                        else
                            Console.WriteLine($"{PrintService_PreparePlotstyles_PsFile_is_null}");
                    }
                }
                else
                    Console.WriteLine(string.Format(PrintService_PreparePlotstyles_File__0__doesn_t_exist_, psName));
            }
            catch (Exception ex)
            {
                // The full exception text is shown, so a failed style sheet load does not stop
                // printing.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Try to validate data structure about plot settings.
        /// </summary>
        /// <param name="printSettings">Plot settings database object.</param>
        public static bool PlotSettingsValidity(OdDbPlotSettings printSettings)
        {
            // True only when the plot configuration name exactly matches an installed Windows
            // printer name, compared case-sensitively; no installed printers, or any exception,
            // gives false.
            try
            {
                string plotCfgName = printSettings.getPlotCfgName();
                foreach (string pr in PrinterSettings.InstalledPrinters)
                    if (plotCfgName.Equals(pr))
                        return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
            };
        }

        /// <summary>
        /// Copies the layout's printer, orientation and paper size into pDoc and zeroes its
        /// margins. silent sends an invalid-printer report to the console rather than a message
        /// box.
        /// </summary>
        internal static void UpdatePrintDocumentFromLayout(OdDbPlotSettings printSettings, PrintDocument pDoc, bool silent = false)
        {
            pDoc.PrinterSettings.PrinterName = printSettings.getPlotCfgName();

            PageSettings pgs = pDoc.DefaultPageSettings;

            // Adjust Landscape
            OdDbPlotSettings.PlotRotation rotation = printSettings.plotRotation();
            // Both quarter-turn rotations mean landscape; 0 and 180 degrees mean portrait.
            if (rotation == OdDbPlotSettings.PlotRotation.k90degrees ||
                rotation == OdDbPlotSettings.PlotRotation.k270degrees)
                pgs.Landscape = true;
            else
                pgs.Landscape = false;

            printSettings.getPlotPaperSize(out double w, out double h);
            string printFormat = printSettings.getCanonicalMediaName();

            // Try to retrieve paper size from from pgs.PrinterSettings
            IEnumerable<PaperSize> paperList = pgs.PrinterSettings.PaperSizes.Cast<PaperSize>();
            // A printer-supplied paper whose name equals the canonical media name is preferred;
            // the first match wins.
            PaperSize prtPaperSize = null;
            if (paperList != null && paperList.Any())
            {
                foreach (var paperSize in paperList)
                {
                    if (paperSize.PaperName.Equals(printFormat))
                    {
                        prtPaperSize = paperSize;
                        break;
                    }
                }
            }
            // The factor is 100/25.4, turning the millimetre size into the hundredths of an inch
            // PaperSize uses; for example 210 mm becomes 826 after truncation.
            PaperSize dynamicPaperSize = new PaperSize(printFormat, (int)(w * 3.937007874015748), (int)(h * 3.937007874015748));

            // A matching printer paper replaces the computed one, keeping the printer's own paper
            // kind.
            if (prtPaperSize != null)
            {
                Console.WriteLine(PrintService_UpdatePrintDocumentFromLayout_PaperSize_retrieved_from_printer);
                dynamicPaperSize = prtPaperSize;
            }

            pgs.PaperSize = dynamicPaperSize;

            pgs.Margins.Left = 0;
            pgs.Margins.Right = 0;
            pgs.Margins.Top = 0;
            pgs.Margins.Bottom = 0;
            pDoc.DefaultPageSettings = pgs;
            // The console is used when silent or when the printer name is "NONE" (any case); only
            // a non-silent call with a real printer name shows a message box.
            if (!pDoc.PrinterSettings.IsValid)
                if (silent||pDoc.PrinterSettings.PrinterName.ToUpper() == "NONE")
                    Console.WriteLine(Environment.NewLine
                                      + PrintService_UpdatePrintDocumentFromLayout_Invalid_Printer);
                else
                    MessageBox.Show(PrintService_UpdatePrintDocumentFromLayout_Invalid_PrinterSettings);
        }

        /// <summary>
        /// Renders the layout onto one page each time the PrintDocument asks. It reads the plot
        /// settings, turns margins and rotation into a printable rectangle in millimetres, and
        /// picks a target and field size for the plot type. It then sets the view, scales the
        /// rectangle into device pixels and draws onto the page's device context. HasMorePages is
        /// never set, so each print job is one page.
        /// </summary>
        private void PrintPage(object sender, PrintPageEventArgs ev)
        {
            if (_pPrinterDevice == null)
                return;
            PreparePlotstyles();
            // Model-space layouts use the active view of the model helper; paper layouts use the
            // paper helper's overall view.
            bool bIsModel = _pPrinterDevice.isKindOf(OdGsModelLayoutHelper.desc());

            double ppiW = ev.PageBounds.Width; // Paper width
            double ppiH = ev.PageBounds.Height; // Paper height

            float hardMarginX = ev.PageSettings.HardMarginX;
            float hardMarginY = ev.PageSettings.HardMarginY;

            float paperWidth = ev.PageSettings.PaperSize.Width - ev.PageSettings.Margins.Left - hardMarginX;
            float paperHeight = ev.PageSettings.PaperSize.Height - ev.PageSettings.Margins.Top - hardMarginY;

            double x_dpi = ev.Graphics.DpiX;
            double y_dpi = ev.Graphics.DpiY;

            // Device pixels per millimetre; at 600 dpi this is about 23.62.
            double plotToDevW = x_dpi / 25.4; // dpi x in 
            double plotToDevH = y_dpi / 25.4; // dpi y in 

            OdDbLayout pLayout = _activeLayout;

            bool bUseStd = pLayout.useStandardScale();
            bool bPlotCentered = pLayout.plotCentered();
            // Every unit other than inches counts as millimetres.
            bool bPlotMm = pLayout.plotPaperUnits() != OdDbPlotSettings.PlotPaperUnits.kInches;
            // Lineweights are scaled when either printing lineweights or showing plot styles is
            // on.
            bool bPlotLineweights = pLayout.printLineweights() || pLayout.showPlotStyles();

            pLayout.getPlotOrigin(out double x, out double y);
            OdGePoint2d plotOrigin = new OdGePoint2d(x, y);

            pLayout.getPlotPaperMargins(out double dMarginLeft, out double dMarginBottom, out double dMarginRight,
                out double dMarginTop);
            OdDbPlotSettings.PlotType plotType = pLayout.plotType();

            OdDbPlotSettings.PlotRotation rotation = pLayout.plotRotation();
            // Margins and origin are turned to match the rotated paper. With left 1, bottom 2,
            // right 3, top 4, the 90-degree swaps end with left 2, bottom 3, top 4, right 1, while
            // the 270-degree swaps end with left 2, bottom 3, right 4, top 1.
            switch (rotation)
            {
                case OdDbPlotSettings.PlotRotation.k90degrees:
                    Swap(ref dMarginTop, ref dMarginRight);
                    Swap(ref dMarginLeft, ref dMarginBottom);
                    Swap(ref dMarginBottom, ref dMarginTop);
                    Swap(ref dMarginTop, ref dMarginRight);

                    // The origin is mirrored for 90 and 180 degrees, and its x and y are exchanged
                    // for 270.
                    plotOrigin = new OdGePoint2d(-plotOrigin.x, -plotOrigin.y);
                    break;
                case OdDbPlotSettings.PlotRotation.k180degrees:
                    Swap(ref dMarginRight, ref dMarginLeft);
                    plotOrigin = new OdGePoint2d(-plotOrigin.x, -plotOrigin.y);
                    break;
                case OdDbPlotSettings.PlotRotation.k270degrees:
                    Swap(ref dMarginTop, ref dMarginRight);
                    Swap(ref dMarginLeft, ref dMarginBottom);
                    Swap(ref dMarginBottom, ref dMarginTop);
                    plotOrigin = new OdGePoint2d(plotOrigin.y, plotOrigin.x);
                    break;
                case OdDbPlotSettings.PlotRotation.k0degrees:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            double scale;
            // A custom scale is num/denom, so 1 over 50 gives 0.02 paper millimetres per drawing
            // unit.
            if (pLayout.useStandardScale())
            {
                pLayout.getStdScale(out scale);
            }
            else
            {
                pLayout.getCustomPrintScale(out double num, out double denom);
                scale = num / denom;
            }

            // MarginBounds is in hundredths of an inch and 0.254 turns it into millimetres, so 100
            // becomes 25.4 mm. left, right, top and bottom are the edges of the printable area
            // with the layout margins taken off, so right - left and bottom - top are its size.
            double left = ev.MarginBounds.Left * 0.254 + dMarginLeft;
            double right = ev.MarginBounds.Right * 0.254 - dMarginRight;
            double top = ev.MarginBounds.Top * 0.254 + dMarginTop;
            double bottom = ev.MarginBounds.Bottom * 0.254 - dMarginBottom;

            bool useScaleToFit = plotType == OdDbPlotSettings.PlotType.kDisplay ||
                                 plotType == OdDbPlotSettings.PlotType.kLayout;

            // Only applied when TILEMODE is on; the factor is pixels per millimetre times 0.01, so
            // at 600 dpi it is about 0.236.
            if (bPlotLineweights && _cadService.Database.getTILEMODE())
            {
                OdGsView pLwdView = _pPrinterDevice.viewAt(0);
                pLwdView.setLineweightToDcScale(Math.Max(x_dpi, y_dpi) / 25.4 * 0.01);
            }

            // The context set on the device by the plot method; its database supplies the view and
            // viewport tables below.
            OdGiContextForDbDatabase pPlotCtx = (OdGiContextForDbDatabase) _pPrinterDevice.userGiContext();

            var view = bIsModel
                ? OdGsModelLayoutHelper.cast(_pPrinterDevice).activeView()
                : OdGsPaperLayoutHelper.cast(_pPrinterDevice).overallView();

            OdRxObject pObj;
            // The view parameters come from the named view for view plots, the active viewport
            // record in model space, or the layout's overall viewport otherwise.
            if (plotType == OdDbPlotSettings.PlotType.kView)
            {
                string viewName = pLayout.getPlotViewName();
                OdDbViewTableRecord pVtr =
                    (OdDbViewTableRecord) ((OdDbViewTable) pPlotCtx.getDatabase().getViewTableId()
                        .safeOpenObject()).getAt(viewName).safeOpenObject();
                pObj = pVtr;
            }
            else if (bIsModel)
            {
                OdDbViewportTable pVTable = (OdDbViewportTable) pPlotCtx.getDatabase().getViewportTableId()
                    .safeOpenObject();
                OdDbViewportTableRecord pVport =
                    (OdDbViewportTableRecord) pVTable.getActiveViewportId().safeOpenObject();
                pObj = pVport;
            }
            else
            {
                OdDbObjectId pActiveVportId = pLayout.overallVportId();
                OdDbViewport pVport = (OdDbViewport) pActiveVportId.safeOpenObject();
                pObj = pVport;
            }

            // Every view parameter below is read from pObj through this protocol extension, so all
            // three object kinds are handled the same way.
            OdAbstractViewPE pPE = OdAbstractViewPE.cast(pObj);
            var perspective = pPE.isPerspective(pObj);
            OdGePoint3d target = pPE.target(pObj);
            OdGePoint3d ptrPnt = pPE.target(pObj);
            var height = pPE.fieldHeight(pObj);
            var width = pPE.fieldWidth(pObj);
            OdGeVector3d direction = pPE.direction(pObj);
            OdGeVector3d upVector = pPE.upVector(pObj);
            OdGeMatrix3d mxEyeToWorld = pPE.eyeToWorld(pObj);
            OdGeMatrix3d mxWorldToEye = pPE.worldToEye(pObj);

            //correct view dir
            OdGeVector3d vDir = direction.normal();
            // A plan view looks straight down the Z axis; window and limits plots use their
            // rectangle directly only in that case.
            bool bIsPlanView = vDir.IsEqual(OdGeVector3d.kZAxis);
            OdGePoint3d cameraPos = target;

            var widthRef = width;
            var heightRef = height;
            // The rectangle is given in the view's eye plane, so its center is moved to world
            // space with eyeToWorld. A window from (0,0) to (100,50) gives a 100 by 50 field
            // centered at (50,25).
            if (plotType == OdDbPlotSettings.PlotType.kWindow ||
                (plotType == OdDbPlotSettings.PlotType.kLimits && bIsPlanView))
            {
                double minX, minY, maxX, maxY;
                if (plotType == OdDbPlotSettings.PlotType.kWindow)
                {
                    pLayout.getPlotWindowArea(out minX, out minY, out maxX, out maxY);
                }
                else
                {
                    minX = _cadService.Database.getLIMMIN().x;
                    minY = _cadService.Database.getLIMMIN().y;
                    maxX = _cadService.Database.getLIMMAX().x;
                    maxY = _cadService.Database.getLIMMAX().y;
                }

                widthRef = maxX - minX;
                heightRef = maxY - minY;

                // Taken before target is reset, so the offset between the two target reads is kept
                // when the new center is shifted.
                OdGeVector3d shift = ptrPnt - target;

                target.set((minX + maxX) * 0.5, (minY + maxY) * 0.5, 0);

                target.transformBy(mxEyeToWorld);

                target -= shift;
            }
            else if (plotType == OdDbPlotSettings.PlotType.kDisplay)
            {
                double minX, minY, maxX, maxY;

                // Uses the stored drawing view, so _pViewDr must be set for display plots.
                target = _pViewDr.target();
                widthRef = _pViewDr.fieldWidth();
                heightRef = _pViewDr.fieldHeight();

                // A box of the view's field size is built around ptrPnt, so the field size is kept
                // and its center moves to ptrPnt; width 200 around x 10 spans -90 to 110.
                OdGePoint3d min = new OdGePoint3d(ptrPnt);
                OdGePoint3d max = new OdGePoint3d(ptrPnt);
                min.x = min.x - widthRef / 2.0;
                min.y = min.y - heightRef / 2.0;

                max.x = max.x + widthRef / 2.0;
                max.y = max.y + heightRef / 2.0;

                OdGePoint2d minPnt = new OdGePoint2d(min.x, min.y);
                OdGePoint2d maxPnt = new OdGePoint2d(max.x, max.y);

                minX = minPnt.x;
                minY = minPnt.y;

                maxX = maxPnt.x;
                maxY = maxPnt.y;

                widthRef = maxX - minX;
                heightRef = maxY - minY;

                OdGeVector3d shift = ptrPnt - target;

                target.set((minX + maxX) * 0.5, (minY + maxY) * 0.5, 0);

                target.transformBy(mxEyeToWorld);

                target -= shift;
            }
            else if (plotType == OdDbPlotSettings.PlotType.kExtents ||
                     (plotType == OdDbPlotSettings.PlotType.kLimits && !bIsPlanView))
            {
                // If extents cannot be computed, the viewport's own target and field size remain
                // in use.
                OdGeBoundBlock3d entsExtents = new OdGeBoundBlock3d();
                // Width and height are taken before the transform, in the extents' own axes; the
                // target is the box center after moving it to world space.
                if (pPE.plotExtents(pObj, entsExtents))
                {
                    widthRef = Math.Abs(entsExtents.maxPoint().x - entsExtents.minPoint().x); // width()
                    heightRef = Math.Abs(entsExtents.maxPoint().y - entsExtents.minPoint().y); // height()

                    entsExtents.transformBy(mxEyeToWorld);
                    target = (entsExtents.minPoint() + entsExtents.maxPoint().asVector()).Div(2);
                }
            }
            else if (plotType == OdDbPlotSettings.PlotType.kView)
            {
                // A named view plots exactly its own target and field size.
                target = ptrPnt;
                widthRef = width;
                heightRef = height;
            }
            else if (plotType == OdDbPlotSettings.PlotType.kLayout)
            {
                OdGePoint2d imgOrg = pLayout.getPaperImageOrigin();
                // The paper's printable size divided by scale gives the drawing area; 277 by 190
                // mm at scale 0.5 is 554 by 380.
                widthRef = ((right - left) / scale); // in millimeters
                heightRef = ((bottom - top) / scale); // in millimeters

                // The center is moved by the paper image origin and the plot origin, both divided
                // by scale.
                target.set((widthRef / 2) - imgOrg.x - x / scale,
                    (heightRef / 2) - imgOrg.y - y / scale, 0);
                if (!bPlotMm)
                {
                    // convert widthRef/heightRef to inches for Gs
                    target.x /= 25.4;
                    target.y /= 25.4;
                    target.z /= 25.4;
                    widthRef /= 25.4;
                    heightRef /= 25.4;
                }
                // The origin is folded into the target, so it is zeroed, and centering and
                // standard scale are turned off so later steps keep this exact placement.
                x = 0.0;
                y = 0.0;
                imgOrg.x = 0.0;
                imgOrg.y = 0.0;
                bPlotCentered = false;
                bUseStd = false;
            }
            else if (plotType == OdDbPlotSettings.PlotType.kLimits)
            {
                widthRef = ((right - left) / scale); // in millimeters
                heightRef = ((bottom - top) / scale); // in millimeters

                target = new OdGePoint3d((widthRef / 2) - (plotOrigin.x / scale), (heightRef / 2) - (plotOrigin.y / scale),
                    0);
                if (!bPlotMm)
                {
                    target = target.Div(25.4);
                    widthRef /= 25.4;
                    heightRef /= 25.4;
                }

                bPlotCentered = false;
                bUseStd = false;
            }

            // view position calculation completed
            if (!(plotType == OdDbPlotSettings.PlotType.kView))
                target = target.orthoProject(new OdGePlane(cameraPos, direction));
            // The camera sits one direction vector away from the target, and the projection type
            // follows the source view.
            OdGePoint3d position = target + direction;
            view.setView(position, target, upVector, widthRef, heightRef,
                perspective ? OdGsView.Projection.kPerspective : OdGsView.Projection.kParallel);
            // done!

            if (!bPlotMm)
            {
                // in inches convert back to mm
                widthRef *= 25.4;
                heightRef *= 25.4;
            }

            // With standard scale on, the scale is replaced by the fit factor: printable 277 by
            // 190 mm for a 1000 by 500 field gives min(0.277, 0.38) = 0.277.
            if (bUseStd)
                scale = Math.Min((right - left) / widthRef, (bottom - top) / heightRef);

            // The origin centers the scaled image in the printable area; with the numbers above, y
            // becomes (190 - 138.5)/2 = 25.75.
            if (bPlotCentered)
            {
                plotOrigin = new OdGePoint2d((right - left - widthRef * scale) / 2,
                    (bottom - top - heightRef * scale) / 2);
                // Mirrored for 90 and 180 degrees to match the earlier origin flip.
                if (rotation == OdDbPlotSettings.PlotRotation.k90degrees ||
                    rotation == OdDbPlotSettings.PlotRotation.k180degrees)
                    plotOrigin = new OdGePoint2d(-plotOrigin.x, -plotOrigin.y);
            }

            // The printable rectangle is shrunk to the scaled image, anchored at right and top for
            // 90 and 180 degrees, at left and bottom otherwise; left 5 with width 100 at scale 0.5
            // gives right 55.
            switch (rotation)
            {
                case OdDbPlotSettings.PlotRotation.k90degrees:
                case OdDbPlotSettings.PlotRotation.k180degrees:
                    left = right - widthRef * scale; // in millimeters
                    bottom = top + heightRef * scale; // in millimeters
                    break;
                case OdDbPlotSettings.PlotRotation.k270degrees:
                case OdDbPlotSettings.PlotRotation.k0degrees:
                    right = left + widthRef * scale; // in millimeters
                    top = bottom - heightRef * scale; // in millimeters
                    break;
            }

            // The view covers the whole device, so the device size set below alone decides where
            // the image lands.
            view.setViewport(new OdGePoint2d(0.0, 0.0), new OdGePoint2d(1, 1));

            // Split the printing area into pages

            int left2 = (int) ((plotOrigin.x + left) * plotToDevW); // x_min (left) in dev
            // Millimetres plus origin are multiplied by pixels per millimetre; y uses the negated
            // origin because page y grows downward. At 600 dpi, left 5 mm gives 118.
            int right2 = (int) ((plotOrigin.x + right) * plotToDevW); // x_max (right) in dev
            int top2 = (int) ((-plotOrigin.y + top) * plotToDevH); // y_min (top) in dev
            int bottom2 = (int) ((-plotOrigin.y + bottom) * plotToDevH); // y_max (bottom) in dev

            // The constructor takes the edges as left, right, bottom, top, which is the order
            // passed here.
            OdGsDCRect printingArea = new OdGsDCRect(left2, right2, bottom2, top2);

            // Sizing the device to the rectangle maps the view's unit viewport onto it.
            _pPrinterDevice.onSize(printingArea);

            // The page's GDI handle is passed as the device's WindowHDC property, so the update
            // that follows draws onto the printer page.
            _pPrinterDevice.underlyingDevice().properties()
                .putAt("WindowHDC", new OdRxVariantValue(ev.Graphics.GetHdc().ToInt32()));
            // Renders the layout; it must run after onSize and the handle have been set.
            _pPrinterDevice.update();

            // Cleanup
            pPE.Dispose();
        }

        /// <summary>
        /// Exchanges two values through a temporary; PrintPage uses it to turn margins for rotated
        /// plots.
        /// </summary>
        public void Swap<T>(ref T a, ref T b)
        {
            var t = a;
            a = b;
            b = t;
        }
    }
}
