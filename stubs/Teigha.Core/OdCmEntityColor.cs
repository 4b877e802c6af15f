// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public partial class OdCmEntityColor : IDisposable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;
    public OdCmEntityColor(IntPtr cPtr, bool cMemoryOwn) { swigCMemOwn = cMemoryOwn; swigCPtr = new HandleRef(this, cPtr); }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    protected virtual void Dispose(bool disposing) { swigCPtr = new HandleRef(null, IntPtr.Zero); }
    public static HandleRef getCPtr(OdCmEntityColor obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public OdCmEntityColor(byte a0, byte a1, byte a2) : this(IntPtr.Zero, true) { }
    public int red() { return default; }
    public int green() { return default; }
    public int blue() { return default; }
  }
}
