// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public class OdGsView : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdGsView(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdGsView obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public Teigha.Core.OdGsDevice device() { return default; }
    public void add(Teigha.Core.OdGiDrawable a0, Teigha.Core.OdGsModel a1) { }
    public void erase(Teigha.Core.OdGiDrawable a0) { }
    public Teigha.Core.OdGeMatrix3d worldToDeviceMatrix() { return default; }
    public Teigha.Core.OdGeMatrix3d screenMatrix() { return default; }
    public Teigha.Core.OdGeMatrix3d projectionMatrix() { return default; }
    public bool isPerspective() { return default; }
    public Teigha.Core.OdGeMatrix3d viewingMatrix() { return default; }
    public Teigha.Core.OdGePoint3d position() { return default; }
    public Teigha.Core.OdGeVector3d upVector() { return default; }
    public void setLineweightToDcScale(double a0) { }
    public Teigha.Core.OdGePoint3d target() { return default; }
    public double fieldWidth() { return default; }
    public double fieldHeight() { return default; }
    public void setViewport(Teigha.Core.OdGePoint2d a0, Teigha.Core.OdGePoint2d a1) { }
    public enum Projection { kParallel, kPerspective }
    public void setView(Teigha.Core.OdGePoint3d a0, Teigha.Core.OdGePoint3d a1, Teigha.Core.OdGeVector3d a2, double a3, double a4, object a5) { }
  }
}
