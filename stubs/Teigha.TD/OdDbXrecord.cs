// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbXrecord : Teigha.TD.OdDbObject {
    private HandleRef swigCPtr;
    public OdDbXrecord(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbXrecord obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public static Teigha.TD.OdDbXrecord createObject() { return new OdDbXrecord(new NXrecord(null).Ptr, true); }
    public void setFromRbChain(Teigha.TD.OdResBuf a0) { NObj.Of<NXrecord>(swigCPtr).Data = NObj.Of<NRb>(OdResBuf.getCPtr(a0)); }
    public Teigha.TD.OdResBuf rbChain() { var rb = NObj.Of<NXrecord>(swigCPtr)?.Data; return rb == null ? null : new OdResBuf(rb.Ptr, false); }
    public static Teigha.TD.OdDbXrecord cast(Teigha.TD.OdDbObject a0) { return a0 as OdDbXrecord; }
  }
}
