// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values, except where the engine stand-in computes from the drawing (NativeHeap).
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public partial class OdGePoint3d : IDisposable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;
    public OdGePoint3d(IntPtr cPtr, bool cMemoryOwn) { swigCMemOwn = cMemoryOwn; swigCPtr = new HandleRef(this, cPtr); }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    protected virtual void Dispose(bool disposing) { swigCPtr = new HandleRef(null, IntPtr.Zero); }
    public static HandleRef getCPtr(OdGePoint3d obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public OdGePoint3d(Teigha.Core.OdGePoint3d a0) : this(IntPtr.Zero, true) { x = a0.x; y = a0.y; z = a0.z; }
    public double x { get; set; }
    public double y { get; set; }
    public OdGePoint3d(int a0, int a1, int a2) : this(IntPtr.Zero, true) { x = a0; y = a1; z = a2; }
    public OdGePoint3d() : this(IntPtr.Zero, true) { }
    public Teigha.Core.OdGePoint3d transformBy(Teigha.Core.OdGeMatrix3d a0) { return default; }
    public OdGePoint3d(double a0, double a1, double a2) : this(IntPtr.Zero, true) { x = a0; y = a1; z = a2; }
    public double z { get; set; }
  }
}
