/*
 * The PDF export dialog keeps every setting as a property of the form itself and shows them by
 * making the form the PropertyGrid's selected object, filtered to the PDF category. Callers set
 * the properties, the CtbFiles list and the plot window corners before showing the dialog. After
 * it closes, they read the values back and use Status to learn which button closed it. Each button
 * sets Status and closes the form; closing the form any other way leaves the Cancel that OnShown
 * set. PageSetup also uses DialogStatus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using WelveDex.Wrappers;

namespace WelveDex.Forms
{
    /// <summary>How the PDF export dialog was closed (PdfService.ExportPdfDlg, PageSetup).</summary>
    public enum DialogStatus
    {
        /// <summary>Closed with Export: the export runs with the dialog's values.</summary>
        Undefined,
        /// <summary>
        /// This value is set by PageSetup's OK button. This dialog's Export button reports
        /// Undefined instead.
        /// </summary>
        Ok,
        /// <summary>
        /// Set by the Cancel button, and used as the starting status whenever either dialog is
        /// shown.
        /// </summary>
        Cancel,
        /// <summary>The user wants to pick the plot window; the dialog opens again afterwards.</summary>
        Window
    }

    /// <summary>
    /// The PDF export dialog: paper, margins, resolutions, PDF options and document properties in a
    /// property grid, with Export, Window and Cancel buttons.
    /// </summary>
    public class Export2PdfForm : XtraForm
    {
        /// <summary>
        /// Properties tagged with this category are the only ones the grid displays.
        /// </summary>
        private const string Pdf = "PDF";
        private readonly PropertyGrid _grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

        public Export2PdfForm()
        {
            Text = "Export to PDF";
            ClientSize = new System.Drawing.Size(420, 520);
            StartPosition = FormStartPosition.CenterParent;
            // With right-to-left flow, the first button added sits at the far right, so the
            // buttons read Export, Window, Cancel from left to right.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(Button("Cancel", DialogStatus.Cancel));
            buttons.Controls.Add(Button("Window", DialogStatus.Window));
            buttons.Controls.Add(Button("Export", DialogStatus.Undefined));
            // This filter hides every property without CategoryAttribute("PDF"), including the
            // properties the form inherits such as Text and Size.
            _grid.BrowsableAttributes = new AttributeCollection(new CategoryAttribute(Pdf));
            // The grid is added before the bottom-docked panel so that it is docked last and fills
            // the space the panel leaves.
            Controls.Add(_grid);
            Controls.Add(buttons);
        }

        /// <summary>
        /// These buttons set no DialogResult, and a modal form closed with Close reports Cancel.
        /// Callers must therefore read Status, not the value ShowDialog returns.
        /// </summary>
        private Button Button(string text, DialogStatus status)
        {
            var b = new Button { Text = text, AutoSize = true };
            b.Click += (s, e) => { Status = status; Close(); };
            return b;
        }

        /// <summary>
        /// Status is reset on every show, so a dialog reopened after Window does not keep the
        /// previous status. The selected object is set here so the grid shows whatever values the
        /// caller assigned after construction.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            // Closing the window without a button counts as Cancel.
            Status = DialogStatus.Cancel;
            _grid.SelectedObject = this;
            base.OnShown(e);
        }

        /// <summary>
        /// Only the buttons and OnShown change this value.
        /// </summary>
        [Browsable(false)] public DialogStatus Status { get; private set; }
        /// <summary>
        /// Hidden from the grid. It starts as an empty list.
        /// </summary>
        [Browsable(false)] public List<string> CtbFiles { get; set; } = new List<string>();
        /// <summary>
        /// The plot window corners are hidden from the grid and carried through the dialog for the
        /// caller.
        /// </summary>
        [Browsable(false)] public CadPoint PrintPtLowLeft { get; set; }
        [Browsable(false)] public CadPoint PrintPtTopRight { get; set; }

        [Category(Pdf)] public string FileName { get; set; }
        [Category(Pdf)] public string CtbFile { get; set; }
        [Category(Pdf)] public double PaperWidth { get; set; }
        [Category(Pdf)] public double PaperHeight { get; set; }
        [Category(Pdf)] public double PaperLeftMargin { get; set; }
        [Category(Pdf)] public double PaperRightMargin { get; set; }
        [Category(Pdf)] public double PaperTopMargin { get; set; }
        [Category(Pdf)] public double PaperBottomMargin { get; set; }
        [Category(Pdf)] public bool EnableLayers { get; set; }
        [Category(Pdf)] public bool ExportOffLayers { get; set; }
        [Category(Pdf)] public bool Layouts { get; set; }
        [Category(Pdf)] public bool EmbeddedFonts { get; set; }
        [Category(Pdf)] public bool EmbeddedFontsOptimized { get; set; }
        [Category(Pdf)] public bool ConvertShxAsGeometry { get; set; }
        [Category(Pdf)] public bool ConvertTtfAsGeometry { get; set; }
        [Category(Pdf)] public bool SimpleGeomOptimization { get; set; }
        /// <summary>
        /// ZoomToExtents and Encoded start true. The other flags start false.
        /// </summary>
        [Category(Pdf)] public bool ZoomToExtents { get; set; } = true;
        [Category(Pdf)] public bool UseHiddenLinesRemoval { get; set; }
        [Category(Pdf)] public bool Encoded { get; set; } = true;
        [Category(Pdf)] public bool ExportHyperlinks { get; set; }
        [Category(Pdf)] public bool Linearized { get; set; }
        [Category(Pdf)] public bool MergeLines { get; set; }
        [Category(Pdf)] public bool TextSearchable { get; set; }
        [Category(Pdf)] public bool OpenPdfCreated { get; set; }
        /// <summary>
        /// The defaults are 150 dpi for hatches, 600 for geometry, 150 for images and 400 for
        /// black-and-white images. As ushort values, each must lie between 0 and 65535.
        /// </summary>
        [Category(Pdf)] public ushort DpiHatch { get; set; } = 150;
        [Category(Pdf)] public ushort DpiGeom { get; set; } = 600;
        [Category(Pdf)] public ushort DpiImages { get; set; } = 150;
        [Category(Pdf)] public string PdfTitle { get; set; }
        [Category(Pdf)] public string PdfAuthor { get; set; }
        [Category(Pdf)] public string PdfSubject { get; set; }
        [Category(Pdf)] public string PdfKeywords { get; set; }
        [Category(Pdf)] public string PdfCreator { get; set; }
        [Category(Pdf)] public string PdfProducer { get; set; }
        [Category(Pdf)] public bool IgnoreInvisibleViewportBorders { get; set; }
        /// <summary>
        /// By default, solid and other hatches are exported as Drawing and gradient hatches as
        /// Bitmap.
        /// </summary>
        [Category(Pdf)] public HatchExportType SolidHatchExportType { get; set; } = HatchExportType.Drawing;
        [Category(Pdf)] public HatchExportType GradientHatchExportType { get; set; } = HatchExportType.Bitmap;
        [Category(Pdf)] public HatchExportType OthersHatchExportType { get; set; } = HatchExportType.Drawing;
        [Category(Pdf)] public ushort DpiImagesBw { get; set; } = 400;
        [Category(Pdf)] public bool CropInvisible { get; set; }
        [Category(Pdf)] public bool DctCompression { get; set; } = true;
        /// <summary>
        /// The grid accepts any int here, because the dialog does not check a range. The default is
        /// 50.
        /// </summary>
        [Category(Pdf)] public int DctQuality { get; set; } = 50;
    }

    /// <summary>How hatches go into the PDF: as bitmaps, as drawn geometry, as PDF paths or as polygons.</summary>
    public enum HatchExportType
    {
        /// <summary>
        /// These values are numbered 0 to 3 in this order, so reordering them changes any value
        /// stored or converted as a number.
        /// </summary>
        Bitmap, Drawing, PdfPaths, Polygons
    }
}
