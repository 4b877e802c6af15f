// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public class OdDbFace : Teigha.TD.OdDbEntity {
    private HandleRef swigCPtr;
    public OdDbFace(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbFace obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public static Teigha.Core.OdRxClass desc() { return Teigha.Core.OdRxClass.Of(typeof(OdDbFace)); }
    public void getVertexAt(ushort a0, Teigha.Core.OdGePoint3d a1) { }
    public void getVertexAt(int a0, Teigha.Core.OdGePoint3d a1) { }
    public bool isReallyClosing() { return default; }
  }
}
