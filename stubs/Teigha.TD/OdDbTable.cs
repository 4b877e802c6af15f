// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbTable : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdDbTable(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbTable obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public static Teigha.TD.OdDbTable cast(Teigha.TD.OdDbEntity a0) { return default; }
    public bool isBreakEnabled() { return default; }
    public double breakHeight(int a0) { return default; }
    public void upgradeOpen() { }
    public bool isWriteEnabled() { return default; }
    public void enableBreak(bool a0) { }
    public void downgradeOpen() { }
    public static Teigha.Core.OdRxClass desc() { return Teigha.Core.OdRxClass.Of(typeof(OdDbTable)); }
  }
}
