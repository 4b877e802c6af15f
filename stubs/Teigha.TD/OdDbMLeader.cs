// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public class OdDbMLeader : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdDbMLeader(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbMLeader obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public static Teigha.TD.OdDbMLeader cast(Teigha.TD.OdDbEntity a0) { return default; }
    public void setLeaderLineColor(Teigha.Core.OdCmColor a0) { }
    public Teigha.TD.OdDbObjectId arrowSymbolId() { return default; }
    public Teigha.TD.OdDbObjectId blockContentId() { return default; }
  }
}
