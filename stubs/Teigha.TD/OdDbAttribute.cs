// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbAttribute : Teigha.TD.OdDbText {
    private HandleRef swigCPtr;
    public OdDbAttribute(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbAttribute obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public static new Teigha.TD.OdDbAttribute cast(Teigha.TD.OdDbEntity a0) { return a0 as OdDbAttribute; }
    public string tag() { return NObj.Of<NEnt>(OdDbEntity.getCPtr(this))?.Get(2, ""); }
  }
}
