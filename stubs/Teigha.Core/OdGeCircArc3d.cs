// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public partial class OdGeCircArc3d : IDisposable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;
    public OdGeCircArc3d(IntPtr cPtr, bool cMemoryOwn) { swigCMemOwn = cMemoryOwn; swigCPtr = new HandleRef(this, cPtr); }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    protected virtual void Dispose(bool disposing) { swigCPtr = new HandleRef(null, IntPtr.Zero); }
    public static HandleRef getCPtr(OdGeCircArc3d obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public OdGeCircArc3d() : this(IntPtr.Zero, true) { }
    public double startAng() { return default; }
    public double endAng() { return default; }
    public Teigha.Core.OdGePoint3d center() { return default; }
    public double radius() { return default; }
    public Teigha.Core.OdGePoint3d evalPoint(double param) { return default; }
  }
}
