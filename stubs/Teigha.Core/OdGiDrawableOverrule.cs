// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public class OdGiDrawableOverrule : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdGiDrawableOverrule(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdGiDrawableOverrule obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public virtual bool isApplicable(Teigha.Core.OdRxObject a0) { return default; }
    public virtual bool worldDraw(Teigha.Core.OdGiDrawable a0, Teigha.Core.OdGiWorldDraw a1) { return default; }
    public virtual void viewportDraw(Teigha.Core.OdGiDrawable a0, Teigha.Core.OdGiViewportDraw a1) { }
    public OdGiDrawableOverrule() : this(IntPtr.Zero, true) { }
  }
}
