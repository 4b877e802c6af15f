// Stand-in for the part of the Teigha/ODA DGN binding (Teigha.TG) that part 070 does not hold; compiled into 070.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TG {
  public partial class OdGiContextForDgDatabaseToPlotStyleSupport : Teigha.Core.OdGiContext {
    private HandleRef swigCPtr;
    public OdGiContextForDgDatabaseToPlotStyleSupport(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdGiContextForDgDatabaseToPlotStyleSupport obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    /// <summary>
    /// isA gives null in this stub, unlike the binding, whose isA returns the object's registered
    /// class description.
    /// </summary>
    public virtual Teigha.Core.OdRxClass isA() { return default; }
    public virtual Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass a0) { return default; }
    /// <summary>
    /// Every member here forwards nothing to a native engine: getters, this getWeight and the other
    /// out-parameter overloads give false, zero or null, and setters store nothing, so a getter
    /// never returns what a setter was given. In the binding, each call reaches the native
    /// plot-style context.
    /// </summary>
    public virtual bool getWeight(uint a0, out uint a1, Teigha.TG.OdDgLevelTableRecord a2, Teigha.TG.OdGiAuxDataForDgDatabase a3, bool a4, bool a5) { a1 = default; return default; }
    public virtual bool getWeight(uint a0, out uint a1, Teigha.TG.OdDgLevelTableRecord a2, Teigha.TG.OdGiAuxDataForDgDatabase a3, bool a4) { a1 = default; return default; }
    public virtual bool getWeight(uint a0, out uint a1, Teigha.TG.OdDgLevelTableRecord a2, Teigha.TG.OdGiAuxDataForDgDatabase a3) { a1 = default; return default; }
    public virtual uint paletteBackground() { return default; }
    public virtual void setPlotGeneration(bool a0) { }
    public virtual void setPaletteBackground(uint a0) { }
    public virtual bool isZeroTextNormals() { return default; }
    public virtual bool supportVerticalTTFText() { return default; }
    public virtual bool useGsModel() { return default; }
    public virtual void enableGsModel(bool a0) { }
    public virtual void setCommonLinetypeScale(double a0) { }
    public virtual bool loadPlotStyle(string a0) { return default; }
    public virtual Teigha.TG.OdDgPsPlotStyle getPlotStyle() { return default; }
    public virtual bool getTrueColor(uint a0, Teigha.TG.OdDgCmEntityColor a1, Teigha.TG.OdDgLevelTableRecord a2, Teigha.TG.OdGiAuxDataForDgDatabase a3, bool a4, Teigha.TG.OdDgDatabase a5) { return default; }
    public virtual bool getTrueColor(uint a0, Teigha.TG.OdDgCmEntityColor a1, Teigha.TG.OdDgLevelTableRecord a2, Teigha.TG.OdGiAuxDataForDgDatabase a3, bool a4) { return default; }
    public virtual bool getTrueColor(uint a0, Teigha.TG.OdDgCmEntityColor a1, Teigha.TG.OdDgLevelTableRecord a2, Teigha.TG.OdGiAuxDataForDgDatabase a3) { return default; }
    public virtual bool getStyleEntryId(uint a0, out uint a1, Teigha.TG.OdDgLevelTableRecord a2, Teigha.TG.OdGiAuxDataForDgDatabase a3, bool a4) { a1 = default; return default; }
    public virtual bool getStyleEntryId(uint a0, out uint a1, Teigha.TG.OdDgLevelTableRecord a2, Teigha.TG.OdGiAuxDataForDgDatabase a3) { a1 = default; return default; }
    public virtual double getLinetypeScaleMultiplier() { return default; }
    public virtual void setLinetypeScaleMultiplier(double a0) { }
    public virtual bool getUseLineWeightMapFlag() { return default; }
    public virtual void setDisplayStyle(Teigha.TG.OdDgElementId a0) { }
    public virtual bool getDisplayStyleTransparency(Teigha.Core.OdCmTransparency a0) { return default; }
    public virtual bool getDisplayStyleMaterialId(Teigha.TG.OdDgElementId a0) { return default; }
    public virtual void setHatchAsPolygon(Teigha.Core.OdGiDefaultContext.SolidHatchAsPolygonMode a0) { }
    public virtual int hatchAsPolygon() { return default; }
  }
}
