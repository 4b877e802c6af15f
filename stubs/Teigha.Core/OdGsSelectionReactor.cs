// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public class OdGsSelectionReactor : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdGsSelectionReactor(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdGsSelectionReactor obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public virtual bool selected(Teigha.Core.OdGiDrawableDesc a0) { return default; }
    public virtual uint selected(Teigha.Core.OdGiPathNode a0, Teigha.Core.OdGiViewport a1) { return default; }
    public OdGsSelectionReactor() : this(IntPtr.Zero, true) { }
  }
}
