/*
 * Exports the active CAD database to a PDF file through the TD_PdfExport module, in three ways:
 * from the stored PdfConfig (ExportPdf), from a Lua-driven call with an optional plot window
 * (ExportPdfLua), and through the interactive Export2PdfForm dialog (ExportPdfDlg). Each path
 * loads the module and fills a PDFExportParams with layouts, page size and margins, PDF version,
 * flag bits, metadata, palette and DPI values. It then writes through a file stream and passes any
 * nonzero result code to ProcessPdfError, which shows an alert. The config paths can first rename
 * part layers after their descriptions, and the Lua and dialog paths first rewrite the current
 * layout's plot settings. All three change shared state: layer names and plot settings in the
 * CadService database, and fields of the shared PdfConfig.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Teigha.TD;  // OpenMode
using Teigha.Core;  // OdGePoint3d, OdResult, FileAccessMode, FileShareMode, FileCreationDisposition, PDFExportParams
using WelveDex.Properties;
using WelveDex.Forms;
using WelveDex.Services.Configs;
using GalriZa;
using WelveDex;
using System.Text;
using WelveDex.Helpers;
using WelveDex.Wrappers;

namespace WelveDex.Services
{
	/// <summary>
	/// Holds the CAD service and PDF settings that all export paths work on; the PdfConfig instance
	/// is both read and written here, so changes made during one export remain for the next.
	/// </summary>
	internal class PdfService
    {
        #region Fields
        /// <summary>
        /// Upper bound applied when a part layer is renamed to its cleaned-up description.
        /// </summary>
        const int MaxLayerNameLength = 255;

        readonly CadService _cadService;
        readonly PdfConfig _pdfConfig;
        readonly LuaService _luaService;
        #endregion

        #region Events
        public event PublishPdfEventHandler PublishPdf;
        #endregion

        public PdfService(LuaService luaService, CadService cadService, PdfConfig vcfg)
        {
            _luaService = luaService;
            _cadService = cadService;
            _pdfConfig = vcfg;
        }

        /// <summary>
        /// Renames every layer whose name is "P-" plus hex digits to a valid name derived from its
        /// description, with a "~N" suffix on collisions. It makes two passes over the layer table
        /// with one iterator, restarting it with start() between passes. Names are compared in
        /// lower case, so "Bolt" and "bolt" count as the same name.
        /// </summary>
        void RenamePartsLayers()
        {
            // The table is opened for write because records are renamed in the second pass; it is
            // disposed only after both passes.
            OdDbLayerTable layTable = (OdDbLayerTable)_cadService.Database.getLayerTableId().safeOpenObject(OpenMode.kForWrite);
            OdDbSymbolTableIterator layIt = layTable.newIterator();
            HashSet<string> layNames = new HashSet<string>();

            //collect already existing layer names
            layIt.start();
            // First pass: gather every existing layer name, so that generated names never clash
            // with any layer, including layers that are not part layers.
            while (!layIt.done())
            {
                OdDbLayerTableRecord layRec = (OdDbLayerTableRecord)layIt.getRecordId().safeOpenObject();
                string name = layRec.getName();
                layNames.Add(name.ToLowerInvariant());
                layRec.Dispose();
                layIt.step();
            }

            //process P-XXXX layers
            layIt.start();
            // Second pass: rename part layers; any other layer is released and skipped.
            while (!layIt.done())
            {
                OdDbLayerTableRecord layRec = (OdDbLayerTableRecord)layIt.getRecordId().safeOpenObject();
                string name = layRec.getName();
                // The hex-digit part may be empty, so a layer named exactly "P-" also matches,
                // while "P-1G" does not, because G is not a hex digit.
                bool isPartLayer = System.Text.RegularExpressions.Regex.Match(name, @"^P-[0-9a-fA-F]*$").Success;
                if (!isPartLayer)
                {
                    layRec.Dispose();
                    layIt.step();
                    continue;
                }

                string desc = layRec.description();
                // A part layer with no description keeps its current name.
                if (!string.IsNullOrEmpty(desc))
                {
                    //convert to valid layer name
                    char[] invalidChars = { ' ', ':', ';', ',', '/', '\\', '=', '?', '*', '"', '<', '>', '|' };
                    // Each listed character becomes '_', e.g. the description "Bolt M8: left"
                    // becomes "Bolt_M8__left".
                    string layName = invalidChars.Aggregate(desc, (string c1, char c2) => c1.Replace(c2, '_'));
                    // The first candidate is cut to at most MaxLayerNameLength characters; shorter
                    // names pass unchanged.
                    int subLen = Math.Min(MaxLayerNameLength, layName.Length);
                    string newName = layName.Substring(0, subLen);

                    int index = 1;
                    // Tries suffixes until the lowercased name is unused. E.g. if "bolt_m8__left"
                    // already exists, the loop tries "Bolt_M8__left~1", then "Bolt_M8__left~2",
                    // and so on. For a short name the full cleaned text is kept before the "~".
                    while (layNames.Contains(newName.ToLowerInvariant()))
                    {
                        int indexLen = index.ToString().Length;
                        if (layName.Length > (MaxLayerNameLength - (indexLen + 1)))  //+1 for ~ symbol
                            subLen = layName.Length - (indexLen + 1);
                        else
                            subLen = layName.Length;

                        string str = layName.Substring(0, subLen);
                        newName = string.Format("{0}~{1}", str, index);
                        index++;
                    }

                    // The record was opened for read above, so it is upgraded to write before
                    // setName.
                    layRec.upgradeOpen();
                    layRec.setName(newName);
                    // Recording the new name makes a later part layer with the same description
                    // receive the next suffix instead of a duplicate.
                    layNames.Add(newName.ToLowerInvariant());
                }

                layRec.Dispose();
                layIt.step();
            }

            // Releases the table and iterator once both passes are done.
            layTable.Dispose();
            layIt.Dispose();
        }

        /// <summary>
        /// Exports using only the stored PdfConfig, with no dialog and no plot-window setup. The
        /// paper size can come from PaperFormat or from a Lua frame detector, and it is written
        /// back into the config before the page parameters are built.
        /// </summary>
        internal void ExportPdf(string pdffile)
        {
            // A null or empty path ends the call silently, before the module is loaded or anything
            // is changed.
            if (string.IsNullOrEmpty(pdffile))
                return;

            //explicitly load TD_PdfExport- it does not affect current locale
            OdRxModule pdfAppMod = Globals.odrxDynamicLinker().loadApp("TD_PdfExport");
            // If the module cannot be loaded, the user gets an error alert and nothing is exported
            // or renamed.
            if (pdfAppMod == null)
            {
                NotificationsHelper.Alert(Language.PdfService_ExportPdf_Unable_to_load_PDF_export_module__TD_PdfExport, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            
            // An empty PaperFormat keeps the PaperWidth and PaperHeight already in the config.
            if (!string.IsNullOrEmpty(_pdfConfig.PaperFormat))
            {
                // "?" asks the Lua function DetectFrame for the drawing's frame size instead of
                // parsing a fixed format.
                if (_pdfConfig.PaperFormat == "?")
                {
                    //detect frame size
                    int top = ApiLua.lua_gettop();
                    // The function is called only when lua_getglobal reports success; otherwise
                    // the paper size stays as it was.
                    if (ApiLua.lua_getglobal("DetectFrame"))
                    {
                        // Called with no arguments; exactly one result is kept on the stack.
                        ApiLua.lua_call(0, 1);
                        if (ApiLua.lua_istable(-1))
                        {
                            LuaTable info = (LuaTable)ApiLua.lua_tonetobj(-1);
                            // The result is used only when it is a table with exactly one entry;
                            // zero or several frames leave the paper size unchanged.
                            if ((info != null) && (info.GetN() == 1))
                            {
                                LuaTable frame = (LuaTable)info[1];
                                object h = frame[2];
                                object w = frame[3];
                                // Entries 2 and 3 of the frame table are joined as text with no
                                // separator, and the result is parsed as a page-size string.
                                string paper = string.Format("{0}{1}", h, w);
                                double newPaperWidth, newPaperHeight;
                                bool isFormat = PrintHelper.ParsePageSize(paper, out newPaperWidth, out newPaperHeight);
                                // When the string does not parse, the config keeps its previous
                                // width and height.
                                if (isFormat)
                                {
                                    _pdfConfig.PaperHeight = newPaperHeight;
                                    _pdfConfig.PaperWidth = newPaperWidth;
                                }
                            }
                        }
                    }
                    // Restores the stack height saved above, dropping the call result and the
                    // looked-up global on every branch.
                    ApiLua.lua_settop(top);
                }
                else
                {
                    double newPaperWidth, newPaperHeight;
                    // A fixed format string is parsed the same way; on failure the existing width
                    // and height remain.
                    bool isFormat = PrintHelper.ParsePageSize(_pdfConfig.PaperFormat, out newPaperWidth, out newPaperHeight);
                    if (isFormat)
                    {
                        _pdfConfig.PaperHeight = newPaperHeight;
                        _pdfConfig.PaperWidth = newPaperWidth;
                    }
                }
            }

            // Renaming happens before PDFExportParams is built, so the exported layer names are
            // the renamed ones. The renaming stays in the database after export.
            if (_pdfConfig.EnableLayers && _pdfConfig.UsePartNamesForLayers)
                RenamePartsLayers();

            //initialize export parameters
            using (PDFExportParams Params = new PDFExportParams())
            {
                // Applies the CTB plot style by file name before layouts and pages are set up.
                if (!string.IsNullOrEmpty(_pdfConfig.CtbFilename))
                    _cadService.ApplyPlotStyle(_pdfConfig.CtbFilename);

                // This writes to the shared config, so ExportOffLayers stays false for later
                // exports until something sets it again.
                if (!_pdfConfig.EnableLayers)
                    _pdfConfig.ExportOffLayers = false;  //cannot export invisible/off layers unless EnableLayers is ON

                OdStringArray layoutsArray = new OdStringArray();
                // ExportAllLayouts decides whether the list holds every layout or only the current
                // one. The list may come back empty for Model space.
                _cadService.FillLayoutList(layoutsArray, _pdfConfig.ExportAllLayouts);
                Params.setLayouts(layoutsArray);

                //set page options array
                OdGsPageParamsArray pPagearray = Params.pageParams();
                uint count = (uint)layoutsArray.Count;
                if (count == 0)
                    count = 1;  //Model has zero length LayoutName
                // With three layouts the page array gets three entries, but only entry 0 receives
                // the configured size and margins.
                pPagearray.resize(count);
                OdGsPageParams pPageparams = pPagearray[0];  //access only first element. reuse if count > 0
                pPageparams.set(_pdfConfig.PaperWidth, _pdfConfig.PaperHeight,
                                _pdfConfig.PaperLeftMargin, _pdfConfig.PaperRightMargin, _pdfConfig.PaperTopMargin, _pdfConfig.PaperBottomMargin);

                // PDF optional content (layers) requires PDF 1.5, so 1.5 is chosen whenever layers
                // or off layers are exported; otherwise 1.4.
                bool isOcgSupported = _pdfConfig.EnableLayers || _pdfConfig.ExportOffLayers;
                Params.setDatabase(_cadService.Database);
                if (isOcgSupported)
                    Params.setVersion(PDFExportParams.PDFExportVersions.kPDFv1_5);
                else
                    Params.setVersion(PDFExportParams.PDFExportVersions.kPDFv1_4);

                // kCreateAlways replaces any existing file at this path. The stream is disposed
                // when this block ends, so exportPdf must run inside it.
                using (OdStreamBuf outputStream = Globals.odrxSystemServices().createFile(pdffile, FileAccessMode.kFileWrite, FileShareMode.kShareDenyNo, FileCreationDisposition.kCreateAlways))
                {
                    Params.setOutput(outputStream);

                    //set export options
                    PDFExportParams.PDFExportFlags pFlags = (PDFExportParams.PDFExportFlags)((_pdfConfig.EmbeddedFonts ? 0x01 : 0) |
                                                                                              (_pdfConfig.ConvertShxAsGeometry ? 0x04 : 0) |
                                                                                              (_pdfConfig.ConvertTtfAsGeometry ? 0x02 : 0) |
                                                                                              (_pdfConfig.SimpleGeomOptimization ? 0x08 : 0) |
                                                                                              (_pdfConfig.ZoomToExtents ? 0x0800 : 0) |
                                                                                              (_pdfConfig.EnableLayers ? 0x10 : 0) |
                                                                                              (_pdfConfig.ExportOffLayers ? 0x20 : 0) |
                                                                                              (_pdfConfig.UseHiddenLinesRemoval ? 0x80 : 0) |
                                                                                              (_pdfConfig.FlateCompression ? 0x0100 : 0) |
                                                                                              (_pdfConfig.Encoded ? 0x0200 : 0) |
                                                                                              (_pdfConfig.ExportHyperlinks ? 0x0400 : 0));//should be always on option

                    // pFlags ORs one bit for each config switch that is on, e.g. only
                    // EmbeddedFonts and EnableLayers on gives 0x01 | 0x10 = 0x11.
                    Params.setExportFlags(pFlags);
                    Params.setTitle(_pdfConfig.Title);
                    Params.setAuthor(_pdfConfig.Author);
                    Params.setSubject(_pdfConfig.Subject);
                    Params.setKeywords(_pdfConfig.Keywords);
                    Params.setCreator(_pdfConfig.Creator);
                    Params.setProducer(_pdfConfig.Producer);
                    // The light palette is used, and its entry 0 also becomes the page background.
                    uint[] gPltt = AllPalettes.getLightPalette();
                    Params.Palette = gPltt; 
                    Params.setBackground(gPltt[0]);
                    // The casts to ushort keep only the low 16 bits, so a configured DPI of 70000
                    // would arrive as 4464.
                    Params.setHatchDPI((ushort)_pdfConfig.DpiHatch);
                    Params.setGeomDPI((ushort)_pdfConfig.DpiGeom);
                    Params.setColorImagesDPI((ushort)_pdfConfig.DpiColorImages);

                    //get PDF export interface
                    PdfExportModule pdfApp = new PdfExportModule(OdRxModule.getCPtr(pdfAppMod).Handle, false);
                    OdPdfExport pdfInter = pdfApp.create();

                    // exportPdf returns 0 on success and an error code otherwise.
                    uint exportResult = pdfInter.exportPdf(Params);

                    // The boolean from ProcessPdfError is not used here; a failure appears only as
                    // the alert it shows.
                    ProcessPdfError(pdfInter, exportResult);
                }
            }
        }

        /// <summary>
        /// Export for Lua callers. It first rewrites the current layout's plot settings to a window
        /// plot on the "None" device, sized from the config, and then runs the same PDFExportParams
        /// setup as ExportPdf. PaperFormat is not consulted here, so PaperWidth and PaperHeight
        /// must already hold the wanted size.
        /// </summary>
        internal void ExportPdfLua(string pdffile, CadPoint pWinMin, CadPoint pWinMax)
        {
            if (string.IsNullOrEmpty(pdffile))
                return;

            OdRxModule pdfAppMod = Globals.odrxDynamicLinker().loadApp("TD_PdfExport");
            if (pdfAppMod == null)
            {
                NotificationsHelper.Alert(Language.PdfService_ExportPdf_Unable_to_load_PDF_export_module__TD_PdfExport, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // As in ExportPdf, part layers are renamed before anything else touches the database.
            if (_pdfConfig.EnableLayers && _pdfConfig.UsePartNamesForLayers)
                RenamePartsLayers();

            OdDbObjectId id = _cadService.Database.currentLayoutId();
            // The current layout is opened for write because the validator calls below modify it;
            // it is disposed after the plot-settings block.
            OdDbLayout layout = (OdDbLayout)id.safeOpenObject(OpenMode.kForWrite);

            //select current layout for validator
            OdDbPlotSettingsValidator validator = _cadService.HostApp.plotSettingsValidator();
            // Refreshes the validator's device and media lists for this layout before the device
            // and media are set.
            validator.refreshLists(layout);

            using (OdStringArray styleSheetArray = new OdStringArray())
            {
                using (OdStringArray deviceArr = new OdStringArray())
                {
                    validator.plotDeviceList(deviceArr);
                    // Selects the "None" device with "none_user_media", so the page size set next
                    // comes from the config rather than from a printer.
                    validator.setPlotCfgName(layout, "None", "none_user_media");
                }

                // Page width and height go from the config into the database plot settings.
                PrintHelper.SetPrintParameter(_cadService.Database, PrintHelper.PlotSettingDxfCode.PageWidth, _pdfConfig.PaperWidth);
                PrintHelper.SetPrintParameter(_cadService.Database, PrintHelper.PlotSettingDxfCode.PageHeight, _pdfConfig.PaperHeight);

                // Rotation and all four margins are reset to 0; the PDF page margins are applied
                // separately through OdGsPageParams further down.
                PrintHelper.SetPrintParameter(_cadService.Database, PrintHelper.PlotSettingDxfCode.PlotRotation, 0);
                PrintHelper.SetPrintParameter(_cadService.Database, PrintHelper.PlotSettingDxfCode.PageMarginBottom, 0);
                PrintHelper.SetPrintParameter(_cadService.Database, PrintHelper.PlotSettingDxfCode.PageMarginLeft, 0);
                PrintHelper.SetPrintParameter(_cadService.Database, PrintHelper.PlotSettingDxfCode.PageMarginRight, 0);
                PrintHelper.SetPrintParameter(_cadService.Database, PrintHelper.PlotSettingDxfCode.PageMarginTop, 0);

                validator.plotStyleSheetList(styleSheetArray);

                // With no pWinMin the window already stored on the layout is applied again. When
                // pWinMin is given, pWinMax must be non-null too, and the corners are used in the
                // order given, without reordering.
                if (pWinMin == null)
                {
                    // Reads the layout's existing plot window through the same object id as
                    // OdDbPlotSettings.
                    OdDbPlotSettings settings = (OdDbPlotSettings)layout.objectId().safeOpenObject(OpenMode.kForRead);
                    double minX, minY, maxX, maxY;
                    settings.getPlotWindowArea(out minX, out minY, out maxX, out maxY);
                    validator.setPlotWindowArea(layout, minX, minY, maxX, maxY);
                }
                else
                    validator.setPlotWindowArea(layout, pWinMin.X, pWinMin.Y, pWinMax.X, pWinMax.Y);  //PlotWindow                                            
                // The window type is set after the area.
                validator.setPlotType(layout, OdDbPlotSettings.PlotType.kWindow);

                validator.setPlotPaperUnits(layout, OdDbPlotSettings.PlotPaperUnits.kMillimeters);
                validator.setPlotOrigin(layout, 0, 0);  //left&Bottom

                validator.setUseStandardScale(layout, true);
                // The standard scale is set to fit, so the window is scaled onto the paper
                // whatever its size.
                validator.setStdScaleType(layout, OdDbPlotSettings.StdScaleType.kScaleToFit);
                layout.setPlotPlotStyles(true);

                // Stores the layout's settings in the plot settings dictionary and refreshes the
                // validator lists again.
                layout.addToPlotSettingsDict(_cadService.Database);
                validator.refreshLists(layout);
            }

            // The layout is released before export; only the plot settings written to the database
            // carry over.
            layout.Dispose();

            //initialize export parameters
            using (PDFExportParams Params = new PDFExportParams())
            {
                // From here the steps are the same as in ExportPdf: CTB, layout list, page size
                // and margins, version, flags, metadata, palette and DPI.
                if (!string.IsNullOrEmpty(_pdfConfig.CtbFilename))
                    _cadService.ApplyPlotStyle(_pdfConfig.CtbFilename);

                // As in ExportPdf, this writes to the shared config and lasts beyond this call.
                if (!_pdfConfig.EnableLayers)
                    _pdfConfig.ExportOffLayers = false;  //cannot export invisible/off layers unless EnableLayers is ON

                OdStringArray layoutsArray = new OdStringArray();
                _cadService.FillLayoutList(layoutsArray, _pdfConfig.ExportAllLayouts);
                Params.setLayouts(layoutsArray);

                //set page options array
                OdGsPageParamsArray pPagearray = Params.pageParams();
                uint count = (uint)layoutsArray.Count;
                if (count == 0)
                    count = 1;  //Model has zero length LayoutName
                pPagearray.resize(count);
                OdGsPageParams pPageparams = pPagearray[0];  //access only first element. reuse if count > 0
                pPageparams.set(_pdfConfig.PaperWidth, _pdfConfig.PaperHeight,
                                _pdfConfig.PaperLeftMargin, _pdfConfig.PaperRightMargin, _pdfConfig.PaperTopMargin, _pdfConfig.PaperBottomMargin);

                bool isOcgSupported = _pdfConfig.EnableLayers || _pdfConfig.ExportOffLayers;
                Params.setDatabase(_cadService.Database);
                if (isOcgSupported)
                    Params.setVersion(PDFExportParams.PDFExportVersions.kPDFv1_5);
                else
                    Params.setVersion(PDFExportParams.PDFExportVersions.kPDFv1_4);

                using (OdStreamBuf outputStream = Globals.odrxSystemServices().createFile(pdffile, FileAccessMode.kFileWrite, FileShareMode.kShareDenyNo, FileCreationDisposition.kCreateAlways))
                {
                    Params.setOutput(outputStream);

                    //set export options
                    PDFExportParams.PDFExportFlags pFlags = (PDFExportParams.PDFExportFlags)((_pdfConfig.EmbeddedFonts ? 0x01 : 0) |
                                                                                              (_pdfConfig.ConvertShxAsGeometry ? 0x04 : 0) |
                                                                                              (_pdfConfig.ConvertTtfAsGeometry ? 0x02 : 0) |
                                                                                              (_pdfConfig.SimpleGeomOptimization ? 0x08 : 0) |
                                                                                              (_pdfConfig.ZoomToExtents ? 0x0800 : 0) |
                                                                                              (_pdfConfig.EnableLayers ? 0x10 : 0) |
                                                                                              (_pdfConfig.ExportOffLayers ? 0x20 : 0) |
                                                                                              (_pdfConfig.UseHiddenLinesRemoval ? 0x80 : 0) |
                                                                                              (_pdfConfig.FlateCompression ? 0x0100 : 0) |
                                                                                              (_pdfConfig.Encoded ? 0x0200 : 0) |
                                                                                              (_pdfConfig.ExportHyperlinks ? 0x0400 : 0));//should be always on option

                    Params.setExportFlags(pFlags);
                    Params.setTitle(_pdfConfig.Title);
                    Params.setAuthor(_pdfConfig.Author);
                    Params.setSubject(_pdfConfig.Subject);
                    Params.setKeywords(_pdfConfig.Keywords);
                    Params.setCreator(_pdfConfig.Creator);
                    Params.setProducer(_pdfConfig.Producer);
                    uint[] gPltt = AllPalettes.getLightPalette();
                    Params.Palette = gPltt; 
                    Params.setBackground(gPltt[0]);
                    Params.setHatchDPI((ushort)_pdfConfig.DpiHatch);
                    Params.setGeomDPI((ushort)_pdfConfig.DpiGeom);
                    Params.setColorImagesDPI((ushort)_pdfConfig.DpiColorImages);

                    //get PDF export interface
                    PdfExportModule pdfApp = new PdfExportModule(OdRxModule.getCPtr(pdfAppMod).Handle, false);
                    OdPdfExport pdfInter = pdfApp.create();

                    uint exportResult = pdfInter.exportPdf(Params);

                    // As in ExportPdf, the boolean result is discarded.
                    ProcessPdfError(pdfInter, exportResult);
                }
            }
        }

        /// <summary>
        /// Interactive export. It prepares the current layout's plot settings (device "None", A0
        /// media, millimetres, zero margins), shows Export2PdfForm until the user cancels or the
        /// dialog closes without a status, and lets each confirmed pass pick a plot window. It then
        /// builds PDFExportParams entirely from the dialog's values rather than from PdfConfig.
        /// </summary>
        internal void ExportPdfDlg()
        {
            OdResult res;
            OdDbPlotSettingsValidator validator = _cadService.HostApp.plotSettingsValidator();

            OdDbDatabase WorkDb = _cadService.Database;
            OdDbObjectId id = WorkDb.currentLayoutId();
            OdDbLayout layout = (OdDbLayout)id.safeOpenObject(OpenMode.kForWrite);
            // The same layout object is also opened as OdDbPlotSettings for write, and every
            // validator call below works on this view.
            OdDbPlotSettings Settings = (OdDbPlotSettings)layout.objectId().safeOpenObject(OpenMode.kForWrite);

            validator.refreshLists(Settings);

            using (OdStringArray styleSheetArray = new OdStringArray())
            {
                using (OdStringArray deviceArr = new OdStringArray())
                {
                    validator.plotDeviceList(deviceArr);
                    // Each result is passed to DebugHelper.ValidateResult; the code goes on
                    // whatever that check reports.
                    res = validator.setPlotCfgName(Settings, "None", "none_user_media");
                    DebugHelper.ValidateResult(res);
                }

                res = PrintHelper.SetPrintParameter(WorkDb, PrintHelper.PlotSettingDxfCode.PlotRotation, 0);
                DebugHelper.ValidateResult(res);
                res = PrintHelper.SetPrintParameter(WorkDb, PrintHelper.PlotSettingDxfCode.PageMarginBottom, 0);
                DebugHelper.ValidateResult(res);
                res = PrintHelper.SetPrintParameter(WorkDb, PrintHelper.PlotSettingDxfCode.PageMarginLeft, 0);
                DebugHelper.ValidateResult(res);
                res = PrintHelper.SetPrintParameter(WorkDb, PrintHelper.PlotSettingDxfCode.PageMarginRight, 0);
                DebugHelper.ValidateResult(res);
                res = PrintHelper.SetPrintParameter(WorkDb, PrintHelper.PlotSettingDxfCode.PageMarginTop, 0);
                DebugHelper.ValidateResult(res);

                res = validator.plotStyleSheetList(styleSheetArray);
                DebugHelper.ValidateResult(res);

                // Looks up the canonical name for the A0 media in the validator's lists for the
                // current locale.
                string mediaName = PrintHelper.GetCanonicalByLocaleMediaName(Settings, validator, "A0");
                res = validator.setCanonicalMediaName(Settings, mediaName);
                DebugHelper.ValidateResult(res);
                res = validator.setPlotPaperUnits(Settings, OdDbPlotSettings.PlotPaperUnits.kMillimeters);
                DebugHelper.ValidateResult(res);
                // Asks the validator to zoom to the paper when the settings are updated.
                res = validator.setZoomToPaperOnUpdate(Settings, true);
                DebugHelper.ValidateResult(res);
                Settings.addToPlotSettingsDict(WorkDb);
                Settings.setPlotPlotStyles(true);
            }

            // The saved CTB file name becomes the dialog's initial choice.
            string pdfCtbValue = global::WelveDex.Properties.Settings.Default.CtbFileName;
            List<string> ctbNames = new List<string>();
            string dir = _cadService.HostApp.FindPrinterStyleDir();
            // The dialog gets the .ctb file names found in the printer style folder. If the folder
            // is missing, the list stays empty and a message goes to the console.
            if ((dir != null) && Directory.Exists(dir))
                ctbNames.AddRange(Directory.GetFiles(dir, "*.ctb").Select(Path.GetFileName));
            else
                Console.WriteLine(Language.PdfService_ExportPdfDlg_Unable_to_find_the_CTB_files_folder___0_, dir);

            //explicitly load TD_PdfExport- it does not affect current locale
            OdRxModule pdfAppMod = Globals.odrxDynamicLinker().loadApp("TD_PdfExport");
            // If the module fails to load, Settings is released and the user is alerted; the
            // plot-settings changes above stay in the database.
            if (pdfAppMod == null)
            {
                Settings.Dispose();
                NotificationsHelper.Alert(Language.PdfService_ExportPdf_Unable_to_load_PDF_export_module__TD_PdfExport, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            
            //create dialog from form
            MainViewerForm mainForm = SystemHelper.MainForm();
            Export2PdfForm exportDlg = new Export2PdfForm();

            //initialize export parameters
            using (PDFExportParams Params = new PDFExportParams())
            {
                exportDlg.CtbFiles = ctbNames;
                exportDlg.CtbFile = pdfCtbValue;
                // A default OdGsPageParams supplies the dialog's initial paper height and width.
                OdGsPageParams test = new OdGsPageParams();  //check is document printer configured
                exportDlg.PaperHeight = test.getPaperHeight();
                exportDlg.PaperWidth = test.getPaperWidth();
                // The suggested output path is the current drawing's path with its extension
                // changed to .pdf.
                exportDlg.FileName = Path.ChangeExtension(_cadService.CurrentFileName, ".pdf");

                // If Lua defines LuaStartEvent, it is called with "ViewerPublishPdf", the drawing
                // path and the dialog object, so a script can adjust the dialog before it is
                // shown. The stack is restored afterwards whether or not the call happens.
                int top = ApiLua.lua_gettop();
                ApiLua.lua_getglobal("LuaStartEvent");
                if (ApiLua.lua_isfunction(-1))
                {
                    ApiLua.lua_pushstring("ViewerPublishPdf");
                    ApiLua.lua_pushstring(_cadService.CurrentFileName);
                    ApiLua.lua_pushnetobj(exportDlg, null);
                    ApiLua.lua_call(3, 0);
                }
                ApiLua.lua_settop(top);

                DialogStatus status = DialogStatus.Undefined;
                bool isExit = false;

                //show export dialog
                while (!isExit)
                {
                    // The dialog is shown again after every pass; a pass that returns any other
                    // status goes on to the window picking below.
                    exportDlg.ShowDialog();
                    status = exportDlg.Status;
                    // Only Undefined or Cancel ends the loop.
                    if ((status == DialogStatus.Undefined) || (status == DialogStatus.Cancel))
                        isExit = true;
                    else
                    {
                        OdGePoint3d pWinMin;
                        // If either pick fails, the dialog reopens and the previous window stays
                        // in place.
                        if (mainForm.ActiveDwgForm.GetPoint(Language.PdfService_ExportPdfDlg_Pick_first_point___, out pWinMin))
                        {
                            OdGePoint3d pWinMax;
                            if (mainForm.ActiveDwgForm.GetPoint(Language.PdfService_ExportPdfDlg_Pick_second_point___, out pWinMax))
                            {
                                // The corners are reordered per axis, e.g. picks (10,50,0) and
                                // (40,20,0) give LowLeft (10,20,0) and TopRight (40,50,0).
                                OdGePoint3d LowLeft = new OdGePoint3d(Math.Min(pWinMin.x, pWinMax.x), Math.Min(pWinMin.y, pWinMax.y), Math.Min(pWinMin.z, pWinMax.z));
                                OdGePoint3d TopRight = new OdGePoint3d(Math.Max(pWinMin.x, pWinMax.x), Math.Max(pWinMin.y, pWinMax.y), Math.Max(pWinMin.z, pWinMax.z));

                                exportDlg.PrintPtLowLeft = new CadPoint(LowLeft);
                                exportDlg.PrintPtTopRight = new CadPoint(TopRight);

                                // The normalized window is written to the plot settings, and the
                                // plot type is switched to window.
                                res = validator.setPlotWindowArea(Settings, LowLeft.x, LowLeft.y, TopRight.x, TopRight.y);  //PlotWindow
                                DebugHelper.ValidateResult(res);
                                res = validator.setPlotType(Settings, OdDbPlotSettings.PlotType.kWindow);
                                DebugHelper.ValidateResult(res);
                            }
                        }
                    }
                }

                // Only Cancel skips the export; a loop that ends with Undefined goes on to export
                // with the dialog's current values.
                if (status == DialogStatus.Cancel)
                {
                    Settings.Dispose();
                    validator.Dispose();
                    return;
                }

                // The dialog's paper size overrides what was in the plot settings.
                res = PrintHelper.SetPrintParameter(WorkDb, PrintHelper.PlotSettingDxfCode.PageWidth, exportDlg.PaperWidth);
                DebugHelper.ValidateResult(res);
                res = PrintHelper.SetPrintParameter(WorkDb, PrintHelper.PlotSettingDxfCode.PageHeight, exportDlg.PaperHeight);
                DebugHelper.ValidateResult(res);
                
                if (!string.IsNullOrEmpty(exportDlg.CtbFile))
                {
                    res = _cadService.ApplyPlotStyle(exportDlg.CtbFile);
                    DebugHelper.ValidateResult(res);
                }

                // Here the change is made on the dialog object, not on the shared PdfConfig.
                if (!exportDlg.EnableLayers)
                    exportDlg.ExportOffLayers = false;  //cannot export invisible/off layers unless EnableLayers is ON

                OdStringArray layoutsArray = new OdStringArray();
                // The dialog's Layouts choice decides which layout names go into the list.
                _cadService.FillLayoutList(layoutsArray, exportDlg.Layouts);
                Params.setLayouts(layoutsArray);

                //set page options array
                OdGsPageParamsArray pPageArray = Params.pageParams();
                uint count = (uint)layoutsArray.Count;
                if (count == 0)
                    count = 1;  //Model has zero length LayoutName
                pPageArray.resize(count);
                OdGsPageParams pPageParams = pPageArray[0];  //access only first element. reuse if count > 0
                pPageParams.set(exportDlg.PaperWidth, exportDlg.PaperHeight, 
                                exportDlg.PaperLeftMargin, exportDlg.PaperRightMargin, exportDlg.PaperTopMargin, exportDlg.PaperBottomMargin);

                bool isOcgSupported = exportDlg.EnableLayers || exportDlg.ExportOffLayers;
                Params.setDatabase(WorkDb);
                if (isOcgSupported)
                    Params.setVersion(PDFExportParams.PDFExportVersions.kPDFv1_5);
                else
                    Params.setVersion(PDFExportParams.PDFExportVersions.kPDFv1_4);

                using (OdStreamBuf outputStream = Globals.odrxSystemServices().createFile(exportDlg.FileName, FileAccessMode.kFileWrite, FileShareMode.kShareDenyNo, FileCreationDisposition.kCreateAlways))
                {
                    Params.setOutput(outputStream);

                    //set export options
                    PDFExportParams.PDFExportFlags pFlags = (PDFExportParams.PDFExportFlags)((exportDlg.EmbeddedFonts ? 0x01 : 0) |
                                                                                              (exportDlg.EmbeddedFontsOptimized ? 0x40 : 0) |
                                                                                              (exportDlg.ConvertShxAsGeometry ? 0x04 : 0) |
                                                                                              (exportDlg.ConvertTtfAsGeometry ? 0x02 : 0) |
                                                                                              (exportDlg.SimpleGeomOptimization ? 0x08 : 0) |
                                                                                              (exportDlg.ZoomToExtents ? 0x0800 : 0) |
                                                                                              (exportDlg.EnableLayers ? 0x10 : 0) |
                                                                                              (exportDlg.ExportOffLayers ? 0x20 : 0) |
                                                                                              (exportDlg.UseHiddenLinesRemoval ? 0x80 : 0) |
                                                                                              (exportDlg.Encoded ? 0x0100 : 0) |
                                                                                              (exportDlg.Encoded ? 0x0200 : 0) |
                                                                                              (exportDlg.ExportHyperlinks ? 0x0400 : 0) |  //should be always on option
                                                                                              (exportDlg.Linearized ? 0x1000 : 0) |
                                                                                              (exportDlg.MergeLines ? 0x2000 : 0));

                    Params.setExportFlags(pFlags);
                    Params.setTitle(exportDlg.PdfTitle);
                    Params.setAuthor(exportDlg.PdfAuthor);
                    Params.setSubject(exportDlg.PdfSubject);
                    Params.setKeywords(exportDlg.PdfKeywords);
                    Params.setCreator(exportDlg.PdfCreator);
                    Params.setProducer(exportDlg.PdfProducer);

                    // Searchable text is requested only when TextSearchable is on and TrueType
                    // text is converted to geometry; in every other case no searchable text is
                    // written.
                    PDFExportParams.SearchableTextType textType = (exportDlg.TextSearchable && exportDlg.ConvertTtfAsGeometry) ?
                                                                                PDFExportParams.SearchableTextType.kTTF :
                                                                                PDFExportParams.SearchableTextType.kNoSearch;

                    Params.setSearchableTextType(textType);
                    // IgnoreInvisibleViewportBorders drives setUseViewExtents.
                    Params.setUseViewExtents(exportDlg.IgnoreInvisibleViewportBorders);
                    Params.setSolidHatchesExportType(exportDlg.SolidHatchExportType);
                    Params.setGradientHatchesExportType(exportDlg.GradientHatchExportType);
                    Params.setOtherHatchesExportType(exportDlg.OthersHatchExportType);
                    uint[] gPltt = AllPalettes.getLightPalette();
                    Params.Palette = gPltt; 
                    Params.setBackground(gPltt[0]);
                    Params.setHatchDPI(exportDlg.DpiHatch);
                    Params.setGeomDPI(exportDlg.DpiGeom);
                    Params.setColorImagesDPI(exportDlg.DpiImages);
                    Params.setBWImagesDPI(exportDlg.DpiImagesBw);
                    Params.setImageCropping(exportDlg.CropInvisible);
                    Params.setDCTCompression(exportDlg.DctCompression);  //jpg
                    Params.setDCTQuality(exportDlg.DctQuality);

                    //get PDF export interface
                    PdfExportModule pdfApp = new PdfExportModule(OdRxModule.getCPtr(pdfAppMod).Handle, false);
                    OdPdfExport pdfInter = pdfApp.create();

                    uint exportResult = pdfInter.exportPdf(Params);

                    // Unlike the other two paths, the result decides whether the finished file is
                    // opened.
                    bool isSuccess = ProcessPdfError(pdfInter, exportResult);
                    if (isSuccess)
                    {
                        // The calling thread is blocked for one second before the optional open.
                        System.Threading.Thread.Sleep(1000);

                        // Process.Start with a file path opens the PDF in the application
                        // registered for the file type.
                        if (exportDlg.OpenPdfCreated)
                            System.Diagnostics.Process.Start(exportDlg.FileName);
                    }
                }
            }

            // Releases the plot settings and the validator obtained at the start.
            Settings.Dispose();
            validator.Dispose();
        }

        /// <summary>
        /// Returns true for code 0. For any other code it shows an error alert with the number, the
        /// exporter's description and, for one known code, an extra hint, and then returns false.
        /// </summary>
        static bool ProcessPdfError(OdPdfExport exporter, uint errCode)
        {
            if (errCode == 0)
                return true;

            // The description text comes from the exporter that produced the code.
            string str = exporter.exportPdfErrorCode(errCode);
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(string.Format(Language.PdfService_ProcessPdfError_Error_number___0_, errCode));
            builder.AppendLine(string.Format(Language.PdfService_ProcessPdfError_Description___0_, str));
            // For this code the alert adds a hint to turn on zoom to extents or to define page
            // parameters for the layout.
            if (errCode == 0x10008)  //empty page parameters
            {
                builder.AppendLine(Language.PdfService_ProcessPdfError_Please_enable_Zoom_to_extents_check_box_or_define_page_parameters_for_layout_in_page_setup_dialog_);
                NotificationsHelper.Alert(builder.ToString(), System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }

            // Every other nonzero code gets the same alert without the hint.
            NotificationsHelper.Alert(builder.ToString(), System.Windows.Forms.MessageBoxIcon.Error);
            return false;
        }
    }
}
