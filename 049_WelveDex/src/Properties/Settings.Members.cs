using System;
using System.Runtime.InteropServices;

namespace WelveDex.Properties {
  partial class Settings {
    public bool UpdateSettings { get; set; }
    public bool ShowHiddenAttribs { get; set; }
    public bool UseAttribTxt { get; set; }
    public bool TurnOffLayer { get; set; }
    public string TopEnvPath { get; set; }
    public bool UseDarkBackground { get; set; }
    public string PosAttr { get; set; }
    public string LastPlotCfgName { get; set; }
    public string LastPlotFormatName { get; set; }
    public string LastPlotCtbName { get; set; }
    public global::WelveDex.Constants.CadConfigTarget CadConfigTarget { get; set; }
    public int AutoSnapSize { get; set; }
    public int Aperture { get; set; }
    public string SkinDevExpress { get; set; }
    public bool TopMost { get; set; }
    public bool ZoomExtentsOnOpen { get; set; }
    public bool OverrulesOnAnnotation { get; set; }
    public global::WelveDex.Constants.OverrulesModes OverrulesMode { get; set; }
    public global::WelveDex.Constants.SpotlightColorMode SpotlightColorMode { get; set; }
    public int OverrulesTransparencyLevel { get; set; }
    public bool ViewWidget { get; set; }
    public int UcsIcon { get; set; }
    public bool ReadPartPrt { get; set; }
    public bool SavePartPrt { get; set; }
    public bool SavePartDwg { get; set; }
    public global::WelveDex.Constants.OverrulesFadingLevel OverrulesFadingLevel { get; set; }
    public System.Windows.Forms.FormWindowState WindowState { get; set; }
    public string InitialLocation { get; set; }
    public bool RemoveHiddenGeometries { get; set; }
    public string CtbFileName { get; set; }
    public bool PartialLoad { get; set; }
    public bool ZoomToZero { get; set; }
    public bool UpdateTitleblockOnOpen { get; set; }
    public bool RemoveSpotlightOnOpen { get; set; }
    public bool TurnOffSpotlightOnPrint { get; set; }
    public int Osmode { get; set; }
    public string PubDxfVersion { get; set; }
    public object MouseWheelScaleFactor { get; set; }
    public object MeasureDecimal { get; set; }
    public object GraphicsDevice { get; set; }
    public bool PartSettingReadOnly { get; set; }
    public object SpotlightColorParent { get; set; }
    public object SpotlightColorChildren { get; set; }
    public object CadConfigPath { get; set; }
    public object AutoSnapColor { get; set; }
    public object UnderMouseCheck { get; set; }
    public System.Enum TooltipValue { get; set; }
    public object TooltipMask { get; set; }
    public string PluginsPath { get; set; }
    public sbyte AperturePixelRadius { get; set; }
  }
}
