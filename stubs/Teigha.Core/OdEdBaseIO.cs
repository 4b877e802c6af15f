// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public class OdEdBaseIO : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdEdBaseIO(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdEdBaseIO obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public virtual string getString(string a0, int a1, Teigha.Core.OdEdStringTracker a2) { return default; }
    public virtual void putError(string a0) { }
    public virtual Teigha.Core.OdGePoint3d getPoint(string a0, int a1) { return default; }
    public OdEdBaseIO() : this(IntPtr.Zero, true) { }
    public bool isEof() { return default; }
    public string getString(string a0) { return default; }
  }
}
