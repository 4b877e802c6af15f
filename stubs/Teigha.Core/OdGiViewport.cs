// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public class OdGiViewport : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdGiViewport(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdGiViewport obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public bool getEyeToModelTransform() { return default; }
    public void getViewportDcCorners(Teigha.Core.OdGePoint2d a0, Teigha.Core.OdGePoint2d a1) { }
    public Teigha.Core.OdGeMatrix3d getModelToEyeTransform() { return default; }
    public void getNumPixelsInUnitSquare(Teigha.Core.OdGePoint3d a0, Teigha.Core.OdGePoint2d a1) { }
    public object getWorldToEyeTransform() { return default; }
    public object getEyeToWorldTransform() { return default; }
  }
}
