// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public class OdGsPageParamsArray : IDisposable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;
    public OdGsPageParamsArray(IntPtr cPtr, bool cMemoryOwn) { swigCMemOwn = cMemoryOwn; swigCPtr = new HandleRef(this, cPtr); }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    protected virtual void Dispose(bool disposing) { swigCPtr = new HandleRef(null, IntPtr.Zero); }
    public static HandleRef getCPtr(OdGsPageParamsArray obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public void resize(uint a0) { }
    public Teigha.Core.OdGsPageParams this[int a0] { get { return default; } set { } }
  }
}
