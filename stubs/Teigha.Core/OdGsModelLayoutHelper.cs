// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public class OdGsModelLayoutHelper : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdGsModelLayoutHelper(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdGsModelLayoutHelper obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public static Teigha.Core.OdRxClass desc() { return OdRxClass.Of(typeof(OdGsModelLayoutHelper)); }
    public static Teigha.Core.OdGsModelLayoutHelper cast(Teigha.Core.OdGsLayoutHelper a0) { return default; }
    public Teigha.Core.OdGsView activeView() { return default; }
  }
}
