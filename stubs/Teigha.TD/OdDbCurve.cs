// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbCurve : Teigha.TD.OdDbEntity {
    private HandleRef swigCPtr;
    public OdDbCurve(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbCurve obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public Teigha.Core.OdResult getStartParam(out double a0) { a0 = default; return default; }
    public Teigha.Core.OdResult getEndParam(out double a0) { a0 = default; return default; }
    public Teigha.Core.OdResult getPointAtParam(double a0, Teigha.Core.OdGePoint3d a1) { return default; }
    public Teigha.Core.OdResult getStartPoint(Teigha.Core.OdGePoint3d a0) { return default; }
    public Teigha.Core.OdResult getEndPoint(Teigha.Core.OdGePoint3d a0) { return default; }
  }
}
