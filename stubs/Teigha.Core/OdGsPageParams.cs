// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public class OdGsPageParams : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdGsPageParams(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdGsPageParams obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public void set(double a0, double a1, double a2, double a3, double a4, double a5) { }
    public OdGsPageParams() : this(IntPtr.Zero, true) { }
    public double getPaperHeight() { return default; }
    public double getPaperWidth() { return default; }
  }
}
