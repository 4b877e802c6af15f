/*
 * Exports the open CAD database to DWF, DWFx or 3D DWF files through the TD_Dwf7Export module, and
 * imports DWF files by converting them into a temporary DWG that the main form opens. The
 * interactive paths pick a file and format with a save dialog, then build a DwExportParams set
 * from the shared format table. The Lua-driven paths first write plot settings onto the current
 * layout through the plot settings validator, then export a binary v6 DWF. ExportDwfLuaDed instead
 * prints through a PrintDocument to a file: it stores the print device, view and layout in fields
 * that the PrintPage handler then reads to size and render the page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Teigha.Core;
using Teigha.TD;
using QualenixLib;
using WelveDex.Helpers;
using WelveDex.Services.Configs;
using WelveDex.Wrappers;
using GalriZa;
using System.Drawing.Printing;

namespace WelveDex.Services {
    /// <summary>
    /// Holds the CAD service it exports from, the loaded export module, and the rendering state
    /// shared between ExportDwfLuaDed and its PrintPage handler.
    /// </summary>
    internal class DwfService {
        /// <summary>
        /// Source of the database, the host application services and the current file name for
        /// every export and import.
        /// </summary>
        private readonly CadService _cadService;

        /// <summary>
        /// Wrapper over the TD_Dwf7Export module; stays null when the module cannot be loaded,
        /// which the checked export methods report with an alert.
        /// </summary>
        private readonly DwfExportModule _dwfExporter;

        /// <summary>
        /// Each entry pairs a tag with a "description|pattern" filter, a stream format and a DWF
        /// version. The list order is the order of the save dialog filters, so filter index 1 maps
        /// to entry 0; the Lua exports always take entry 0, binary v6.
        /// </summary>
        private static readonly List<DwfFormatDescriptor> DwfFormats = new List<DwfFormatDescriptor> {
            new DwfFormatDescriptor("dwfb6", "Binary DWF (Desgin Web Format) v6.0 (*.dwf)|*.dwf",
                DW_FORMAT.DW_UNCOMPRESSED_BINARY, DwfVersion.nDwf_v60),
            new DwfFormatDescriptor("dwfa6", "Zipped Ascii Encoded 2D Stream DWF (Design Web Format) v6.0 (*.dwf)|*.dwf",
                DW_FORMAT.DW_ASCII, DwfVersion.nDwf_v60),
            new DwfFormatDescriptor("dwfc5.5", "Compressed DWF (Design Web Format) v5.5 (*.dwf)|*.dwf",
                DW_FORMAT.DW_COMPRESSED_BINARY, DwfVersion.nDwf_v55),
            new DwfFormatDescriptor("dwfb5.5", "Binary DWF (Design Web Format) v5.5 (*.dwf)|*.dwf",
                DW_FORMAT.DW_UNCOMPRESSED_BINARY, DwfVersion.nDwf_v55),
            new DwfFormatDescriptor("dwfa5.5", "Ascii DWF (Design Web Format) v5.5 (*.dwf)|*.dwf", DW_FORMAT.DW_ASCII,
                DwfVersion.nDwf_v55),
            new DwfFormatDescriptor("dwfc4.2", "Compressed DWF (Design Web Format) v4.2 (*.dwf)|*.dwf",
                DW_FORMAT.DW_COMPRESSED_BINARY, DwfVersion.nDwf_v42),
            new DwfFormatDescriptor("dwfb4.2", "Binary DWF (Design Web Format) v4.2 (*.dwf)|*.dwf",
                DW_FORMAT.DW_UNCOMPRESSED_BINARY, DwfVersion.nDwf_v42),
            new DwfFormatDescriptor("dwfa4.2", "Ascii DWF (Design Web Format) v4.2 (*.dwf)|*.dwf", DW_FORMAT.DW_ASCII,
                DwfVersion.nDwf_v42),
            new DwfFormatDescriptor("dwfx", "XPS (*.dwfx)|*.dwfx", DW_FORMAT.DW_XPS, DwfVersion.nDwf_v6_unknown)
        };

        private readonly DwfConfig _dwfConfig;

        /// <summary>
        /// Gi context built in ExportDwfLuaDed for plot generation against the current database.
        /// </summary>
        private OdGiContextForDbDatabase _ctx;

        /// <summary>
        /// Layout helper for the print device, set in ExportDwfLuaDed; PrintPage does nothing while
        /// it is null.
        /// </summary>
        private OdGsLayoutHelper _pPrinterDevice;

        /// <summary>
        /// Layout whose plot settings PrintPage reads for rotation, scale, margins, origin and plot
        /// area.
        /// </summary>
        private OdDbLayout _activeLayout;

        /// <summary>
        /// First view of the print device, used by PrintPage for the plot-display case.
        /// </summary>
        private OdGsView _pViewDr;

        /// <summary>
        /// Loads the export module once per service; a failed load leaves _dwfExporter null instead
        /// of throwing.
        /// </summary>
        public DwfService(CadService cadService) {
            _cadService = cadService;

            OdRxModule dwfExportModule = Globals.odrxDynamicLinker().loadApp("TD_Dwf7Export");
            if (dwfExportModule != null) {
                // Wraps the native module pointer returned by the linker, passing false as the
                // wrapper's second argument.
                _dwfExporter = new DwfExportModule(OdRxModule.getCPtr(dwfExportModule).Handle, false);
            }
        }

        /// <summary>
        /// Releases the export module wrapper; does nothing when the module never loaded.
        /// </summary>
        public void Dispose() {
            _dwfExporter?.Dispose();
        }

        /// <summary>
        /// Shows a save dialog listing every format in DwfFormats and returns the dialog result,
        /// the chosen path through fileName, and the descriptor for the chosen filter, or null when
        /// the filter index is out of range.
        /// </summary>
        public DialogResult SelectDwfFile(ref string fileName, out DwfFormatDescriptor selectedFormat) {
            List<string> formats =
                DwfFormats.Select(f => f.Filter).ToList();
            // Each filter already holds a "description|pattern" pair, so joining with "|" keeps
            // the pairs aligned, giving one dialog entry per descriptor.
            string filters = formats.Aggregate((current, next) => current + "|" + next);

            var dlg = new SaveFileDialog {
                Title = Resources.DwfService_SelectDwfFile_Export_to_DWF,
                Filter = filters,
                FileName = fileName
            };

            DialogResult result = dlg.ShowDialog();
            // FilterIndex is 1-based and is read whatever button closed the dialog.
            int idx = dlg.FilterIndex;

            // With nine descriptors, only 1 to 9 are valid; index 3 selects formats[2], the
            // compressed v5.5 entry, and the descriptor is found again by matching that filter
            // string.
            if (idx >= 1 && idx <= DwfFormats.Count) {
                selectedFormat =
                    DwfFormats.FirstOrDefault(f => f.Filter.Equals(formats[idx - 1]));
            } else {
                selectedFormat = null;
            }

            // The path is copied back even on Cancel; callers must check the returned result
            // before using it.
            fileName = dlg.FileName;
            return result;
        }

        /// <summary>
        /// Exports the whole database with the chosen format; dwfFormat must be non-null because
        /// its Tag is read directly.
        /// </summary>
        public void ExportDwf(string filePath, DwfFormatDescriptor dwfFormat) {
            if (_dwfExporter == null) {
                NotificationsHelper.Alert(Resources.DwfService_ExportDwf_Unable_to_load_DWF_export_module__TD_Dwf7Export,
                    MessageBoxIcon.Error);
                return;
            }

            // The export parameters name the source database and target path first; everything
            // later only adjusts this same object.
            DwExportParams paramStruct = new DwExportParams();
            paramStruct.setDatabase(_cadService.Database);
            paramStruct.setDwfFileName(filePath);

            // Light palette with inked area, color map optimization off, invisible text kept and
            // the initial view forced to the drawing extents.
            uint[] palette = AllPalettes.getLightPalette();
            paramStruct.Palette = palette;
            paramStruct.setInkedArea(false);
            paramStruct.setColorMapOptimize(false);
            paramStruct.setExportInvisibleText(true);
            paramStruct.setForceInitialViewToExtents(true);

            DwfPageData pageData = new DwfPageData();
            // Reuses the page array the parameters already hold when there is one, so the page
            // added below is appended to it.
            DwfPageDataArray pageDataArray = paramStruct.pageData() ?? new DwfPageDataArray();

            // v6 and XPS tags add one page for the "model" layout; the v5.5 and v4.2 tags set only
            // format and version. An unknown tag returns before anything is exported.
            switch (dwfFormat.Tag) {
                case "dwfb6":
                    paramStruct.setFormat(dwfFormat.Format);
                    paramStruct.setVersion(dwfFormat.Version);
                    pageData.sLayout = "model";
                    pageDataArray.Add(pageData);
                    paramStruct.setPageData(pageDataArray);
                    break;
                case "dwfa6":
                    paramStruct.setFormat(dwfFormat.Format);
                    paramStruct.setVersion(dwfFormat.Version);
                    pageData.sLayout = "model";
                    pageDataArray.Add(pageData);
                    paramStruct.setPageData(pageDataArray);
                    break;
                case "dwfc5.5":
                    paramStruct.setFormat(dwfFormat.Format);
                    paramStruct.setVersion(dwfFormat.Version);
                    break;
                case "dwfb5.5":
                    paramStruct.setFormat(dwfFormat.Format);
                    paramStruct.setVersion(dwfFormat.Version);
                    break;
                case "dwfa5.5":
                    paramStruct.setFormat(dwfFormat.Format);
                    paramStruct.setVersion(dwfFormat.Version);
                    break;
                case "dwfc4.2":
                    paramStruct.setFormat(dwfFormat.Format);
                    paramStruct.setVersion(dwfFormat.Version);
                    break;
                case "dwfb4.2":
                    paramStruct.setFormat(dwfFormat.Format);
                    paramStruct.setVersion(dwfFormat.Version);
                    break;
                case "dwfa4.2":
                    paramStruct.setFormat(dwfFormat.Format);
                    paramStruct.setVersion(dwfFormat.Version);
                    break;
                // XPS sets its format constant directly and leaves the version at its default.
                case "dwfx":
                    paramStruct.setFormat(DW_FORMAT.DW_XPS);
                    pageData.sLayout = "model";
                    pageDataArray.Add(pageData);
                    paramStruct.setPageData(pageDataArray);
                    break;
                default:
                    return;
            }

            // Opens the current layout for write so the validator can change it; these layout
            // changes are made after the parameters are built and before the export runs.
            OdDbObjectId idLayout = _cadService.Database.currentLayoutId();
            OdDbLayout pLayout = (OdDbLayout)idLayout.safeOpenObject(OpenMode.kForWrite);

            OdDbPlotSettings pSettings = (OdDbPlotSettings)pLayout.objectId().safeOpenObject(OpenMode.kForWrite);

            OdDbPlotSettingsValidator pPSV = _cadService.HostApp.plotSettingsValidator();
            pPSV.refreshLists(pLayout);

            // Switches the layout to the 1:2 standard scale and refreshes the validator lists
            // again so they match the new setting.
            pPSV.setStdScaleType(pLayout, OdDbPlotSettings.StdScaleType.k1_2);
            pPSV.refreshLists(pLayout);

            // Creates a fresh exporter from the module for this call and writes the file.
            OdDwfExport exp = _dwfExporter.create();
            exp.exportDwf(paramStruct);
        }

        /// <summary>
        /// Writes a binary v6 DWF of the model layout on an A4-sized sheet without touching layout
        /// plot settings; it relies on _dwfExporter being loaded.
        /// </summary>
        public void ExportDwfLuaPerSegnalazione(string filePath, DwfConfig dwfConfig, CadPoint pWinMin, CadPoint pWinMax) {
            using (DwExportParams paramStruct = new DwExportParams()) {
                paramStruct.setDatabase(_cadService.Database);
                paramStruct.setDwfFileName(filePath);

                uint[] palette = AllPalettes.getLightPalette();
                paramStruct.Palette = palette;
                // Uses the palette's first entry as the background color.
                paramStruct.setBackground(palette[0]);
                paramStruct.setInkedArea(false);
                paramStruct.setColorMapOptimize(false);
                paramStruct.setExportInvisibleText(true);
                paramStruct.setForceInitialViewToExtents(true);

                DwfPageData pageData = new DwfPageData();
                DwfPageDataArray pageDataArray = paramStruct.pageData() ?? new DwfPageDataArray();

                // Always the first format table entry, binary DWF v6.0.
                DwfFormatDescriptor selectedFormat = DwfFormats[0];
                paramStruct.setFormat(selectedFormat.Format);
                paramStruct.setVersion(selectedFormat.Version);
                pageData.sLayout = "model";
                pageDataArray.Add(pageData);
                paramStruct.setPageData(pageDataArray);

                // Halves line weights in the exported sheet.
                paramStruct.setLineweightScale(0.5);

                // A4
                paramStruct.setXSize(210);
                paramStruct.setYSize(297);

                OdDwfExport exp = _dwfExporter.create();
                exp.exportDwf(paramStruct);
            }
        }
        /// <summary>
        /// Applies plot settings from dwfConfig and an optional window to the current layout,
        /// stores them, then exports a binary v6 DWF of the model layout; an empty path returns
        /// before anything changes.
        /// </summary>
        public void ExportDwfLua(string filePath, DwfConfig dwfConfig, CadPoint pWinMin, CadPoint pWinMax) {
            if (String.IsNullOrEmpty(filePath))
                return;
            
            OdDbLayout pLayout = null;
            OdDbPlotSettingsValidator pPSV;

            if (_dwfExporter == null) {
                NotificationsHelper.Alert(Resources.DwfService_ExportDwf_Unable_to_load_DWF_export_module__TD_Dwf7Export,
                    MessageBoxIcon.Error);
                return;
            }

            OdDbObjectId idLayout = _cadService.Database.currentLayoutId();
            pLayout = (OdDbLayout)idLayout.safeOpenObject(OpenMode.kForWrite);

            pPSV = _cadService.HostApp.plotSettingsValidator();
            pPSV.refreshLists(pLayout);

            // The arrays are native wrappers filled by the validator, and disposing them at the
            // end of the block releases them.
            using (OdStringArray paperSizes = new OdStringArray())
            using (OdStringArray plotDevices = new OdStringArray()) {
                pPSV.plotDeviceList(plotDevices);

                // The configured device name is resolved through the host's file search; if no
                // existing file is found, the layout falls back to the "None" device with user
                // media, ignoring the configured paper format.
                string fileName = _cadService.HostApp.findFile(dwfConfig.DeviceName);
                if (!String.IsNullOrEmpty(fileName) && File.Exists(fileName))
                    pPSV.setPlotCfgName(pLayout, fileName, dwfConfig.PaperFormat);
                else
                    pPSV.setPlotCfgName(pLayout, "None", "none_user_media");

                // "_M" selects millimeters and "_I" inches; any other value leaves the units as
                // they were.
                switch (dwfConfig.PaperUnits) {
                    case "_M":
                        pPSV.setPlotPaperUnits(pLayout, OdDbPlotSettings.PlotPaperUnits.kMillimeters);
                        break;
                    case "_I":
                        pPSV.setPlotPaperUnits(pLayout, OdDbPlotSettings.PlotPaperUnits.kInches);
                        break;
                }

                // Page size comes from the config, while rotation and all four page margins are
                // forced to 0 in the database's plot settings.
                PrintHelper.SetPrintParameter(_cadService.Database, PrintHelper.PlotSettingDxfCode.PageWidth, dwfConfig.PaperWidth);
                PrintHelper.SetPrintParameter(_cadService.Database, PrintHelper.PlotSettingDxfCode.PageHeight, dwfConfig.PaperHeight);
                PrintHelper.SetPrintParameter(_cadService.Database, PrintHelper.PlotSettingDxfCode.PlotRotation, 0);
                PrintHelper.SetPrintParameter(_cadService.Database, PrintHelper.PlotSettingDxfCode.PageMarginBottom, 0);
                PrintHelper.SetPrintParameter(_cadService.Database, PrintHelper.PlotSettingDxfCode.PageMarginLeft, 0);
                PrintHelper.SetPrintParameter(_cadService.Database, PrintHelper.PlotSettingDxfCode.PageMarginRight, 0);
                PrintHelper.SetPrintParameter(_cadService.Database, PrintHelper.PlotSettingDxfCode.PageMarginTop, 0);

                // Fills the array passed in with the available plot style sheet names before the
                // config's CTB file is made current.
                pPSV.plotStyleSheetList(paperSizes);

                pPSV.setCurrentStyleSheet(pLayout, dwfConfig.CtbFilename);

                // With no pWinMin the layout's current window is written back through the
                // validator; otherwise pWinMax must be non-null too, since both corners are read.
                if (pWinMin == null) {
                    double x1, y1, x2, y2;

                    pLayout.getPlotWindowArea(out x1, out y1, out x2, out y2);
                    pPSV.setPlotWindowArea(pLayout, x1, y1, x2, y2);
                } else {
                    pPSV.setPlotWindowArea(pLayout, pWinMin.X, pWinMin.Y, pWinMax.X, pWinMax.Y);
                }

                // A null scale or "_F" means scale to fit; anything else must parse as a number in
                // the current culture.
                if (dwfConfig.PlotScale == null || Equals(dwfConfig.PlotScale, "_F")) {
                    pPSV.setUseStandardScale(pLayout, true);
                    pPSV.setStdScaleType(pLayout, OdDbPlotSettings.StdScaleType.kScaleToFit);
                } else {
                    // A scale of 2 becomes a custom scale of 2:1, while 0.25 becomes 1:4 through
                    // the reciprocal, so neither side of the ratio drops below 1.
                    double numerator = double.Parse(dwfConfig.PlotScale);
                    double denominator = 1.0 / numerator;

                    pPSV.setUseStandardScale(pLayout, false);
                    if (numerator >= 1.0) {
                        pPSV.setCustomPrintScale(pLayout, numerator, 1);
                    } else {
                        pPSV.setCustomPrintScale(pLayout, 1, denominator);
                    }
                }

                // Window plotting makes the stored window area decide what is exported.
                pPSV.setPlotType(pLayout, OdDbPlotSettings.PlotType.kWindow);
                pLayout.setPlotPlotStyles(true);

                // Stores the layout's settings in the database's plot settings dictionary before
                // the final list refresh.
                pLayout.addToPlotSettingsDict(_cadService.Database);
                pPSV.refreshLists(pLayout);
            }

            // Export itself matches ExportDwfLuaPerSegnalazione apart from line weight scale and
            // sheet size, which keep their defaults.
            using (DwExportParams paramStruct = new DwExportParams()) {
                paramStruct.setDatabase(_cadService.Database);

                paramStruct.setDwfFileName(filePath);

                uint[] palette = AllPalettes.getLightPalette();
                paramStruct.Palette = palette;
                paramStruct.setBackground(palette[0]);
                paramStruct.setInkedArea(false);
                paramStruct.setColorMapOptimize(false);
                paramStruct.setExportInvisibleText(true);
                paramStruct.setForceInitialViewToExtents(true);

                DwfPageData pageData = new DwfPageData();
                DwfPageDataArray pageDataArray = paramStruct.pageData() ?? new DwfPageDataArray();

                DwfFormatDescriptor selectedFormat = DwfFormats[0];
                paramStruct.setFormat(selectedFormat.Format);
                paramStruct.setVersion(selectedFormat.Version);
                pageData.sLayout = "model";
                pageDataArray.Add(pageData);
                paramStruct.setPageData(pageDataArray);

                OdDwfExport exp = _dwfExporter.create();
                exp.exportDwf(paramStruct);
            }
        }

        /// <summary>
        /// Configures the current layout from a Lua table and prints it to filePath through a
        /// PrintDocument whose PrintPage handler renders with a GDI device. Everything runs in one
        /// database transaction, ended in the finally block even if a step throws.
        /// </summary>
        public void ExportDwfLuaDed(string filePath, LuaTable printInfo, CadPoint pWinMin, CadPoint pWinMax) {
            _cadService.Database.startTransaction();
            try {

            OdDbObjectId idLayout = _cadService.Database.currentLayoutId();
            OdDbLayout pLayout = (OdDbLayout)idLayout.safeOpenObject(OpenMode.kForWrite);
            
            OdDbPlotSettings pSettings = (OdDbPlotSettings)pLayout.objectId().safeOpenObject(OpenMode.kForWrite);
            
            // Opened from the layout's own object id, so the edits made through pNewSettings apply
            // to the current layout's plot settings.
            using (OdDbPlotSettings pNewSettings = (OdDbPlotSettings)pLayout.objectId().safeOpenObject(OpenMode.kForWrite)) {
                pNewSettings.copyFrom(pLayout);

                OdDbPlotSettingsValidator pPSV = _cadService.HostApp.plotSettingsValidator();
                pPSV.refreshLists(pNewSettings);

                // Starts at no rotation; the orientation keys read below may change it to 90 or
                // 180 degrees.
                pPSV.setPlotRotation(pNewSettings, OdDbPlotSettings.PlotRotation.kDegreesNone);

                // Missing keys or values of another type become null through "as", and a null
                // value matches no case in the switches below, leaving that setting unchanged.
                string plotDeviceName = printInfo["devicename"] as String;
                string plotDevicePaperSize = printInfo["papersize"] as String;
                string paperFormatName = String.Empty;
                string orientation = printInfo["orientation"] as String;
                string plotArea = printInfo["plotarea"] as String;
                LuaTable plotWindowArea = printInfo["plotwindowarea"] as LuaTable;
                // The scale may come from Lua as a number or a string, so it is turned into text
                // here; a Lua number 2 becomes "2".
                object plotScale = printInfo["plotscale"];
                string plotScaleStr = null;
                if (plotScale != null) {
                    plotScaleStr = plotScale.ToString();
                }
                string plotOffset = printInfo["plotoffset"] as String ?? "_C";
                string plotStyle = printInfo["plotstyle"] as String;
                string plotShade = printInfo["plotshade"] as String;
                string paperUnits = printInfo["paperunits"] as String;
                string pelotUpsideDown = printInfo["upsidedown"] as String;
                string plotPlotStyles = printInfo["plotstyles"] as String;

                paperFormatName = plotDevicePaperSize;

                string fileName = _cadService.HostApp.findFile(plotDeviceName);
                if (!String.IsNullOrEmpty(fileName) && File.Exists(fileName))
                    pPSV.setPlotCfgName(pNewSettings, fileName, paperFormatName);
                else
                    pPSV.setPlotCfgName(pNewSettings, "None", "none_user_media");

                // Exceptions from setting paper units are swallowed, so a unit the device rejects
                // does not stop the print.
                try {
                    switch (paperUnits) {
                        case "_M":
                            pPSV.setPlotPaperUnits(pNewSettings, OdDbPlotSettings.PlotPaperUnits.kMillimeters);
                            break;
                        case "_I":
                            pPSV.setPlotPaperUnits(pNewSettings, OdDbPlotSettings.PlotPaperUnits.kInches);
                            break;
                    }
                } catch {
                }

                // Maps "_A", "_WireFrame", "_Hidden" and "_Rendering" to the matching shade plot
                // types; other values keep the current one.
                switch (plotShade) {
                    case "_A":
                        pNewSettings.setShadePlot(OdDbPlotSettings.ShadePlotType.kAsDisplayed);
                        break;
                    case "_WireFrame":
                        pNewSettings.setShadePlot(OdDbPlotSettings.ShadePlotType.kWireframe);
                        break;
                    case "_Hidden":
                        pNewSettings.setShadePlot(OdDbPlotSettings.ShadePlotType.kHidden);
                        break;
                    case "_Rendering":
                        pNewSettings.setShadePlot(OdDbPlotSettings.ShadePlotType.kRendered);
                        break;
                }
                
                // Plot style display is on only when "plotstyles" is exactly "_Y".
                pPSV.setCurrentStyleSheet(pNewSettings, plotStyle);
                
                pNewSettings.setPlotPlotStyles(plotPlotStyles == "_Y");

                // Any plotoffset other than "_C" must have the form "x,y" with two parseable
                // numbers. A missing key counts as "_C", as in Plot.
                pPSV.setPlotCentered(pNewSettings, plotOffset == "_C");
                if (plotOffset != "_C") {
                    string[] plotOffsetTk = plotOffset.Split(',');
                    pPSV.setPlotOrigin(pNewSettings, Double.Parse(plotOffsetTk[0], CultureInfo.InvariantCulture), Double.Parse(plotOffsetTk[1], CultureInfo.InvariantCulture));
                }

                if (plotScaleStr == null || plotScaleStr == "_F") {
                    pPSV.setUseStandardScale(pNewSettings, true);
                    pPSV.setStdScaleType(pNewSettings, OdDbPlotSettings.StdScaleType.kScaleToFit);
                } else {
                    // Parsed in the current culture, unlike the offset; "0.5" gives a custom scale
                    // of 1:2 and "4" gives 4:1.
                    double numerator = Double.Parse(plotScaleStr);
                    double denominator = 1.0 / numerator;

                    pPSV.setUseStandardScale(pNewSettings, false);
                    if (numerator >= 1.0) {
                        pPSV.setCustomPrintScale(pNewSettings, numerator, 1);
                    } else {
                        pPSV.setCustomPrintScale(pNewSettings, 1, denominator);
                    }
                }

                // The window is read from entries 1 and 2 of "plotwindowarea"; an entry that is
                // not userdata leaves its corner at (0,0).
                if (plotArea == "_W") {
                    double s1x = 0, s1y = 0;
                    double s2x = 0, s2y = 0;

                    // Pushes the table onto the Lua stack; the key is then pushed and lua_gettable
                    // replaces it with the entry stored under it.
                    int pointerPoint1 = plotWindowArea.Push();
                    ApiLua.lua_pushnumber(1);
                    ApiLua.lua_gettable(pointerPoint1);

                    // The entry sits on top of the stack, and that stack index is what getX and
                    // getY are called on.
                    int pointerLuaCadPoint = ApiLua.lua_gettop();
                    if (ApiLua.lua_isuserdata(pointerLuaCadPoint)) {
                        // lua_call(1, 1) passes the point itself as the single argument and takes
                        // one result, read from the top of the stack with lua_tonumber(-1).
                        ApiLua.lua_getmethod(pointerLuaCadPoint, "getX");
                        ApiLua.lua_call(1, 1);
                        s1x = ApiLua.lua_tonumber(-1);

                        ApiLua.lua_getmethod(pointerLuaCadPoint, "getY");
                        ApiLua.lua_call(1, 1);
                        s1y = ApiLua.lua_tonumber(-1);
                    }

                    // Reads the second corner the same way, again by indexing the table through
                    // pointerPoint1.
                    ApiLua.lua_pushnumber(2);
                    ApiLua.lua_gettable(pointerPoint1);
                    pointerLuaCadPoint = ApiLua.lua_gettop();
                    if (ApiLua.lua_isuserdata(pointerLuaCadPoint)) {
                        ApiLua.lua_getmethod(pointerLuaCadPoint, "getX");
                        ApiLua.lua_call(1, 1);
                        s2x = ApiLua.lua_tonumber(-1);

                        ApiLua.lua_getmethod(pointerLuaCadPoint, "getY");
                        ApiLua.lua_call(1, 1);
                        s2y = ApiLua.lua_tonumber(-1);
                    }

                    pPSV.setPlotWindowArea(pNewSettings, s1x, s1y, s2x, s2y);
                }

                // "_E", "_D", "_L", "_V" and "_W" choose extents, display, limits, view or window;
                // other values keep the layout's plot type.
                switch (plotArea) {
                    case "_E":
                        pPSV.setPlotType(pNewSettings, OdDbPlotSettings.PlotType.kExtents);
                        break;
                    case "_D":
                        pPSV.setPlotType(pNewSettings, OdDbPlotSettings.PlotType.kDisplay);
                        break;
                    case "_L":
                        pPSV.setPlotType(pNewSettings, OdDbPlotSettings.PlotType.kLimits);
                        break;
                    case "_V":
                        pPSV.setPlotType(pNewSettings, OdDbPlotSettings.PlotType.kView);
                        break;
                    case "_W":
                        pPSV.setPlotType(pNewSettings, OdDbPlotSettings.PlotType.kWindow);
                        break;
                }

                // paperType is fixed true, so orientation "_L" sets 90 degrees.
                bool paperType = true;
                if (orientation == "_L" && paperType)
                    pPSV.setPlotRotation(pNewSettings, OdDbPlotSettings.PlotRotation.k90degrees);
                if (orientation == "_P" && !paperType)
                    pPSV.setPlotRotation(pNewSettings, OdDbPlotSettings.PlotRotation.k90degrees);
                // Checked last, so "upsidedown" = "_Y" replaces any 90-degree rotation with 180
                // degrees.
                if (pelotUpsideDown == "_Y")
                    pPSV.setPlotRotation(pNewSettings, OdDbPlotSettings.PlotRotation.k180degrees);

                // printToFile is fixed true, so the print branch always runs.
                bool printToFile = true;
                if (printToFile) {
                    pPSV.refreshLists(pNewSettings);

                    using (System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument()) {
                        pd.PrintPage += PrintPage;

                        // Replaces the device found above with the DWF6 ePlot configuration and
                        // ISO A4 paper before the lists are refreshed again.
                        PrintHelper.SetPlotCfgName2Validator(pPSV, pNewSettings, "Dwf6 ePlot.pc3", "ISO A4 (210.00 x 297.00 MM)", false);
                        pPSV.refreshLists(pNewSettings);

                        // The printer name is the layout's plot configuration name and the output
                        // goes to filePath as a print-to-file job.
                        pd.PrinterSettings.PrinterName = pNewSettings.getPlotCfgName();
                        pd.PrinterSettings.PrintFileName = filePath;
                        pd.PrinterSettings.PrintToFile = true;

                        // Loads the GDI vectorization module and creates a device; the module and
                        // device wrappers are disposed when these blocks end, after their helpers
                        // have been stored.
                        using (OdGsModule unidrhLib = (OdGsModule)Globals.odrxDynamicLinker().loadModule("WinGDI.txv", false)) {
                            using (OdGsDevice devHdl = unidrhLib.createDevice()) {
                                // The context renders in plot-generation mode with a GS model,
                                // bound to the current database.
                                _ctx = OdGiContextForDbDatabase.createObject();
                                _ctx.setPlotGeneration(true);
                                _ctx.enableGsModel(true);
                                _ctx.setDatabase(_cadService.Database);

                                // Builds the layout views on the device; PrintPage later draws
                                // through this helper and reads _pViewDr for display plots.
                                _pPrinterDevice = TD_Db.setupActiveLayoutViews(devHdl, _ctx);
                                _pViewDr = devHdl.viewAt(0);
                            }
                        }

                        // Set before printing because PrintPage reads every plot setting from this
                        // field.
                        _activeLayout = pLayout;
                        // Copies paper and orientation from the layout settings into the
                        // PrintDocument's page settings.
                        PrintService.UpdatePrintDocumentFromLayout(pNewSettings, pd, false);

                        // Print raises PrintPage; the handler never sets HasMorePages, so the job
                        // has one page.
                        if (pd.PrinterSettings.IsValid)
                            pd.Print();
                    }
                }
            }
            } finally {
                // Closes the transaction opened at the start, whether printing succeeded or threw.
                _cadService.Database.endTransaction();
            }
        }

        /// <summary>
        /// Renders the stored layout onto the printer page: it derives the printable area in
        /// millimeters, chooses the view region for the plot type, fits or applies the scale, and
        /// draws through the device into the page's graphics handle.
        /// </summary>
        private void PrintPage(object sender, PrintPageEventArgs ev) {
            if (_pPrinterDevice == null) {
                return;
            }

            var pLayout = _activeLayout;

            // True when the helper is a model layout helper, which decides where the output view
            // and the viewport record come from below.
            bool bitsAreEmbedded = _pPrinterDevice.isKindOf(OdGsModelLayoutHelper.desc());

            double wd = ev.PageBounds.Width;
            double ht = ev.PageBounds.Height;
            float hardMarginX = ev.PageSettings.HardMarginX;
            float hardMarginY = ev.PageSettings.HardMarginY;
            float printingWd = ev.PageSettings.PaperSize.Width - ev.PageSettings.Margins.Left - hardMarginX;
            float printingHt = ev.PageSettings.PaperSize.Height - ev.PageSettings.Margins.Top - hardMarginY;
            double dpiX = ev.Graphics.DpiX;
            double dpiY = ev.Graphics.DpiY;
            // Millimeters to device pixels: at 600 dpi one millimeter is about 23.62 pixels.
            double mmToPixelX = dpiX / 25.4;
            double mmToPixelY = dpiY / 25.4;
            bool useStdScale = pLayout.useStandardScale();
            bool center = pLayout.plotCentered();
            // Any unit except inches counts as millimeters.
            bool inMillimeters = pLayout.plotPaperUnits() != OdDbPlotSettings.PlotPaperUnits.kInches;
            bool lineWeight = pLayout.printLineweights() || pLayout.showPlotStyles();
            double originX;
            double originY;
            pLayout.getPlotOrigin(out originX, out originY);
            OdGePoint2d vportDisplayOrigin = new OdGePoint2d(originX, originY);

            // margins

            double topMargin;
            double bottomMargin;
            double leftMargin;
            double rightMargin;
            pLayout.getPlotPaperMargins(out leftMargin, out bottomMargin, out rightMargin, out topMargin);

            // paper orientation
            OdDbPlotSettings.PlotType _plotType = pLayout.plotType();

            OdDbPlotSettings.PlotRotation _rotation = pLayout.plotRotation();

            // Turns the paper margins to match the rotation. Tracing the 90-degree swaps, top,
            // right, bottom, left = t, r, b, l become t, l, r, b; at 270 degrees they become l, t,
            // r, b.
            switch (_rotation) {
                case OdDbPlotSettings.PlotRotation.k90degrees:
                    Swap(ref topMargin, ref rightMargin);
                    Swap(ref bottomMargin, ref leftMargin);
                    Swap(ref bottomMargin, ref topMargin);
                    Swap(ref topMargin, ref rightMargin);
                    // At 90 and 180 degrees both origin offsets change sign; at 270 degrees x and
                    // y trade places instead.
                    vportDisplayOrigin = new OdGePoint2d(-1 * vportDisplayOrigin.x, -1 * vportDisplayOrigin.y);

                    break;
                // At 180 degrees only left and right margins trade places.
                case OdDbPlotSettings.PlotRotation.k180degrees:
                    Swap(ref rightMargin, ref leftMargin);
                    vportDisplayOrigin = new OdGePoint2d(-1 * vportDisplayOrigin.x, -1 * vportDisplayOrigin.y);
                    break;
                case OdDbPlotSettings.PlotRotation.k270degrees:
                    Swap(ref topMargin, ref rightMargin);
                    Swap(ref bottomMargin, ref leftMargin);
                    Swap(ref bottomMargin, ref topMargin);
                    vportDisplayOrigin = new OdGePoint2d(vportDisplayOrigin.y, vportDisplayOrigin.x);
                    break;
                case OdDbPlotSettings.PlotRotation.kDegreesNone:
                    break;
                default:
                    // Rotation values outside the four handled ones stop rendering with an
                    // exception.
                    throw new Exception();
            }

            // custom scale
            double stdScale;
            // A custom scale of 1 paper unit to 2 drawing units gives stdScale 0.5.
            if (pLayout.useStandardScale()) {
                pLayout.getStdScale(out stdScale);
            } else {
                double num;
                double den;
                pLayout.getCustomPrintScale(out num, out den);
                stdScale = (num / den);
            }

            // MarginBounds are in hundredths of an inch and 0.254 converts them to millimeters, so
            // 100 becomes 25.4 mm before the layout margin is added; vpHeight holds the bottom
            // edge, not a height.
            double vpLeft = ev.MarginBounds.Left * 0.254 + leftMargin;
            double vpRight = ev.MarginBounds.Right * 0.254 - rightMargin;
            double vpTop = ev.MarginBounds.Top * 0.254 + topMargin;
            double vpHeight = ev.MarginBounds.Bottom * 0.254 - bottomMargin;

            bool vpIsMaximazed = (_plotType == OdDbPlotSettings.PlotType.kDisplay ||
                                  _plotType == OdDbPlotSettings.PlotType.kLayout);

            // Only in model space (TILEMODE) does the first device view get a lineweight scale,
            // max dpi / 25.4 * 0.01, e.g. about 0.236 at 600 dpi.
            if (lineWeight) {
                if (_cadService.Database.getTILEMODE()) {
                    OdGsView viewDev = _pPrinterDevice.viewAt(0);
                    viewDev.setLineweightToDcScale(Math.Max(dpiX, dpiY) / 25.4 * 0.01);
                }
            }

            // The user context is the one attached to the helper, and its database supplies the
            // view, viewport table and layout records read below.
            OdGiContextForDbDatabase usrCtx =
                (OdGiContextForDbDatabase)_pPrinterDevice.userGiContext();
            // Model helpers draw into their active view, paper helpers into their overall view.
            OdGsView gsView = bitsAreEmbedded
                ? OdGsModelLayoutHelper.cast(_pPrinterDevice).activeView()
                : OdGsPaperLayoutHelper.cast(_pPrinterDevice).overallView();
            OdRxObject vpViewObj;

            // The camera source is the named plot view for view plots, the active model viewport
            // for model helpers, and the layout's overall viewport otherwise.
            if (_plotType == OdDbPlotSettings.PlotType.kView) {
                string plotViewName = pLayout.getPlotViewName();
                var viewRecord =
                    (OdDbViewTableRecord)((OdDbViewTable)usrCtx.getDatabase().getViewTableId().safeOpenObject())
                    .getAt(plotViewName).safeOpenObject();
                vpViewObj = viewRecord;
            } else if (bitsAreEmbedded) {
                OdDbViewportTable vpTbl =
                    (OdDbViewportTable)usrCtx.getDatabase().getViewportTableId().safeOpenObject();
                var vpRecord = (OdDbViewportTableRecord)vpTbl.getActiveViewportId().safeOpenObject();
                vpViewObj = vpRecord;
            } else {
                OdDbObjectId vportId = pLayout.overallVportId();
                var vport = (OdDbViewport)vportId.safeOpenObject();
                vpViewObj = vport;
            }
           
            // All view parameters are read from the chosen record through the abstract view
            // protocol extension.
            var vpView = OdAbstractViewPE.cast(vpViewObj);
            bool perspective = vpView.isPerspective(vpViewObj);
            OdGePoint3d vpEyePos = vpView.target(vpViewObj);
            OdGePoint3d viewTarget = vpView.target(vpViewObj);
            double height = vpView.fieldHeight(vpViewObj); // vp height
            double width = vpView.fieldWidth(vpViewObj); // vp width 
            OdGeVector3d viewDirection = vpView.direction(vpViewObj);
            OdGeVector3d viewUpVector = vpView.upVector(vpViewObj);
            OdGeMatrix3d eyeToWorld = vpView.eyeToWorld(vpViewObj);
            OdGeMatrix3d worldToEye = vpView.worldToEye(vpViewObj);

            // A view straight down the Z axis counts as a plan view, which decides how limits
            // plots are framed.
            OdGeVector3d normal = viewDirection.normal();
            bool planview = normal.IsEqual(OdGeVector3d.kZAxis);
            OdGePoint3d savedUCSTarget = vpEyePos;
            double savedUCSWidth = width;
            double savedUCSHeight = height;

            // Window plots, and limits plots in plan view, frame a rectangle: window
            // (0,0)-(100,50) gives width 100, height 50 and center (50,25,0).
            if (_plotType == OdDbPlotSettings.PlotType.kWindow ||
                (_plotType == OdDbPlotSettings.PlotType.kLimits && planview)) {
                double windowLeft;
                double windowBottom;
                double windowRight;
                double windowTop;

                if (_plotType == OdDbPlotSettings.PlotType.kWindow) {
                    pLayout.getPlotWindowArea(out windowLeft, out windowBottom, out windowRight, out windowTop);
                } else {
                    windowLeft = _cadService.Database.getLIMMIN().x;
                    windowBottom = _cadService.Database.getLIMMIN().y;
                    windowRight = _cadService.Database.getLIMMAX().x;
                    windowTop = _cadService.Database.getLIMMAX().y;
                }

                width = windowRight - windowLeft;
                height = windowTop - windowBottom;
                OdGeVector3d viewOffset = viewTarget - vpEyePos;

                // The rectangle's center is set as an eye-space point, moved into world space,
                // then shifted back by the target-to-eye offset.
                vpEyePos.@set((windowLeft + windowRight) / 2.0, (windowBottom + windowTop) / 2.0, 0);
                vpEyePos.transformBy(eyeToWorld);
                vpEyePos -= viewOffset;
            } else if (_plotType == OdDbPlotSettings.PlotType.kDisplay) {
                bool fakeView = false; // Special fake view, like plot LayOut.
                double windowLeft;
                double windowBottom;
                double windowRight;
                double windowTop;
                if (!fakeView) // Special fake view, like plot Layout.
                {
                    // Display plots frame the print view's own target and field size, centered on
                    // the viewport target.
                    vpEyePos = _pViewDr.target();

                    width = _pViewDr.fieldWidth();
                    height = _pViewDr.fieldHeight();
                    OdGePoint3d min = new OdGePoint3d(viewTarget);
                    min.x -= width / 2.0;
                    min.y -= height / 2.0;
                    OdGePoint3d max = new OdGePoint3d(viewTarget);
                    max.x += width / 2.0;
                    max.y += height / 2.0;

                    // Get display extends into 2d points
                    OdGePoint2d min2d = new OdGePoint2d(min.x, min.y);
                    OdGePoint2d max2d = new OdGePoint2d(max.x, max.y);

                    // Get pagesetup win values
                    windowLeft = min2d.x;
                    windowBottom = min2d.y;
                    windowRight = max2d.x;
                    windowTop = max2d.y;
                } else {
                    vpEyePos = viewTarget;
                    windowLeft = pLayout.getLIMMIN().x;
                    windowBottom = pLayout.getLIMMIN().y;
                    windowRight = pLayout.getLIMMAX().x;
                    windowTop = pLayout.getLIMMAX().y;
                }

                width = windowRight - windowLeft;
                height = windowTop - windowBottom;
                OdGeVector3d viewOffset = viewTarget - vpEyePos;

                vpEyePos.@set((windowLeft + windowRight) / 2.0, (windowBottom + windowTop) / 2.0, 0);
                vpEyePos.transformBy(eyeToWorld);
                vpEyePos -= viewOffset;
            } else if (_plotType == OdDbPlotSettings.PlotType.kExtents ||
                       (_plotType == OdDbPlotSettings.PlotType.kLimits && !planview)) {
                // Extents plots, and limits plots off plan view, frame the bounding box of the
                // plotted geometry; if no extents are found the view values read above are kept.
                OdGeBoundBlock3d extents3d = new OdGeBoundBlock3d();
                if (vpView.plotExtents(vpViewObj, extents3d)) {
                    width = Math.Abs(extents3d.maxPoint().x - extents3d.minPoint().x);
                    height = Math.Abs(extents3d.maxPoint().y - extents3d.minPoint().y);
                    extents3d.transformBy(eyeToWorld);
                    // The center is the midpoint of the transformed box, (min + max) / 2.
                    vpEyePos = (extents3d.minPoint() + extents3d.maxPoint().asVector()).Div(2.0);
                }
            } else if (_plotType == OdDbPlotSettings.PlotType.kView) {
                vpEyePos = viewTarget;
                width = savedUCSWidth;
                height = savedUCSHeight;
            } else if (_plotType == OdDbPlotSettings.PlotType.kLayout) {
                OdGePoint2d vLimitAdj = pLayout.getPaperImageOrigin();
                // Layout plots size the view from the printable area: 277 mm at scale 0.5 gives
                // 554 units.
                width = (vpRight - vpLeft) / stdScale;
                height = (vpHeight - vpTop) / stdScale;
                vpEyePos.@set(width / 2.0 - vLimitAdj.x - originX / stdScale,
                    height / 2.0 - vLimitAdj.y - originY / stdScale, 0);

                // For inch paper the eye point and view size are divided by 25.4.
                if (!inMillimeters) {
                    vpEyePos.x /= 25.4;
                    vpEyePos.y /= 25.4;
                    vpEyePos.z /= 25.4;
                    width /= 25.4;
                    height /= 25.4;
                }
                originX = 0;
                originY = 0;
                vLimitAdj.x = 0;
                vLimitAdj.y = 0;
                // Layout plots have already applied origin and scale, so centering and fit scaling
                // are turned off for the steps below.
                center = useStdScale = false;
            }

            // Establish plot origin
            if (_plotType != OdDbPlotSettings.PlotType.kView)
                vpEyePos = vpEyePos.orthoProject(new OdGePlane(savedUCSTarget, viewDirection));

            // The view looks along viewDirection from a point one unit past the eye point, using
            // the viewport's up vector and projection.
            OdGePoint3d up = vpEyePos + viewDirection;
            gsView.setView(up, vpEyePos, viewUpVector, width, height,
                perspective ? OdGsView.Projection.kPerspective : OdGsView.Projection.kParallel);
            // Inch sizes are brought back to millimeters so they compare with the printable area.
            if (!inMillimeters) {
                width *= 25.4;
                height *= 25.4;
            }

            // Compute scale
            if (useStdScale) {
                // Fit picks the smaller ratio: a 190 x 277 mm area for a 380 x 277 window gives
                // min(0.5, 1.0) = 0.5.
                stdScale = Math.Min((vpRight - vpLeft) / width, (vpHeight - vpTop) / height);
            }

            // Center plot
            if (center) {
                // Centering splits the unused space evenly; a 190 mm width holding 100 mm of
                // drawing gets an offset of 45 mm.
                vportDisplayOrigin = new OdGePoint2d((vpRight - vpLeft - width * stdScale) / 2.0,
                    (vpHeight - vpTop - height * stdScale) / 2.0);
                if (_rotation == OdDbPlotSettings.PlotRotation.k90degrees ||
                    _rotation == OdDbPlotSettings.PlotRotation.k180degrees)
                    vportDisplayOrigin = new OdGePoint2d(-vportDisplayOrigin.x, -vportDisplayOrigin.y);
            }

            // At 90 and 180 degrees the drawn area is anchored to the right and top edges; at 270
            // and none to the left and bottom edges, sized as width and height times stdScale.
            switch (_rotation) {
                case OdDbPlotSettings.PlotRotation.k90degrees:
                case OdDbPlotSettings.PlotRotation.k180degrees:
                    vpLeft = vpRight - width * stdScale;
                    vpHeight = vpTop + height * stdScale;
                    break;
                case OdDbPlotSettings.PlotRotation.k270degrees:
                case OdDbPlotSettings.PlotRotation.kDegreesNone:
                    vpRight = vpLeft + width * stdScale;
                    vpTop = vpHeight - height * stdScale;
                    break;
            }

            // The view fills its whole device area; the area itself is set through onSize below.
            gsView.setViewport(new OdGePoint2d(0, 0), new OdGePoint2d(1, 1));
            // Millimeter edges plus the origin become pixels, e.g. 12.7 mm at 600 dpi is 300
            // pixels; the y offset is subtracted from top and bottom.
            int left = (int)((vportDisplayOrigin.x + vpLeft) * mmToPixelX);
            int right = (int)((vportDisplayOrigin.x + vpRight) * mmToPixelX);
            int top = (int)((-1 * vportDisplayOrigin.y + vpTop) * mmToPixelY);
            int bottom = (int)((-1 * vportDisplayOrigin.y + vpHeight) * mmToPixelY);            

            OdGsDCRect outputRect = new OdGsDCRect(left, right, bottom, top);
            _pPrinterDevice.onSize(outputRect);
            // The printer graphics handle is handed to the underlying device as an int property so
            // update draws onto the page.
            _pPrinterDevice.underlyingDevice().properties()
                .putAt("WindowHDC", new OdRxVariantValue((int)ev.Graphics.GetHdc()));
            _pPrinterDevice.update();

            // Releases the protocol extension wrapper obtained for this page.
            vpView.Dispose();
        }

        /// <summary>
        /// Exchanges two values in place; PrintPage uses it to turn the margins.
        /// </summary>
        public void Swap<T>(ref T a, ref T b) {
            T tempValue = a;
            a = b;
            b = tempValue;
        }

        /// <summary>
        /// Writes a 3D DWF of the database to filePath, reporting an alert instead when the export
        /// module is missing.
        /// </summary>
        public void ExportDwf3D(string filePath)
        {
            if (_dwfExporter == null)
            {
                NotificationsHelper.Alert(Resources.DwfService_ExportDwf_Unable_to_load_DWF_export_module__TD_Dwf7Export,
                    MessageBoxIcon.Error);
                return;
            }

            Dwf3dExportParams paramStruct = new Dwf3dExportParams();
            paramStruct.setDatabase(_cadService.Database);
            paramStruct.setDwfFileName(filePath);

            // The 3D output uses a fixed 1024 x 768 size and the title "Model".
            paramStruct.setXSize(1024);
            paramStruct.setYSize(768);
            paramStruct.setTitle("Model");

            uint[] palette = AllPalettes.getDarkPalette();

            paramStruct.Palette = palette;
            // Dark palette entries with an opaque white background color taken from its ARGB
            // value.
            paramStruct.setBackground((uint)Color.White.ToArgb());

            OdDwfExport exp = _dwfExporter.create();
            exp.export3dDwf(paramStruct);
        }

        /// <summary>
        /// Offers the current file name with a .dwf extension, e.g. "plan.dwg" becomes "plan.dwf",
        /// and exports only when the dialog returns OK.
        /// </summary>
        public void ExportDwf()
        {
            string fileName = _cadService.CurrentFileName;
            string newFileName = Path.ChangeExtension(fileName, ".dwf");

            DwfFormatDescriptor dwfFormatDescriptor;
            DialogResult dlgRes = SelectDwfFile(ref newFileName, out dwfFormatDescriptor);

            if (dlgRes == DialogResult.OK)
                ExportDwf(newFileName, dwfFormatDescriptor);
        }

        /// <summary>
        /// Uses the same format dialog as the 2D export, but only the chosen path is passed on to
        /// the 3D export.
        /// </summary>
        public void ExportDwf3D()
        {
            string fileName = _cadService.CurrentFileName;
            string newFileName = Path.ChangeExtension(fileName, ".dwf");

            DwfFormatDescriptor dwfFormatDescriptor;
            DialogResult dlgRes = SelectDwfFile(ref newFileName, out dwfFormatDescriptor);

            if (dlgRes == DialogResult.OK)
                ExportDwf3D(newFileName);
        }

        /// <summary>
        /// Lets the user pick a DWF file, imports it into a new database, saves that as a temporary
        /// DWG and opens it in the main form; import failures are reported in a message box.
        /// </summary>
        public void ImportDwf()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "DWF files|*.dwf";

            // Only Cancel stops here; any other dialog result continues with the selected name.
            if (DialogResult.Cancel == ofd.ShowDialog()) return;

            string dwfFilename = ofd.FileName;

            // The import module is loaded on each call and wrapped like the export module, passing
            // false as the wrapper's second argument.
            OdRxModule dwfImportModule = Globals.odrxDynamicLinker().loadModule("TD_Dwf7Import");
            var dwfImporterModule = new OdDwfImportModule(OdRxModule.getCPtr(dwfImportModule).Handle, false);
            OdDwfImport import = dwfImporterModule.create();
            // A fresh database receives the imported content, so the open drawing is not changed.
            OdDbDatabase output = _cadService.HostApp.createDatabase();

            OdRxDictionary dict = import.properties();

            // Only properties the importer exposes are set, so a key missing from the dictionary
            // is skipped instead of added.
            if (dict.ContainsKey("DwfPath"))
                dict.putAt("DwfPath", new OdRxVariantValue(dwfFilename));
            if (dict.ContainsKey("Database"))
                dict.putAt("Database", output);
            if (dict.ContainsKey("PreserveColorIndices"))
                dict.putAt("PreserveColorIndices", new OdRxVariantValue(false));
            // LayoutNumber -1 and ImportW3d true are passed to the importer, with original color
            // indices not preserved.
            if (dict.ContainsKey("LayoutNumber"))
                dict.putAt("LayoutNumber", new OdRxVariantValue(-1));
            if (dict.ContainsKey("ImportW3d"))
                dict.putAt("ImportW3d", new OdRxVariantValue(true));

            OdDwfImport.ImportResult iRes = import.import();
            switch (iRes) {
                case OdDwfImport.ImportResult.success:
                    // The result is read back from the importer's "Database" property rather than
                    // from the local variable.
                    output = (OdDbDatabase)dict.getAt("Database");
                    string fileName = output.getFilename();

                    // GetTempFileName creates a unique empty file, which writeFile then overwrites
                    // with DWG content.
                    string tempFile = Path.GetTempFileName();

                    // Written as a vAC24 DWG and disposed before the main form opens the temporary
                    // file.
                    output.writeFile(tempFile, SaveType.kDwg, DwgVersion.vAC24);

                    output.Dispose();

                    var mainForm = SystemHelper.MainForm();

                    mainForm.OpenDwgFile(tempFile);
                    break;
                // Every other result shows a message box naming its cause, with a fallback for
                // values not listed.
                case OdDwfImport.ImportResult.bad_password:
                    MessageBox.Show(Resources.DwfService_ImportDwf_DWF_import_error, Resources.DwfService_ImportDwf_bad_password);
                    break;
                case OdDwfImport.ImportResult.bad_file:
                    MessageBox.Show(Resources.DwfService_ImportDwf_DWF_import_error, Resources.DwfService_ImportDwf_bad_file);
                    break;
                case OdDwfImport.ImportResult.bad_database:
                    MessageBox.Show(Resources.DwfService_ImportDwf_DWF_import_error, Resources.DwfService_ImportDwf_bad_database);
                    break;
                case OdDwfImport.ImportResult.encrypted_file:
                    MessageBox.Show(Resources.DwfService_ImportDwf_DWF_import_error, Resources.DwfService_ImportDwf_encrypted_file);
                    break;
                case OdDwfImport.ImportResult.fail:
                    MessageBox.Show(Resources.DwfService_ImportDwf_DWF_import_error, Resources.DwfService_ImportDwf_unknown_failure);
                    break;
                default:
                    MessageBox.Show(Resources.DwfService_ImportDwf_DWF_import_error, Resources.DwfService_ImportDwf_other_failure);
                    break;
            }
        }
    }
}
