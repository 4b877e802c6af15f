// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public class OdDb3dSolid : Teigha.TD.OdDbEntity {
    private HandleRef swigCPtr;
    public OdDb3dSolid(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDb3dSolid obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public void brep(Teigha.Core.OdBrBrep a0) { }
    public static new Teigha.Core.OdRxClass desc() { return Teigha.Core.OdRxClass.Of(typeof(OdDb3dSolid)); }
  }
}
