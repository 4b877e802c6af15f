// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public class OdDbPoint : Teigha.TD.OdDbEntity {
    private HandleRef swigCPtr;
    public OdDbPoint(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbPoint obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public static Teigha.Core.OdRxClass desc() { return Teigha.Core.OdRxClass.Of(typeof(OdDbPoint)); }
    public Teigha.Core.OdGePoint3d position() { return default; }
  }
}
