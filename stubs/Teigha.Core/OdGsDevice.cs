// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public partial class OdGsDevice : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdGsDevice(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdGsDevice obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public Teigha.Core.OdRxDictionary properties() { return default; }
    public void setLogicalPalette(uint[] a0, int a1) { }
    public void setBackgroundColor(uint a0) { }
    public void onSize(Teigha.Core.OdGsDCRect a0) { }
    public void update() { }
  }
}
