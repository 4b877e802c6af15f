// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public class OdAbstractViewPE : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdAbstractViewPE(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdAbstractViewPE obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public Teigha.Core.OdGeMatrix3d eyeToWorld(Teigha.Core.OdGsView a0) { return default; }
    public static Teigha.Core.OdAbstractViewPE cast(Teigha.Core.OdGsView a0) { return default; }
    public static Teigha.Core.OdAbstractViewPE cast(Teigha.Core.OdRxObject a0) { return default; }
    public Teigha.Core.OdGePoint3d target(Teigha.Core.OdRxObject a0) { return default; }
    public Teigha.Core.OdGeVector3d direction(Teigha.Core.OdRxObject a0) { return default; }
    public Teigha.Core.OdGeVector3d upVector(Teigha.Core.OdRxObject a0) { return default; }
    public Teigha.Core.OdGeMatrix3d eyeToWorld(Teigha.Core.OdRxObject a0) { return default; }
    public Teigha.Core.OdGeMatrix3d worldToEye(Teigha.Core.OdRxObject a0) { return default; }
    public bool plotExtents(Teigha.Core.OdRxObject a0, Teigha.Core.OdGeBoundBlock3d a1) { return default; }
    public bool isPerspective(Teigha.Core.OdRxObject a0) { return default; }
    public double fieldHeight(Teigha.Core.OdRxObject a0) { return default; }
    public double fieldWidth(Teigha.Core.OdRxObject a0) { return default; }
    public void zoomExtents(Teigha.Core.OdGsView a0) { }
  }
}
