// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  partial class OdDbPlotSettingsValidator {
    /// <summary>
    /// In this stub every setter ignores its arguments and changes nothing, and the OdResult ones
    /// give the default value. The real validator checks each value against the plot device and
    /// stores it.
    /// </summary>
    public Teigha.Core.OdResult plotStyleSheetList(Teigha.Core.OdStringArray a0) { return default; }
    /// <summary>
    /// The list methods here leave the given array empty, where the real ones fill it with device,
    /// style sheet or media names.
    /// </summary>
    public void plotDeviceList(Teigha.Core.OdStringArray a0) { }
    public void refreshLists(Teigha.TD.OdDbPlotSettings a0) { }
    public Teigha.Core.OdResult canonicalMediaNameList(Teigha.TD.OdDbPlotSettings a0, Teigha.Core.OdStringArray a1) { return default; }
    /// <summary>
    /// Gives null here instead of the locale name of the media.
    /// </summary>
    public string getLocaleMediaName(Teigha.TD.OdDbPlotSettings a0, string a1) { return default; }
    public Teigha.Core.OdResult setCurrentStyleSheet(Teigha.TD.OdDbPlotSettings a0, string a1) { return default; }
    public Teigha.Core.OdResult setPlotCfgName(Teigha.TD.OdDbPlotSettings a0, string a1, string a2) { return default; }
    public Teigha.Core.OdResult setPlotOrigin(Teigha.TD.OdDbPlotSettings a0, double a1, double a2) { return default; }
    public void setPlotCentered(Teigha.TD.OdDbPlotSettings a0, bool a1) { }
    public Teigha.Core.OdResult setCustomPrintScale(Teigha.TD.OdDbPlotSettings a0, int a1, int a2) { return default; }
    public Teigha.Core.OdResult setUseStandardScale(Teigha.TD.OdDbPlotSettings a0, bool a1) { return default; }
    public void refreshLists(Teigha.TD.OdDbLayout a0) { }
    public void setPlotCfgName(Teigha.TD.OdDbLayout a0, string a1, string a2) { }
    public Teigha.Core.OdResult setPlotWindowArea(Teigha.TD.OdDbLayout a0, double a1, double a2, double a3, double a4) { return default; }
    public Teigha.Core.OdResult setPlotOrigin(Teigha.TD.OdDbLayout a0, int a1, int a2) { return default; }
    public void setUseStandardScale(Teigha.TD.OdDbLayout a0, bool a1) { }
    public void setCurrentStyleSheet(Teigha.TD.OdDbLayout a0, string a1) { }
    public void setCustomPrintScale(Teigha.TD.OdDbLayout a0, double a1, int a2) { }
    public void setCustomPrintScale(Teigha.TD.OdDbLayout a0, int a1, double a2) { }
    public void setCustomPrintScale(Teigha.TD.OdDbPlotSettings a0, double a1, int a2) { }
    public void setCustomPrintScale(Teigha.TD.OdDbPlotSettings a0, int a1, double a2) { }
    public Teigha.Core.OdResult setPlotWindowArea(Teigha.TD.OdDbPlotSettings a0, double a1, double a2, double a3, double a4) { return default; }
    public Teigha.Core.OdResult setCanonicalMediaName(Teigha.TD.OdDbPlotSettings a0, string a1) { return default; }
    public Teigha.Core.OdResult setZoomToPaperOnUpdate(Teigha.TD.OdDbPlotSettings a0, bool a1) { return default; }
    public Teigha.Core.OdResult setPlotType(Teigha.TD.OdDbLayout a0, Teigha.TD.OdDbPlotSettings.PlotType a1) { return default; }
    public void setStdScaleType(Teigha.TD.OdDbLayout a0, Teigha.TD.OdDbPlotSettings.StdScaleType a1) { }
    public void setPlotRotation(Teigha.TD.OdDbPlotSettings a0, Teigha.TD.OdDbPlotSettings.PlotRotation a1) { }
    public void setStdScaleType(Teigha.TD.OdDbPlotSettings a0, Teigha.TD.OdDbPlotSettings.StdScaleType a1) { }
    public Teigha.Core.OdResult setPlotType(Teigha.TD.OdDbPlotSettings a0, Teigha.TD.OdDbPlotSettings.PlotType a1) { return default; }
    public Teigha.Core.OdResult setPlotPaperUnits(Teigha.TD.OdDbLayout a0, Teigha.TD.OdDbPlotSettings.PlotPaperUnits a1) { return default; }
    public Teigha.Core.OdResult setPlotPaperUnits(Teigha.TD.OdDbPlotSettings a0, Teigha.TD.OdDbPlotSettings.PlotPaperUnits a1) { return default; }
  }
}
