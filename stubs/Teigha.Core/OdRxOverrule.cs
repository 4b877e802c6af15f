// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public class OdRxOverrule : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdRxOverrule(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdRxOverrule obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public static void setIsOverruling(bool a0) { }
    public static void addOverrule(Teigha.Core.OdRxClass a0, Teigha.Core.OdRxObject a1) { }
    public static void removeOverrule(Teigha.Core.OdRxClass a0, Teigha.Core.OdRxObject a1) { }
    public static bool isOverruling() { return default; }
    public static bool removeOverrule(Teigha.Core.OdRxClass a0, Teigha.Core.OdGiDrawableOverrule a1) { return default; }
    public static bool addOverrule(Teigha.Core.OdRxClass a0, Teigha.Core.OdGiDrawableOverrule a1, bool a2) { return default; }
  }
}
