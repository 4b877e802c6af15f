// The viewer's saved user settings with their defaults; names and types from the code that reads them.
using System;
using System.Configuration;

namespace WelveDex.Properties {
  partial class Settings {
    /// <summary>
    /// Each property reads and writes the ApplicationSettingsBase indexer under a key string. The
    /// key must match the property name, or the indexer throws SettingsPropertyNotFoundException.
    /// The default text is converted to the declared type the first time no saved value exists. A
    /// setter changes only the in-memory value, which is written to user.config only when the
    /// settings are saved.
    /// </summary>
    [UserScopedSetting, DefaultSettingValue("True")] public bool UpdateSettings { get => (bool)this["UpdateSettings"]; set => this["UpdateSettings"] = value; }
    [UserScopedSetting, DefaultSettingValue("False")] public bool ShowHiddenAttribs { get => (bool)this["ShowHiddenAttribs"]; set => this["ShowHiddenAttribs"] = value; }
    /// <summary>
    /// Booleans are converted from the default text "True" or "False". Any other text would fail to
    /// convert when the default is loaded.
    /// </summary>
    [UserScopedSetting, DefaultSettingValue("False")] public bool UseAttribTxt { get => (bool)this["UseAttribTxt"]; set => this["UseAttribTxt"] = value; }
    [UserScopedSetting, DefaultSettingValue("False")] public bool TurnOffLayer { get => (bool)this["TurnOffLayer"]; set => this["TurnOffLayer"] = value; }
    /// <summary>
    /// String settings take their default text unchanged, and the code here gives them no further
    /// meaning or check.
    /// </summary>
    [UserScopedSetting, DefaultSettingValue("")] public string TopEnvPath { get => (string)this["TopEnvPath"]; set => this["TopEnvPath"] = value; }
    [UserScopedSetting, DefaultSettingValue("False")] public bool UseDarkBackground { get => (bool)this["UseDarkBackground"]; set => this["UseDarkBackground"] = value; }
    [UserScopedSetting, DefaultSettingValue("")] public string PosAttr { get => (string)this["PosAttr"]; set => this["PosAttr"] = value; }
    [UserScopedSetting, DefaultSettingValue("")] public string LastPlotCfgName { get => (string)this["LastPlotCfgName"]; set => this["LastPlotCfgName"] = value; }
    [UserScopedSetting, DefaultSettingValue("")] public string LastPlotFormatName { get => (string)this["LastPlotFormatName"]; set => this["LastPlotFormatName"] = value; }
    [UserScopedSetting, DefaultSettingValue("")] public string LastPlotCtbName { get => (string)this["LastPlotCtbName"]; set => this["LastPlotCtbName"] = value; }
    /// <summary>
    /// An enum default must name a member of the enum type, because the text is converted by that
    /// member's name. Renaming the member without changing this default breaks the load of the
    /// default.
    /// </summary>
    [UserScopedSetting, DefaultSettingValue("Default")] public global::WelveDex.Constants.CadConfigTarget CadConfigTarget { get => (global::WelveDex.Constants.CadConfigTarget)this["CadConfigTarget"]; set => this["CadConfigTarget"] = value; }
    /// <summary>
    /// Integer defaults are parsed from the text, so AutoSnapSize starts at 5 and Aperture at 10
    /// until the user saves another value.
    /// </summary>
    [UserScopedSetting, DefaultSettingValue("5")] public int AutoSnapSize { get => (int)this["AutoSnapSize"]; set => this["AutoSnapSize"] = value; }
    [UserScopedSetting, DefaultSettingValue("10")] public int Aperture { get => (int)this["Aperture"]; set => this["Aperture"] = value; }
    [UserScopedSetting, DefaultSettingValue("")] public string SkinDevExpress { get => (string)this["SkinDevExpress"]; set => this["SkinDevExpress"] = value; }
    [UserScopedSetting, DefaultSettingValue("False")] public bool TopMost { get => (bool)this["TopMost"]; set => this["TopMost"] = value; }
    [UserScopedSetting, DefaultSettingValue("True")] public bool ZoomExtentsOnOpen { get => (bool)this["ZoomExtentsOnOpen"]; set => this["ZoomExtentsOnOpen"] = value; }
    [UserScopedSetting, DefaultSettingValue("False")] public bool OverrulesOnAnnotation { get => (bool)this["OverrulesOnAnnotation"]; set => this["OverrulesOnAnnotation"] = value; }
    /// <summary>
    /// OverrulesMode, SpotlightColorMode and OverrulesFadingLevel are separate enum settings, so
    /// each default must name a member of its own type.
    /// </summary>
    [UserScopedSetting, DefaultSettingValue("Disable")] public global::WelveDex.Constants.OverrulesModes OverrulesMode { get => (global::WelveDex.Constants.OverrulesModes)this["OverrulesMode"]; set => this["OverrulesMode"] = value; }
    [UserScopedSetting, DefaultSettingValue("Mono")] public global::WelveDex.Constants.SpotlightColorMode SpotlightColorMode { get => (global::WelveDex.Constants.SpotlightColorMode)this["SpotlightColorMode"]; set => this["SpotlightColorMode"] = value; }
    /// <summary>
    /// A plain int with nothing here to bound it, so any range the code relies on has to be
    /// enforced where the value is used.
    /// </summary>
    [UserScopedSetting, DefaultSettingValue("50")] public int OverrulesTransparencyLevel { get => (int)this["OverrulesTransparencyLevel"]; set => this["OverrulesTransparencyLevel"] = value; }
    [UserScopedSetting, DefaultSettingValue("True")] public bool ViewWidget { get => (bool)this["ViewWidget"]; set => this["ViewWidget"] = value; }
    [UserScopedSetting, DefaultSettingValue("1")] public int UcsIcon { get => (int)this["UcsIcon"]; set => this["UcsIcon"] = value; }
    [UserScopedSetting, DefaultSettingValue("False")] public bool ReadPartPrt { get => (bool)this["ReadPartPrt"]; set => this["ReadPartPrt"] = value; }
    [UserScopedSetting, DefaultSettingValue("False")] public bool SavePartPrt { get => (bool)this["SavePartPrt"]; set => this["SavePartPrt"] = value; }
    [UserScopedSetting, DefaultSettingValue("False")] public bool SavePartDwg { get => (bool)this["SavePartDwg"]; set => this["SavePartDwg"] = value; }
    [UserScopedSetting, DefaultSettingValue("Medium")] public global::WelveDex.Constants.OverrulesFadingLevel OverrulesFadingLevel { get => (global::WelveDex.Constants.OverrulesFadingLevel)this["OverrulesFadingLevel"]; set => this["OverrulesFadingLevel"] = value; }
    /// <summary>
    /// Stored as the WinForms FormWindowState enum, with "Normal" as the member name of the
    /// default.
    /// </summary>
    [UserScopedSetting, DefaultSettingValue("Normal")] public System.Windows.Forms.FormWindowState WindowState { get => (System.Windows.Forms.FormWindowState)this["WindowState"]; set => this["WindowState"] = value; }
    /// <summary>
    /// Kept as a string rather than a Point, so the code that reads it has to parse it and deal
    /// with the empty default.
    /// </summary>
    [UserScopedSetting, DefaultSettingValue("")] public string InitialLocation { get => (string)this["InitialLocation"]; set => this["InitialLocation"] = value; }
    [UserScopedSetting, DefaultSettingValue("False")] public bool RemoveHiddenGeometries { get => (bool)this["RemoveHiddenGeometries"]; set => this["RemoveHiddenGeometries"] = value; }
    [UserScopedSetting, DefaultSettingValue("")] public string CtbFileName { get => (string)this["CtbFileName"]; set => this["CtbFileName"] = value; }
    [UserScopedSetting, DefaultSettingValue("False")] public bool PartialLoad { get => (bool)this["PartialLoad"]; set => this["PartialLoad"] = value; }
    [UserScopedSetting, DefaultSettingValue("False")] public bool ZoomToZero { get => (bool)this["ZoomToZero"]; set => this["ZoomToZero"] = value; }
    [UserScopedSetting, DefaultSettingValue("False")] public bool UpdateTitleblockOnOpen { get => (bool)this["UpdateTitleblockOnOpen"]; set => this["UpdateTitleblockOnOpen"] = value; }
    [UserScopedSetting, DefaultSettingValue("False")] public bool RemoveSpotlightOnOpen { get => (bool)this["RemoveSpotlightOnOpen"]; set => this["RemoveSpotlightOnOpen"] = value; }
    [UserScopedSetting, DefaultSettingValue("False")] public bool TurnOffSpotlightOnPrint { get => (bool)this["TurnOffSpotlightOnPrint"]; set => this["TurnOffSpotlightOnPrint"] = value; }
    [UserScopedSetting, DefaultSettingValue("0")] public int Osmode { get => (int)this["Osmode"]; set => this["Osmode"] = value; }
    /// <summary>
    /// A free string, not an enum, so a misspelt value is only noticed by the code that reads it.
    /// </summary>
    [UserScopedSetting, DefaultSettingValue("ACAD2018")] public string PubDxfVersion { get => (string)this["PubDxfVersion"]; set => this["PubDxfVersion"] = value; }
    /// <summary>
    /// A double whose default "0.5" is converted from text, so the value is read with a decimal
    /// point.
    /// </summary>
    [UserScopedSetting, DefaultSettingValue("0.5")] public double MouseWheelScaleFactor { get => (double)this["MouseWheelScaleFactor"]; set => this["MouseWheelScaleFactor"] = value; }
    [UserScopedSetting, DefaultSettingValue("2")] public int MeasureDecimal { get => (int)this["MeasureDecimal"]; set => this["MeasureDecimal"] = value; }
    [UserScopedSetting, DefaultSettingValue("WinGDI.txv")] public string GraphicsDevice { get => (string)this["GraphicsDevice"]; set => this["GraphicsDevice"] = value; }
    [UserScopedSetting, DefaultSettingValue("False")] public bool PartSettingReadOnly { get => (bool)this["PartSettingReadOnly"]; set => this["PartSettingReadOnly"] = value; }
    /// <summary>
    /// Colours are converted from their names, so "Red", "Orange" and "Yellow" become the named
    /// System.Drawing colours.
    /// </summary>
    [UserScopedSetting, DefaultSettingValue("Red")] public System.Drawing.Color SpotlightColorParent { get => (System.Drawing.Color)this["SpotlightColorParent"]; set => this["SpotlightColorParent"] = value; }
    [UserScopedSetting, DefaultSettingValue("Orange")] public System.Drawing.Color SpotlightColorChildren { get => (System.Drawing.Color)this["SpotlightColorChildren"]; set => this["SpotlightColorChildren"] = value; }
    [UserScopedSetting, DefaultSettingValue("")] public string CadConfigPath { get => (string)this["CadConfigPath"]; set => this["CadConfigPath"] = value; }
    [UserScopedSetting, DefaultSettingValue("Yellow")] public System.Drawing.Color AutoSnapColor { get => (System.Drawing.Color)this["AutoSnapColor"]; set => this["AutoSnapColor"] = value; }
    [UserScopedSetting, DefaultSettingValue("False")] public bool UnderMouseCheck { get => (bool)this["UnderMouseCheck"]; set => this["UnderMouseCheck"] = value; }
    [UserScopedSetting, DefaultSettingValue("PartName")] public global::WelveDex.Constants.TooltipValue TooltipValue { get => (global::WelveDex.Constants.TooltipValue)this["TooltipValue"]; set => this["TooltipValue"] = value; }
    [UserScopedSetting, DefaultSettingValue("")] public string TooltipMask { get => (string)this["TooltipMask"]; set => this["TooltipMask"] = value; }
    /// <summary>
    /// The default is a bare folder name; nothing here turns it into a full path.
    /// </summary>
    [UserScopedSetting, DefaultSettingValue("Plugins")] public string PluginsPath { get => (string)this["PluginsPath"]; set => this["PluginsPath"] = value; }
    /// <summary>
    /// An int default of 10, kept apart from Aperture, so changing one does not change the other.
    /// </summary>
    [UserScopedSetting, DefaultSettingValue("10")] public int AperturePixelRadius { get => (int)this["AperturePixelRadius"]; set => this["AperturePixelRadius"] = value; }
  }
}
