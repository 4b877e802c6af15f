// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public class OdDbPlotSettings : Teigha.TD.OdDbObject {
    private HandleRef swigCPtr;
    public OdDbPlotSettings(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbPlotSettings obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    /// <summary>
    /// Every getter here gives 0, false, null or the first enum member, and the out parameters come
    /// back as zeros. The real binding reads these values from the plot settings that are stored in
    /// the drawing.
    /// </summary>
    public double getBottomMargin() { return default; }
    public double getTopMargin() { return default; }
    public double getLeftMargin() { return default; }
    public double getRightMargin() { return default; }
    public string getCanonicalMediaName() { return default; }
    public string getCurrentStyleSheet() { return default; }
    public void getCustomPrintScale(out double a0, out double a1) { a0 = default; a1 = default; }
    public Teigha.Core.OdGePoint2d getPaperImageOrigin() { return default; }
    public string getPlotCfgName() { return default; }
    public void getPlotOrigin(out double a0, out double a1) { a0 = default; a1 = default; }
    public void getPlotPaperMargins(out double a0, out double a1, out double a2, out double a3) { a0 = default; a1 = default; a2 = default; a3 = default; }
    public void getPlotPaperSize(out double a0, out double a1) { a0 = default; a1 = default; }
    public string getPlotSettingsName() { return default; }
    public string getPlotViewName() { return default; }
    public void getPlotWindowArea(out double a0, out double a1, out double a2, out double a3) { a0 = default; a1 = default; a2 = default; a3 = default; }
    public bool useStandardScale() { return default; }
    public void getStdScale(out double a0) { a0 = default; }
    public bool plotAsRaster() { return default; }
    public bool modelType() { return default; }
    public bool plotCentered() { return default; }
    public bool plotHidden() { return default; }
    public Teigha.TD.OdDbPlotSettings.PlotPaperUnits plotPaperUnits() { return default; }
    public bool plotPlotStyles() { return default; }
    public bool plotTransparency() { return default; }
    public bool plotViewportBorders() { return default; }
    public bool plotWireframe() { return default; }
    public bool printLineweights() { return default; }
    public bool scaleLineweights() { return default; }
    public static Teigha.TD.OdDbPlotSettings cast(Teigha.TD.OdDbLayout a0) { return default; }
    public void copyFrom(Teigha.TD.OdDbLayout a0) { }
    public void setPlotPlotStyles(bool a0) { }
    public void addToPlotSettingsDict(Teigha.TD.OdDbDatabase a0) { }
    public Teigha.TD.OdDbPlotSettings.PlotRotation plotRotation() { return default; }
    public Teigha.TD.OdDbPlotSettings.StdScaleType stdScaleType() { return default; }
    public enum ShadePlotType { kAsDisplayed, kHidden, kRenderPreset, kRendered, kVisualStyle, kWireframe }
    public void setShadePlot(object a0) { }
    public Teigha.TD.OdDbPlotSettings.PlotType plotType() { return default; }
    public Teigha.TD.OdDbPlotSettings.ShadePlotType shadePlot() { return default; }
    public Teigha.TD.OdDbPlotSettings.ShadePlotResLevel shadePlotResLevel() { return default; }
    public enum ShadePlotResLevel { kCustom, kDraft, kMaximum, kNormal, kPresentation, kPreview }
    public enum StdScaleType {
      k1_2,
      kScaleToFit,
    }
    /// <summary>
    /// The member order, and so the numeric values, differ from the real enum. There k180degrees is
    /// 2 and k270degrees is 3; here they are 3 and 2.
    /// </summary>
    public enum PlotRotation {
      k0degrees,
      k90degrees,
      k270degrees,
      k180degrees,
      kDegreesNone,
    }
    public enum PlotType {
      kWindow,
      kDisplay,
      kExtents,
      kLimits,
      kView,
      kLayout,
    }
    public enum PlotPaperUnits {
      kMillimeters,
      kInches,
      kPixels,
    }
  }
}
