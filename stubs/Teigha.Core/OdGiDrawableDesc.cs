// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public class OdGiDrawableDesc : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdGiDrawableDesc(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdGiDrawableDesc obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public void markToSkip(bool a0) { }
    public System.IntPtr persistId { get; set; }
    public Teigha.Core.OdGiDrawableDesc pParent { get; set; }
  }
}
