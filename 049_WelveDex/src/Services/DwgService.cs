/*
 * Exports the drawing held in a CadService database to DWG, DXF or PNG files, and provides Windows
 * save dialogs for picking the target file and format. Each dialog builds its filter string from a
 * static descriptor table and maps the chosen filter index back to a descriptor. The caller then
 * hands that descriptor's tag or pixel size to SaveDwg, SaveDxf or SavePng. The DWG and DXF
 * writers resolve a version tag to a DwgVersion, first falling back to the configured tag and then
 * to vAC27, and they refuse to write over an existing file that cannot be opened exclusively.
 * SavePng renders the model space layout on a bitmap graphics device and writes the resulting
 * raster image.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QualenixLib.Extensions;
using WelveDex.Helpers;
using WelveDex.Services.Configs;
using Teigha.Core;
using Teigha.TD;

namespace WelveDex.Services {
    /// <summary>
    /// Beyond the injected CadService and DwgConfig, the class keeps no per-instance state; every
    /// export reads from or writes to _cadService.Database.
    /// </summary>
    class DwgService {
        /// <summary>
        /// DWG targets, listed newest first. Several tags share one DwgVersion: 2013 through 2017
        /// all map to vAC27, so any of those tags writes the same file version. Only entries with
        /// RootVersion true appear in SaveDwgDialog, but SaveDwg accepts every tag in the list, so
        /// "dwg2016" still resolves to vAC27.
        /// </summary>
        private static readonly List<DwgFormatDescriptor> DwgFormats = new List<DwgFormatDescriptor> {                               
                                                                            new DwgFormatDescriptor("dwg2017",  DwgVersion.vAC27, "AutoCAD 2017 DWG (*.dwg)|*.dwg",false),
                                                                            new DwgFormatDescriptor("dwg2016",  DwgVersion.vAC27, "AutoCAD 2016 DWG (*.dwg)|*.dwg",false),
                                                                            new DwgFormatDescriptor("dwg2015",  DwgVersion.vAC27, "AutoCAD 2015 DWG (*.dwg)|*.dwg",false),
                                                                            new DwgFormatDescriptor("dwg2014",  DwgVersion.vAC27, "AutoCAD 2014 DWG (*.dwg)|*.dwg",false),
                                                                            new DwgFormatDescriptor("dwg2013",  DwgVersion.vAC27, "AutoCAD 2013 DWG (*.dwg)|*.dwg",true),                                                                                                                                                       
                                                                            new DwgFormatDescriptor("dwg2012",  DwgVersion.vAC24, "AutoCAD 2012 DWG (*.dwg)|*.dwg",false),
                                                                            new DwgFormatDescriptor("dwg2011",  DwgVersion.vAC24, "AutoCAD 2011 DWG (*.dwg)|*.dwg",false), 
                                                                            new DwgFormatDescriptor("dwg2010",  DwgVersion.vAC24, "AutoCAD 2010 DWG (*.dwg)|*.dwg",true),                                                                                   
                                                                            new DwgFormatDescriptor("dwg2009",  DwgVersion.vAC21, "AutoCAD 2009 DWG (*.dwg)|*.dwg",false),
                                                                            new DwgFormatDescriptor("dwg2008",  DwgVersion.vAC21, "AutoCAD 2008 DWG (*.dwg)|*.dwg",false),
                                                                            new DwgFormatDescriptor("dwg2007",  DwgVersion.vAC21, "AutoCAD 2007 DWG (*.dwg)|*.dwg",true),
                                                                            new DwgFormatDescriptor("dwg2006",  DwgVersion.vAC18, "AutoCAD 2006 DWG (*.dwg)|*.dwg",false),
                                                                            new DwgFormatDescriptor("dwg2005",  DwgVersion.vAC18, "AutoCAD 2005 DWG (*.dwg)|*.dwg",false), 
                                                                            new DwgFormatDescriptor("dwg2004",  DwgVersion.vAC18, "AutoCAD 2004 DWG (*.dwg)|*.dwg",true), 
                                                                            new DwgFormatDescriptor("dwg2002",  DwgVersion.vAC15, "AutoCAD 2002 DWG (*.dwg)|*.dwg",false), 
                                                                            new DwgFormatDescriptor("dwg2000i", DwgVersion.vAC15, "AutoCAD 2000i DWG (*.dwg)|*.dwg",false),
                                                                            new DwgFormatDescriptor("dwg2000",  DwgVersion.vAC15, "AutoCAD 2000 DWG (*.dwg)|*.dwg",true), 
                                                                            new DwgFormatDescriptor("dwg14",    DwgVersion.vAC14, "AutoCAD 14 DWG (*.dwg)|*.dwg",true),
                                                                            new DwgFormatDescriptor("dwg13",    DwgVersion.vAC13, "AutoCAD 13 DWG (*.dwg)|*.dwg",true), 
                                                                            new DwgFormatDescriptor("dwg12",    DwgVersion.kDHL_1011, "AutoCAD 12 DWG (*.dwg)|*.dwg",true), 
                                                                            new DwgFormatDescriptor("dwg10",    DwgVersion.kDHL_1008, "AutoCAD 10 DWG (*.dwg)|*.dwg",true),
                                                                            new DwgFormatDescriptor("dwg9",     DwgVersion.kDHL_1005, "AutoCAD 9 DWG (*.dwg)|*.dwg",true),  
                                                                            new DwgFormatDescriptor("dwg2.6",   DwgVersion.kDHL_1003, "AutoCAD 2.6 DWG (*.dwg)|*.dwg",true),
                                                                            new DwgFormatDescriptor("dwg2.5",   DwgVersion.kDHL_1002, "AutoCAD 2.5 DWG (*.dwg)|*.dwg",true)
                                                                        };

        /// <summary>
        /// The DXF counterpart of DwgFormats, with the same shape and the same RootVersion rule.
        /// Its tags start with "dxf", so SaveDxf matches only these and never the "dwg" tags.
        /// </summary>
        public static readonly List<DwgFormatDescriptor> DxfFormats = new List<DwgFormatDescriptor> {                               
                                                                            new DwgFormatDescriptor("dxf2017",  DwgVersion.vAC27, "AutoCAD 2017 DXF (*.dxf)|*.dxf",false),
                                                                            new DwgFormatDescriptor("dxf2016",  DwgVersion.vAC27, "AutoCAD 2016 DXF (*.dxf)|*.dxf",false),
                                                                            new DwgFormatDescriptor("dxf2015",  DwgVersion.vAC27, "AutoCAD 2015 DXF (*.dxf)|*.dxf",false),
                                                                            new DwgFormatDescriptor("dxf2014",  DwgVersion.vAC27, "AutoCAD 2014 DXF (*.dxf)|*.dxf",false),
                                                                            new DwgFormatDescriptor("dxf2013",  DwgVersion.vAC27, "AutoCAD 2013 DXF (*.dxf)|*.dxf",true),                                                                                                                                                       
                                                                            new DwgFormatDescriptor("dxf2012",  DwgVersion.vAC24, "AutoCAD 2012 DXF (*.dxf)|*.dxf",false),
                                                                            new DwgFormatDescriptor("dxf2011",  DwgVersion.vAC24, "AutoCAD 2011 DXF (*.dxf)|*.dxf",false), 
                                                                            new DwgFormatDescriptor("dxf2010",  DwgVersion.vAC24, "AutoCAD 2010 DXF (*.dxf)|*.dxf",true),                                                                                   
                                                                            new DwgFormatDescriptor("dxf2009",  DwgVersion.vAC21, "AutoCAD 2009 DXF (*.dxf)|*.dxf",false),
                                                                            new DwgFormatDescriptor("dxf2008",  DwgVersion.vAC21, "AutoCAD 2008 DXF (*.dxf)|*.dxf",false),
                                                                            new DwgFormatDescriptor("dxf2007",  DwgVersion.vAC21, "AutoCAD 2007 DXF (*.dxf)|*.dxf",true),
                                                                            new DwgFormatDescriptor("dxf2006",  DwgVersion.vAC18, "AutoCAD 2006 DXF (*.dxf)|*.dxf",false),
                                                                            new DwgFormatDescriptor("dxf2005",  DwgVersion.vAC18, "AutoCAD 2005 DXF (*.dxf)|*.dxf",false), 
                                                                            new DwgFormatDescriptor("dxf2004",  DwgVersion.vAC18, "AutoCAD 2004 DXF (*.dxf)|*.dxf",true), 
                                                                            new DwgFormatDescriptor("dxf15",    DwgVersion.vAC15, "AutoCAD 2000 DWG (*.dxf)|*.dxf",true), 
                                                                            new DwgFormatDescriptor("dxf14",    DwgVersion.vAC14, "AutoCAD 14 DWG (*.dxf)|*.dxf",true),
                                                                            new DwgFormatDescriptor("dxf13",    DwgVersion.vAC13, "AutoCAD 13 DWG (*.dxf)|*.dxf",true), 
                                                                            new DwgFormatDescriptor("dxf12",    DwgVersion.vAC12, "AutoCAD 12 DWG (*.dxf)|*.dxf",true), 
                                                                            new DwgFormatDescriptor("dxf10",    DwgVersion.vAC10, "AutoCAD 10 DWG (*.dxf)|*.dxf",true),
                                                                            new DwgFormatDescriptor("dxf9",     DwgVersion.vAC09, "AutoCAD 9 DWG (*.dxf)|*.dxf",true) 
                                                                        };
        /// <summary>
        /// Fixed PNG output sizes in pixels, each given as a portrait and landscape pair. There is
        /// no RootVersion flag here, so SavePngDialog lists all eight entries.
        /// </summary>
        private static readonly List<PngFormatDescriptor> PngFormats = new List<PngFormatDescriptor> {            
                                                                            new PngFormatDescriptor("png800x600",  "PNG 800x600 (4:3) (*.png)|*.png"   ,800,600 ),
                                                                            new PngFormatDescriptor("png600x800",  "PNG 600x800 (4:3) (*.png)|*.png"   ,600,800 ),
                                                                            new PngFormatDescriptor("png1024x768",  "PNG 1024x768 (4:3) (*.png)|*.png" ,1024,768),
                                                                            new PngFormatDescriptor("png768x1024",  "PNG 768x1024 (4:3) (*.png)|*.png" ,768,1024),
                                                                            new PngFormatDescriptor("png1600x1200",  "PNG 1600x1200 (4:3) (*.png)|*.png",1600,1200),                       
                                                                            new PngFormatDescriptor("png1200x1600",  "PNG 1200x1600 (4:3) (*.png)|*.png",1200,1600),
                                                                            new PngFormatDescriptor("png2560x1440",  "PNG 2560x1440 (16:9) (*.png)|*.png",2560,1440),
                                                                            new PngFormatDescriptor("png1440x2560",  "PNG 1440x2560 (16:9) (*.png)|*.png",1440,2560)  
                                                                         };
        private readonly CadService _cadService;
        private readonly DwgConfig _dwgConfig;


        /// <summary>
        /// Both dependencies are stored as given. Every method except the dialogs dereferences them
        /// without a null check.
        /// </summary>
        public DwgService(CadService cadService, DwgConfig vcfg) {
            _cadService = cadService;
            _dwgConfig = vcfg;
        }

        /// <summary>
        /// Shows a save dialog that lists only root DWG versions and returns the dialog's result.
        /// selectedFile goes in as the initial name and comes back as whatever name the dialog
        /// holds, and selectedFormat is set from the filter index even when the result is Cancel,
        /// so callers should check the result before using either.
        /// </summary>
        public DialogResult SaveDwgDialog(ref string selectedFile, out DwgFormatDescriptor selectedFormat) {
            // Twelve entries qualify, from dwg2013 (vAC27) down to dwg2.5 (kDHL_1002), in table
            // order. That order fixes which FilterIndex maps to which version.
            var candidateFormats = DwgFormats.Where(dwgFormatDescriptor => dwgFormatDescriptor.RootVersion).ToList();
            var formats = candidateFormats.Select(f => f.Filter).ToList();  
            // Joining each "description|pattern" pair with another '|' gives the alternating
            // description/pattern list that SaveFileDialog.Filter expects. The seedless Aggregate
            // needs at least one element, and the root filter above always supplies it.
            var filter = formats.Aggregate((current, next) => $"{current}|{next}");
            var saveFileDialog = new SaveFileDialog {
                DefaultExt = ".dwg",
                Title = "Save DWG",
                Filter = filter,
                FileName = selectedFile
            };
            var saveFileDialogResult = saveFileDialog.ShowDialog();
            // FilterIndex is one-based, so index 1 selects formats[0], the "AutoCAD 2013 DWG"
            // filter, which resolves to vAC27.
            var idx = saveFileDialog.FilterIndex;
            // Indices outside 1..12 yield null. For an index inside that range, the filter-text
            // lookup returns the entry at idx - 1, because every root filter string in the table
            // is distinct.
            if (idx>=1 && idx<=candidateFormats.Count)
                selectedFormat = candidateFormats.FirstOrDefault(f => f.Filter.Equals(formats[idx - 1]));
            else
                selectedFormat = null;
            selectedFile = saveFileDialog.FileName;
            return saveFileDialogResult;
        }

        /// <summary>
        /// Same flow as SaveDwgDialog over DxfFormats. Ten entries qualify here, so valid
        /// FilterIndex values run from 1 to 10.
        /// </summary>
        public DialogResult SaveDxfDialog(ref string selectedFile, out DwgFormatDescriptor selectedFormat) {
            var candidateFormats = DxfFormats.Where(dwgFormatDescriptor => dwgFormatDescriptor.RootVersion).ToList();
            var formats = candidateFormats.Select(f => f.Filter).ToList();
            var filter = formats.Aggregate((current, next) => $"{current}|{next}");
            var saveFileDialog = new SaveFileDialog {
                DefaultExt = ".dxf",
                Title = "Save DXF",
                Filter = filter,
                FileName = selectedFile
            };
            var saveFileDialogResult = saveFileDialog.ShowDialog();
            var idx = saveFileDialog.FilterIndex;
            if (idx >= 1 && idx <= candidateFormats.Count)
                selectedFormat = candidateFormats.FirstOrDefault(f => f.Filter.Equals(formats[idx - 1]));
            else
                selectedFormat = null;
            selectedFile = saveFileDialog.FileName;
            return saveFileDialogResult;
        }

        /// <summary>
        /// Writes the current database as DXF at the version named by dxfVerTag. When dxfVerTag is
        /// null, the configured DwgVersion string is used instead, and _dwgConfig.DwgVersion must
        /// then be non-null or ToLowerInvariant throws.
        /// </summary>
        public void SaveDxf(string dxffile, string dxfVerTag) {
            dxfVerTag = dxfVerTag ?? _dwgConfig.DwgVersion.ToLowerInvariant();
            var selectedVersion = DxfFormats.FirstOrDefault(f => f.Tag.Equals(dxfVerTag, StringComparison.InvariantCultureIgnoreCase));
            var ver = selectedVersion != null ? selectedVersion.Version : DwgVersion.vAC27;
            var currentFile = new FileInfo(dxffile);
            // Writes when the target is absent or can be opened exclusively. An existing file that
            // IsFileLocked reports as locked raises InvalidOperationException naming the path, and
            // nothing is written.
            if (!currentFile.Exists || !IsFileLocked(currentFile)) {
                _cadService.Database.writeFile(dxffile, SaveType.kDxf, ver, true);
            } else {
                var fileLocked = $@"Unable to write the file - {dxffile}";
                throw new InvalidOperationException(fileLocked);
            }

        }

        /// <summary>
        /// Loads the bitmap rendering module, makes model space current, sets up the active
        /// layout's views on a bitmap device, zooms each view to extents, sizes the device to the
        /// descriptor's pixels, renders, and saves the device's raster image. If the module fails
        /// to load, an alert is raised before returning. A null device or a missing raster services
        /// module returns silently with no file written.
        /// </summary>
        public void SavePng(string pngFile, PngFormatDescriptor pngFormat) {
            using (var gsModule = (OdGsModule)Globals.odrxDynamicLinker().loadModule("WinBitMap.txv", false)) {              
                if (gsModule == null) {
                    NotificationsHelper.Alert("Failed to load WinBitmpa module", MessageBoxIcon.Error);
                    return;
                }

                using (var bitmapDevice = gsModule.createBitmapDevice()) {
                    if (bitmapDevice == null) return;

                    // Model space becomes the current layout before setupActiveLayoutViews runs,
                    // so the rendered views come from model space rather than from whatever layout
                    // was active. ms is disposed once its layout id has been read.
                    var ms = _cadService.GetModelSpace();
                    _cadService.Database.setCurrentLayout(ms.getLayoutId());
                    ms.Dispose();
                    // Entry 0 of the light palette becomes the background colour, and the full
                    // 256-entry palette is installed as the device's logical palette.
                    var lp = AllPalettes.getLightPalette();
                    bitmapDevice.setBackgroundColor(lp[0]);
                    bitmapDevice.setLogicalPalette(lp, 256);

                    using (var ctx = OdGiContextForDbDatabase.createObject()) {
                        ctx.setPlotGeneration(true);
                        ctx.setDatabase(_cadService.Database);    
                        using (var pDevice = TD_Db.setupActiveLayoutViews(bitmapDevice, ctx)) {
                            var numViews = pDevice.numViews();
                            if (numViews > 0) {
                                // Zooming each view to extents fits the whole drawing into that
                                // view, so the image frames all geometry whatever the earlier view
                                // settings were.
                                for (var i = 0; i < numViews; i++) {
                                    var view = pDevice.viewAt(i);                                    
                                    var absView = OdAbstractViewPE.cast(view);                                    
                                    absView.zoomExtents(view);                                    
                                }
                            }
                            var width = pngFormat.Width;
                            var height = pngFormat.Height;
                            // For png800x600 this rectangle spans x from 0 to 800 and y from 600
                            // to 0. update() then renders at that size, and the aspect ratio
                            // follows the chosen descriptor.
                            pDevice.onSize(new OdGsDCRect(0, width, height, 0));
                            pDevice.update();
                            // The rendered pixels are read back from the device's "RasterImage"
                            // property, which exists only after update() has run.
                            var image = OdGiRasterImage.cast(pDevice.properties().getAt("RasterImage"));
                            // Raster services writes the image to pngFile. If that module is
                            // unavailable, the render is discarded without any message.
                            using (var pRasSvcs = OdRxRasterServices.cast(Globals.odrxDynamicLinker().loadApp("RxRasterServices", false))) {
                                if (pRasSvcs != null)
                                    pRasSvcs.saveRasterImage(image, pngFile);
                            }
                            // The device, context and bitmap device are released in reverse order
                            // of creation, before the enclosing using blocks exit.
                            pDevice.Dispose();
                            ctx.Dispose();
                            bitmapDevice.Dispose();
                        }
                    }
                }
            }


        }

        /// <summary>
        /// The lookup is an exact, case-sensitive tag match that returns null for any unknown name;
        /// for example, "PNG800x600" does not match "png800x600".
        /// </summary>
        public PngFormatDescriptor FindFormatByName(string frmName) {
            return PngFormats.FirstOrDefault(f => f.Tag.Equals(frmName));
        }

        /// <summary>
        /// Same flow as the DWG dialog, but over all eight PngFormats, so valid FilterIndex values
        /// run from 1 to 8 and index 1 gives png800x600.
        /// </summary>
        public DialogResult SavePngDialog(ref string selectedFile, out PngFormatDescriptor selectedFormat) {
            var formats = PngFormats.Select(f => f.Filter).ToList();
            var filter = formats.Aggregate((current, next) => $"{current}|{next}");
            var saveFileDialog = new SaveFileDialog {
                DefaultExt = ".png",
                Title = "Save PNG",
                Filter = filter,
                FileName = selectedFile
            };
            var saveFileDialogResult = saveFileDialog.ShowDialog();
            var idx = saveFileDialog.FilterIndex;
            if (idx >= 1 && idx <= PngFormats.Count)
                selectedFormat = PngFormats.FirstOrDefault(f => f.Filter.Equals(formats[idx - 1]));
            else
                selectedFormat = null;
            selectedFile = saveFileDialog.FileName;
            return saveFileDialogResult;
        }
        /// <summary>
        /// Treats the file as locked when it cannot be opened for read/write with FileShare.None.
        /// Only IOException, such as a sharing violation, is caught here, so an
        /// UnauthorizedAccessException reaches the caller of SaveDwg or SaveDxf.
        /// </summary>
        static bool IsFileLocked(FileInfo file) {
            FileStream stream = null;
            try {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            } catch (IOException) {
                return true;
            } finally {
                // Closing in finally releases the exclusive handle on every path, which keeps the
                // probe from blocking the writeFile call that follows.
                stream?.Close();
            }
            return false;
        }
        /// <summary>
        /// Writes the database as DWG and then hands the same path to Parts.SaveToDwg, so the Parts
        /// call sees the newly written file. Version resolution mirrors SaveDxf but looks in
        /// DwgFormats.
        /// </summary>
        public void SaveDwg(string dwgfile, string dwgVerTag) {
            // Saving over the currently loaded file is refused with a message box and a plain
            // return, whereas a locked target throws instead. The comparison is exact string
            // equality after upper-casing, so "C:\a.dwg" matches "c:\A.DWG", but a relative and an
            // absolute path to the same file do not match.
            if (_cadService.CurrentFileName.ToUpper().Equals(dwgfile.ToUpper())) {
                MessageBox.Show("Unable to overwrite dwg currently in use");
                return;
            }
            dwgVerTag = dwgVerTag ?? _dwgConfig.DwgVersion.ToLowerInvariant();
            var selectedVersion = DwgFormats.FirstOrDefault(f => f.Tag.Equals(dwgVerTag, StringComparison.InvariantCultureIgnoreCase));
            var ver = selectedVersion != null ? selectedVersion.Version : DwgVersion.vAC27;            
            var currentFile = new FileInfo(dwgfile);
            // Same lock rule as SaveDxf: an existing file that IsFileLocked reports as locked
            // throws before either write happens.
            if (!currentFile.Exists || !IsFileLocked(currentFile)) {                
                _cadService.Database.writeFile(dwgfile, SaveType.kDwg, ver, true);
                _cadService.Parts.SaveToDwg(dwgfile, false, true);
            } else {
                var fileLocked = $@"Unable to write the file - {dwgfile}";
                throw new InvalidOperationException(fileLocked);
            }

        }

        /// <summary>
        /// Calls PurgeDatabase on the same database that every save method writes from.
        /// </summary>
        internal void Purge() {
            _cadService.Database.PurgeDatabase();
        }
    }

    /// <summary>
    /// Immutable pairing of a lookup tag, the DwgVersion passed to writeFile, and a dialog filter
    /// fragment in "description|pattern" form. RootVersion decides whether the entry is listed in a
    /// save dialog.
    /// </summary>
    internal class DwgFormatDescriptor {
        public DwgFormatDescriptor(string tag, DwgVersion version, string filter, bool rootVersion) {
            Filter = filter;
            Tag = tag;
            Version = version;
            RootVersion = rootVersion;
        }

        public bool RootVersion { get;  private set; }
        public string Filter { get;  private set; }
        public string Tag { get;  private set; }
        public DwgVersion Version { get;  private set; }
    }

    /// <summary>
    /// Immutable pairing of a lookup tag and a dialog filter with the output size. Width and Height
    /// are pixel counts that SavePng passes to the device rectangle.
    /// </summary>
    internal class PngFormatDescriptor {  
        public PngFormatDescriptor(string tag, string filter,  int width, int height) {
            Filter = filter;
            Tag = tag;
            Width = width;
            Height = height;
            
        }
        public int Width { get;  private set; }
        public int Height { get;  private set; }
        public string Filter { get;  private set; }
        public string Tag { get;  private set; }
    }
}
