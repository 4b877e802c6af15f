// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public partial class OdRxVariantValue : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdRxVariantValue(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdRxVariantValue obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public OdRxVariantValue(double a0) : this(IntPtr.Zero, true) { }
    public OdRxVariantValue(string a0) : this(IntPtr.Zero, true) { }
    public OdRxVariantValue(bool a0) : this(IntPtr.Zero, true) { }
  }
}
