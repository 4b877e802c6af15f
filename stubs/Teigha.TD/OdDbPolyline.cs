// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbPolyline : Teigha.TD.OdDbCurve {
    private HandleRef swigCPtr;
    public OdDbPolyline(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbPolyline obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public uint numVerts() { return default; }
    public void getLineSegAt(uint a0, Teigha.Core.OdGeLineSeg3d a1) { }
    public void getPointAt(uint a0, Teigha.Core.OdGePoint3d a1) { }
    public void getArcSegAt(uint a0, Teigha.Core.OdGeCircArc3d a1) { }
    public Teigha.TD.OdDbPolyline.SegType segType(uint a0) { return default; }
    public enum SegType {
      kLine,
      kArc,
      kPoint,
      kCoincident,
      kEmpty,
    }
  }
}
