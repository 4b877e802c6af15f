// Stand-in for the part of the Teigha/ODA DGN binding (Teigha.TG) that part 070 does not hold; compiled into 070.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TG {
  public partial class OdDgModelerGeometryArray : IDisposable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;
    public OdDgModelerGeometryArray(IntPtr cPtr, bool cMemoryOwn) { swigCMemOwn = cMemoryOwn; swigCPtr = new HandleRef(this, cPtr); }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    protected virtual void Dispose(bool disposing) { swigCPtr = new HandleRef(null, IntPtr.Zero); }
    public static HandleRef getCPtr(OdDgModelerGeometryArray obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
  }
}
