// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; an object's class is the class object
// (OdRxClass.cs) of the wrapper class that the engine stand-in gives its native object.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public partial class OdRxObject : IDisposable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;
    public OdRxObject(IntPtr cPtr, bool cMemoryOwn) { swigCMemOwn = cMemoryOwn; swigCPtr = new HandleRef(this, cPtr); }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    protected virtual void Dispose(bool disposing) { swigCPtr = new HandleRef(null, IntPtr.Zero); }
    public static HandleRef getCPtr(OdRxObject obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public virtual Teigha.Core.OdRxClass isA() { return Class(); }
    public bool isKindOf(Teigha.Core.OdRxClass a0) { return Class().isDerivedFrom(a0); }
    // The object's class: that of the wrapper class the engine gives its native object (or of this wrapper).
    private Teigha.Core.OdRxClass Class() { return OdRxClass.Of((NativeHeap.Get(swigCPtr.Handle) as INativeObject)?.Wrapper ?? GetType()); }
    public virtual Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass a0) { return default; }
  }
}
