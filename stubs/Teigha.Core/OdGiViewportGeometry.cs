// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public class OdGiViewportGeometry : Teigha.Core.OdGiGeometry {
    private HandleRef swigCPtr;
    public OdGiViewportGeometry(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdGiViewportGeometry obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public void polygonEye(Teigha.Core.OdGePoint3d[] a0) { }
    public void polygon(Teigha.Core.OdGePoint3d[] a0) { }
    public void circle(Teigha.Core.OdGePoint3d a0, double a1, Teigha.Core.OdGeVector3d a2) { }
    public void polyline(Teigha.Core.OdGePoint3d[] a0) { }
    public void polylineDc(Teigha.Core.OdGePoint3d[] a0) { }
    public void text(Teigha.Core.OdGePoint3d a0, Teigha.Core.OdGeVector3d a1, Teigha.Core.OdGeVector3d a2, double a3, double a4, int a5, string a6) { }
  }
}
