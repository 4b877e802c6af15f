// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  /// <summary>
  /// Getters here return null, zero or false, and the out-parameter methods set zeros, unlike
  /// Teigha, which reads these values from the layout's plot settings; setPlotPlotStyles and
  /// addToPlotSettingsDict do nothing.
  /// </summary>
  public class OdDbLayout : Teigha.TD.OdDbPlotSettings {
    private HandleRef swigCPtr;
    public OdDbLayout(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbLayout obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public Teigha.TD.OdDbDatabase database() { return default; }
    /// <summary>
    /// Gives null rather than the layout's name.
    /// </summary>
    public string getLayoutName() { return default; }
    public string getPlotCfgName() { return default; }
    public string getCanonicalMediaName() { return default; }
    public string getCurrentStyleSheet() { return default; }
    public bool plotPlotStyles() { return default; }
    public bool showPlotStyles() { return default; }
    public void setPlotPlotStyles(bool a0) { }
    public void addToPlotSettingsDict(Teigha.TD.OdDbDatabase a0) { }
    public void getPlotWindowArea(out double a0, out double a1, out double a2, out double a3) { a0 = default; a1 = default; a2 = default; a3 = default; }
    public bool useStandardScale() { return default; }
    public bool plotCentered() { return default; }
    public Teigha.TD.OdDbPlotSettings.PlotPaperUnits plotPaperUnits() { return default; }
    public bool printLineweights() { return default; }
    public void getPlotOrigin(out double a0, out double a1) { a0 = default; a1 = default; }
    public void getPlotPaperMargins(out double a0, out double a1, out double a2, out double a3) { a0 = default; a1 = default; a2 = default; a3 = default; }
    public void getStdScale(out double a0) { a0 = default; }
    public void getCustomPrintScale(out double a0, out double a1) { a0 = default; a1 = default; }
    public string getPlotViewName() { return default; }
    public Teigha.TD.OdDbObjectId overallVportId() { return default; }
    public Teigha.Core.OdGePoint2d getPaperImageOrigin() { return default; }
    public Teigha.TD.OdDbPlotSettings.PlotType plotType() { return default; }
    public Teigha.TD.OdDbPlotSettings.PlotRotation plotRotation() { return default; }
    public Teigha.TD.OdDbObjectId getBlockTableRecordId() { return default; }
    public Teigha.Core.OdGePoint2d getLIMMIN() { return default; }
    public Teigha.Core.OdGePoint2d getLIMMAX() { return default; }
  }
}
