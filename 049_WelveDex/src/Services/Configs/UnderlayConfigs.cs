/*
 * Export settings for DWF, PDF and DWG output, filled from a key=value config file or a Lua
 * print-info table. BaseConfig.ParseConfigFile turns the file into an Arguments parameter map, and
 * PdfConfig and DwgConfig override it to read that map into their fields right after. DwfConfig
 * and PdfConfig also read a LuaTable in LoadPrintInfo. Most fields keep their constructor defaults
 * until a source names them, but the PDF boolean options in LoadPrintInfo are reassigned on every
 * call.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Teigha.TD;
using GalriZa;
using WelveDex.Various;
using WelveDex.Wrappers;

namespace WelveDex.Services.Configs
{
    /// <summary>
    /// Settings read only from a Lua print-info table. It has no constructor, so unset strings stay
    /// null, numbers stay 0 and ZoomToExtents stays false.
    /// </summary>
    internal class DwfConfig : BaseConfig
    {
        #region Properties
        
        public double PaperWidth;
        public double PaperHeight;
        public string PaperFormat;

        public string PaperUnits;

        public string CtbFilename;

        public bool UsePartNamesForLayers { get; set; }

        public bool ZoomToExtents;

        public string DeviceName { get; set; }
        
        public string PlotScale { get; set; }

        public bool Purge { get; set; }
        
        public bool CheckForEducational { get; set; }

        #endregion

        public void LoadPrintInfo(LuaTable printInfo)
        {
            // The (string) casts expect string values and throw on any other type; a null or empty
            // entry leaves the previous value in place.
            var val = (string)printInfo["devicename"];
            if (!String.IsNullOrEmpty(val)) DeviceName = val;

            val = (string)printInfo["papersize"];
            if (!String.IsNullOrEmpty(val)) PaperFormat = val;

            val = (string)printInfo["paperunits"];
            if (!String.IsNullOrEmpty(val)) PaperUnits = val;

            var table = printInfo["realformatdimension"] as LuaTable;
            if (table != null)
            {
                PaperWidth = Convert.ToDouble(table["x"]);
                PaperHeight = Convert.ToDouble(table["y"]);
            }

            val = (string)printInfo["plotstyle"];
            if (!String.IsNullOrEmpty(val)) CtbFilename = val;

            // Any non-null scale, whether a number or text, is kept in its string form.
            if (printInfo["plotscale"] != null)
            {
                var plotScale = printInfo["plotscale"];
                PlotScale = plotScale.ToString();
            }

            // Only a window with both corner entries switches ZoomToExtents off; if either entry
            // is missing it stays unchanged. An entry that is present but not a CadPoint makes its
            // cast throw.
            CadPoint ptFrom = null, ptTo = null;
            var plotWindow = printInfo["plotwindowarea"] as LuaTable;
            if (plotWindow != null)
            {
                ptFrom = (CadPoint)plotWindow[1];
                ptTo = (CadPoint)plotWindow[2];
            }
            
            if (ptFrom != null && ptTo != null) ZoomToExtents = false;
        }
    }

    internal class BaseConfig
    {
        protected Arguments CommandLineArguments;

        /// <summary>
        /// Case-insensitive: "TRUE", "t" and "1" give true; anything else, including "yes", null or
        /// empty, gives false.
        /// </summary>
        protected static bool ReadBoolean(string s)
        {
            if (String.IsNullOrEmpty(s)) return false;

            s = s.ToLowerInvariant();
            return s == "true" || s == "t" || s == "1";
        }

        internal virtual void ParseConfigFile(string cfgFile)
        {
            // Lines starting with ';' and lines without '=' are skipped. Each remaining line
            // splits at its first '=', so "pdf_title=a=b" gives the key "pdf_title" and the value
            // "a=b". Nothing is trimmed, so "paper_width = 210" yields the key "paper_width ",
            // which the parsers do not match. A key that appears twice makes ToDictionary throw
            // ArgumentException.
            var arg = File.ReadAllLines(cfgFile);
            
            var paramsList =
                from l in arg
                where !l.StartsWith(";") && l.Contains("=")
                select new { Line = l, Pos = l.IndexOf("=", StringComparison.Ordinal) };
            
            var pars =
                paramsList.ToDictionary(p => p.Line.Substring(0, p.Pos), p => p.Line.Substring(p.Pos + 1));

            // CommandLineArguments is replaced on every call, so parsing a second file does not
            // merge with the first.
            CommandLineArguments = new Arguments(new List<string>(), true);
            foreach (var par in pars)
                CommandLineArguments.Parameters[par.Key] = par.Value;
        }
    }

    /// <summary>
    /// PDF export settings. The constructor sets 210 by 297 paper, zero margins and 600/150/600 DPI
    /// for geometry, hatch and colour images, and either parser may overwrite these.
    /// </summary>
    internal class PdfConfig : BaseConfig
    {
        #region Properties

        public double PaperWidth;
        public double PaperHeight;
        public string PaperFormat;

        public double PaperLeftMargin;
        public double PaperRightMargin;
        public double PaperTopMargin;
        public double PaperBottomMargin;

        public int DpiHatch;
        public int DpiGeom;
        public int DpiColorImages;

        public string Title;
        public string Author;
        public string Subject;
        public string Keywords;
        public string Creator;
        public string Producer;
        
        public bool UsePartNamesForLayers { get; set; }

        public bool ExportAllLayouts;
        public string CtbFilename;
        public bool EmbeddedFonts;
        public bool ConvertShxAsGeometry;
        public bool ConvertTtfAsGeometry;
        public bool SimpleGeomOptimization;
        public bool ZoomToExtents;
        public bool EnableLayers;
        public bool ExportOffLayers;
        public bool UseHiddenLinesRemoval;
        public bool FlateCompression;
        public bool Encoded;
        public bool ExportHyperlinks;

        public string DxfVersion { get; set; }
        
        public string DwgVersion { get; set; }

        public bool Purge { get; set; }

        public bool CheckForEducational { get; set; }

        #endregion

        public PdfConfig()
        {
            PaperWidth = 210.0;
            PaperHeight = 297.0;

            PaperBottomMargin = 0.0;
            PaperLeftMargin = 0.0;
            PaperRightMargin = 0.0;
            PaperTopMargin = 0.0;

            DpiGeom = 600;
            DpiHatch = 150;
            DpiColorImages = 600;

            Title = string.Empty;
            Author = string.Empty;
            Subject = string.Empty;
            Keywords = string.Empty;

            Creator = string.Empty;
            Producer = string.Empty;

            EmbeddedFonts = true;
            ConvertShxAsGeometry = false;
            ConvertTtfAsGeometry = false;
            SimpleGeomOptimization = false;
            ZoomToExtents = true;
            EnableLayers = true;
            ExportOffLayers = false;
            UseHiddenLinesRemoval = false;
            FlateCompression = true;
            Encoded = true;
            ExportHyperlinks = true;
            UsePartNamesForLayers = false;
            
            DxfVersion = string.Empty;
            DwgVersion = string.Empty;
            CheckForEducational = false;
        }

        /// <summary>
        /// Every key is optional and only keys that are present overwrite fields. Numbers go
        /// through Convert with the current culture, so a malformed value throws FormatException.
        /// pdf_dpi_color_images is read only by LoadPrintInfo.
        /// </summary>
        internal void ParsePdfParameters(Arguments cmdLine)
        {
            string val;
            if (cmdLine.Parameters.TryGetValue("ctb_file", out val)) CtbFilename = val;

            if (cmdLine.Parameters.TryGetValue("paper_width", out val)) PaperWidth = Convert.ToDouble(val);
            if (cmdLine.Parameters.TryGetValue("paper_height", out val)) PaperHeight = Convert.ToDouble(val);
            if (cmdLine.Parameters.TryGetValue("paper_format", out val)) PaperFormat = val;

            if (cmdLine.Parameters.TryGetValue("pdf_title", out val)) Title = val;
            if (cmdLine.Parameters.TryGetValue("pdf_author", out val)) Author = val;
            if (cmdLine.Parameters.TryGetValue("pdf_subject", out val)) Subject = val;
            if (cmdLine.Parameters.TryGetValue("pdf_keywords", out val)) Keywords = val;
            if (cmdLine.Parameters.TryGetValue("pdf_creator", out val)) Creator = val;
            if (cmdLine.Parameters.TryGetValue("pdf_producer", out val)) Producer = val;

            if (cmdLine.Parameters.TryGetValue("pdf_dpi_geom", out val)) DpiGeom = Convert.ToInt32(val);
            if (cmdLine.Parameters.TryGetValue("pdf_dpi_hatch", out val)) DpiHatch = Convert.ToInt32(val);

            if (cmdLine.Parameters.TryGetValue("paper_left_margin", out val)) PaperLeftMargin = Convert.ToDouble(val);
            if (cmdLine.Parameters.TryGetValue("paper_right_margin", out val)) PaperRightMargin = Convert.ToDouble(val);
            if (cmdLine.Parameters.TryGetValue("paper_top_margin", out val)) PaperTopMargin = Convert.ToDouble(val);
            if (cmdLine.Parameters.TryGetValue("paper_bottom_margin", out val)) PaperBottomMargin = Convert.ToDouble(val);

            if (cmdLine.Parameters.TryGetValue("pdf_embedded_fonts", out val)) EmbeddedFonts = ReadBoolean(val);
            if (cmdLine.Parameters.TryGetValue("pdf_shx_fonts_asgeom", out val)) ConvertShxAsGeometry = ReadBoolean(val);
            if (cmdLine.Parameters.TryGetValue("pdf_ttf_fonts_asgeom", out val)) ConvertTtfAsGeometry = ReadBoolean(val);
            if (cmdLine.Parameters.TryGetValue("pdf_simple_geom_optimization", out val)) SimpleGeomOptimization = ReadBoolean(val);
            if (cmdLine.Parameters.TryGetValue("pdf_zoom_extension", out val)) ZoomToExtents = ReadBoolean(val);
            if (cmdLine.Parameters.TryGetValue("pdf_enable_layers", out val)) EnableLayers = ReadBoolean(val);
            if (cmdLine.Parameters.TryGetValue("pdf_export_off_layers", out val)) ExportOffLayers = ReadBoolean(val);
            if (cmdLine.Parameters.TryGetValue("pdf_layers_partnames", out val)) UsePartNamesForLayers = ReadBoolean(val);
            if (cmdLine.Parameters.TryGetValue("pdf_use_hlr", out val)) UseHiddenLinesRemoval = ReadBoolean(val);
            if (cmdLine.Parameters.TryGetValue("pdf_flate_compression", out val)) FlateCompression = ReadBoolean(val);
            if (cmdLine.Parameters.TryGetValue("pdf_encoded", out val)) Encoded = ReadBoolean(val);
            if (cmdLine.Parameters.TryGetValue("pdf_export_hyperlinks", out val)) ExportHyperlinks = ReadBoolean(val);
        }

        public void LoadPrintInfo(LuaTable printInfo)
        {
            var val = (string)printInfo["papersize"];
            if (!String.IsNullOrEmpty(val)) PaperFormat = val;

            var table = printInfo["realformatdimension"] as LuaTable;
            if (table != null)
            {
                PaperWidth = Convert.ToDouble(table["x"]);
                PaperHeight = Convert.ToDouble(table["y"]);
            }

            val = (string)printInfo["plotstyle"];
            if (!String.IsNullOrEmpty(val)) CtbFilename = val;

            // printInfo must hold a pdfoptions table: without it the cast yields null and the
            // first lookup below fails.
            var pdfOptions = (LuaTable)printInfo["pdfoptions"];

            // Numeric options overwrite a field only when present, so the constructor defaults
            // survive otherwise.
            object v = pdfOptions["paper_left_margin"];
            if (v != null) PaperLeftMargin = Convert.ToDouble(v);

            v = pdfOptions["paper_right_margin"];
            if (v != null) PaperRightMargin = Convert.ToDouble(v);

            v = pdfOptions["paper_top_margin"];
            if (v != null) PaperTopMargin = Convert.ToDouble(v);

            v = pdfOptions["paper_bottom_margin"];
            if (v != null) PaperBottomMargin = Convert.ToDouble(v);

            v = pdfOptions["pdf_dpi_hatch"];
            if (v != null) DpiHatch = Convert.ToInt32(v);

            v = pdfOptions["pdf_dpi_geom"];
            if (v != null) DpiGeom = Convert.ToInt32(v);

            v = pdfOptions["pdf_dpi_color_images"];
            if (v != null) DpiColorImages = Convert.ToInt32(v);

            // Unlike the numeric options, each boolean is recomputed on every call and an absent
            // key gives false. So EmbeddedFonts, EnableLayers, FlateCompression, Encoded and
            // ExportHyperlinks, which default to true, turn off unless the table names them.
            v = pdfOptions["pdf_embedded_fonts"];
            EmbeddedFonts = v != null && Convert.ToBoolean(v);

            v = pdfOptions["pdf_shx_fonts_asgeom"];
            ConvertShxAsGeometry = v != null && Convert.ToBoolean(v);

            v = pdfOptions["pdf_ttf_fonts_asgeom"];
            ConvertTtfAsGeometry = v != null && Convert.ToBoolean(v);

            v = pdfOptions["pdf_simple_geom_optimization"];
            SimpleGeomOptimization = v != null && Convert.ToBoolean(v);

            v = pdfOptions["pdf_enable_layers"];
            EnableLayers = v != null && Convert.ToBoolean(v);

            v = pdfOptions["pdf_export_off_layers"];
            ExportOffLayers = v != null && Convert.ToBoolean(v);

            v = pdfOptions["pdf_layers_partnames"];
            UsePartNamesForLayers = v != null && Convert.ToBoolean(v);

            v = pdfOptions["pdf_use_hlr"];
            UseHiddenLinesRemoval = v != null && Convert.ToBoolean(v);

            v = pdfOptions["pdf_flate_compression"];
            FlateCompression = v != null && Convert.ToBoolean(v);

            v = pdfOptions["pdf_encoded"];
            Encoded = v != null && Convert.ToBoolean(v);

            v = pdfOptions["pdf_export_hyperlinks"];
            ExportHyperlinks = v != null && Convert.ToBoolean(v);

            // Text options are cast directly, so a non-string value throws InvalidCastException.
            v = pdfOptions["pdf_title"];
            if (v != null) Title = (string)v;

            v = pdfOptions["pdf_author"];
            if (v != null) Author = (string)v;

            v = pdfOptions["pdf_subject"];
            if (v != null) Subject = (string)v;

            v = pdfOptions["pdf_keywords"];
            if (v != null) Keywords = (string)v;

            v = pdfOptions["pdf_creator"];
            if (v != null) Creator = (string)v;

            v = pdfOptions["pdf_producer"];
            if (v != null) Producer = (string)v;
            
            // As in DwfConfig, only a window with both corners turns ZoomToExtents off; otherwise
            // it keeps its prior value, which is true by default.
            CadPoint ptFrom = null;
            CadPoint ptTo = null;
            var plotWindow = printInfo["plotwindowarea"] as LuaTable;
            if (plotWindow != null)
            {
                ptFrom = (CadPoint)plotWindow[1];
                ptTo = (CadPoint)plotWindow[2];
            }
            
            if (ptFrom != null && ptTo != null) ZoomToExtents = false;
        }

        internal override void ParseConfigFile(string cfgFile)
        {
            // The order matters: the base call fills CommandLineArguments, which
            // ParsePdfParameters then reads.
            base.ParseConfigFile(cfgFile);
            ParsePdfParameters(CommandLineArguments);
        }
    }

    /// <summary>
    /// DWG and DXF save settings; the version strings default to empty and Purge starts false.
    /// </summary>
    internal class DwgConfig : BaseConfig
    {
        public string DxfVersion { get; set; }

        public string DwgVersion { get; set; }

        public bool Purge { get; set; }
        
        public bool CheckForEducational { get; set; }

        public DwgConfig()
        {
            DxfVersion = string.Empty;
            DwgVersion = string.Empty;
            CheckForEducational = false;
        }

        public void ParseDwgParameters(Arguments cmdLine)
        {
            string val;
            if (cmdLine.Parameters.TryGetValue("dxf_version", out val)) DxfVersion = val;
            if (cmdLine.Parameters.TryGetValue("dwg_version", out val)) DwgVersion = val;
            // Purge goes through ReadBoolean, so only true, t or 1 in any letter case turns it on;
            // the version strings are stored as written.
            if (cmdLine.Parameters.TryGetValue("purge", out val)) Purge = ReadBoolean(val);
        }

        internal override void ParseConfigFile(string cfgFile)
        {
            // The base parse must come first so that CommandLineArguments is set before
            // ParseDwgParameters reads it.
            base.ParseConfigFile(cfgFile);
            ParseDwgParameters(CommandLineArguments);
        }
    }
}
