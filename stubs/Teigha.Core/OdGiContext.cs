// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public partial class OdGiContext : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdGiContext(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdGiContext obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    /// <summary>
    /// database() returns null in this stub, unlike the engine, which returns the database the
    /// context draws from.
    /// </summary>
    public Teigha.Core.OdRxObject database() { return default; }
    public Teigha.Core.OdGiDrawable openDrawable(Teigha.Core.OdDbStub a0) { return default; }
    public double commonLinetypeScale() { return default; }
    public void getDefaultTextStyle(Teigha.Core.OdGiTextStyle a0) { }
    public void drawShape(Teigha.Core.OdGiCommonDraw a0, Teigha.Core.OdGePoint3d a1, int a2, Teigha.Core.OdGiTextStyle a3) { }
    public void drawShape(Teigha.Core.OdGiConveyorGeometry_Internal a0, Teigha.Core.OdGePoint3d a1, Teigha.Core.OdGeVector3d a2, Teigha.Core.OdGeVector3d a3, int a4, Teigha.Core.OdGiTextStyle a5, Teigha.Core.OdGeVector3d a6) { }
    /// <summary>
    /// Every drawText overload has an empty body here, so nothing is rendered; the engine draws the
    /// string through the geometry or draw object passed in.
    /// </summary>
    public void drawText(Teigha.Core.OdGiCommonDraw a0, Teigha.Core.OdGePoint3d a1, string a2, Teigha.Core.OdGiTextStyle a3, uint a4) { }
    public void drawText(Teigha.Core.OdGiCommonDraw a0, Teigha.Core.OdGePoint3d a1, string a2, Teigha.Core.OdGiTextStyle a3) { }
    public void drawText(Teigha.Core.OdGiCommonDraw a0, Teigha.Core.OdGePoint3d a1, double a2, double a3, double a4, string a5) { }
    public void drawText(Teigha.Core.OdGiConveyorGeometry_Internal a0, Teigha.Core.OdGePoint3d a1, Teigha.Core.OdGeVector3d a2, Teigha.Core.OdGeVector3d a3, string a4, bool a5, Teigha.Core.OdGiTextStyle a6, Teigha.Core.OdGeVector3d a7) { }
    /// <summary>
    /// Both textExtentsBox overloads leave the passed points unchanged in this stub, whereas the
    /// engine writes the computed text extents into them.
    /// </summary>
    public void textExtentsBox(Teigha.Core.OdGiTextStyle a0, string a1, uint a2, Teigha.Core.OdGePoint3d a3, Teigha.Core.OdGePoint3d a4, Teigha.Core.OdGePoint3d a5) { }
    public void textExtentsBox(Teigha.Core.OdGiTextStyle a0, string a1, uint a2, Teigha.Core.OdGePoint3d a3, Teigha.Core.OdGePoint3d a4) { }
    public void shapeExtentsBox(Teigha.Core.OdGiTextStyle a0, int a1, Teigha.Core.OdGePoint3d a2, Teigha.Core.OdGePoint3d a3) { }
    public uint circleZoomPercent(Teigha.Core.OdDbStub a0) { return default; }
    public bool isPlotGeneration() { return default; }
    public bool fillTtf() { return default; }
    public uint numberOfIsolines() { return default; }
    public bool fillMode() { return default; }
    public bool quickTextMode() { return default; }
    public uint textQuality() { return default; }
    public bool useTtfTriangleCache() { return default; }
    public uint imageSelectionBehavior() { return default; }
    public uint selectionStyle(uint a0, Teigha.Core.OdGiSelectionStyle a1) { return default; }
    public System.IntPtr drawableFilterFunctionId(Teigha.Core.OdDbStub a0) { return default; }
    public uint drawableFilterFunction(System.IntPtr a0, Teigha.Core.OdGiDrawable a1, uint a2) { return default; }
    public bool ttfPolyDraw() { return default; }
    public bool regenAbort() { return default; }
    public void plotStyle(int a0, Teigha.Core.OdPsPlotStyleData a1) { }
    public void plotStyle(Teigha.Core.OdDbStub a0, Teigha.Core.OdPsPlotStyleData a1) { }
    public Teigha.Core.OdDbStub getStubByID(ulong a0) { return default; }
    public Teigha.Core.OdRxObject getDatabaseByStub(Teigha.Core.OdDbStub a0) { return default; }
    public Teigha.Core.OdDbStub getOwnerIDByStub(Teigha.Core.OdDbStub a0) { return default; }
    public Teigha.Core.OdDbStub getStubByMatName(Teigha.Core.OdRxObject a0, string a1) { return default; }
    public Teigha.Core.OdDbStub getStubByMaterialId(Teigha.Core.OdRxObject a0, ulong a1) { return default; }
    public uint displaySilhouettes() { return default; }
    public Teigha.Core.OdGiSectionGeometryManager getSectionGeometryManager() { return default; }
    public uint antiAliasingMode() { return default; }
    public bool xrefPropertiesOverride() { return default; }
    public bool multiplyByBlockLinetypeScales() { return default; }
    public Teigha.Core.OdGiContext.ImageQuality imageQuality() { return default; }
    public uint fadingIntensityPercentage(Teigha.Core.OdGiContext.FadingType a0) { return default; }
    public uint glyphSize(Teigha.Core.OdGiContext.GlyphType a0) { return default; }
    public uint lineWeightConfiguration(Teigha.Core.OdGiContext.LineWeightStyle a0) { return default; }
    public int defaultLineWeight() { return default; }
    public int customViewportGeometryCS(Teigha.Core.OdGiContext.CoordinatesSystem a0) { return default; }
    public int plotStyleType() { return default; }
    public enum ImageQuality {
    }
    public enum FadingType {
    }
    public enum GlyphType {
    }
    public enum LineWeightStyle {
    }
    public enum CoordinatesSystem {
    }
  }
}
