// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  partial class OdGiDrawable {
    public OdGiDrawable() : this(IntPtr.Zero, false) { }
    public virtual bool isPersistent() { return default; }
    public virtual Teigha.Core.OdDbStub id() { return default; }
    public virtual void setGsNode(Teigha.Core.OdGsCache a0) { }
    public virtual Teigha.Core.OdGsCache gsNode() { return default; }
    protected virtual void subViewportDraw(Teigha.Core.OdGiViewportDraw a0) { }
    protected virtual bool subWorldDraw(Teigha.Core.OdGiWorldDraw a0) { return default; }
    protected virtual uint subSetAttributes(Teigha.Core.OdGiDrawableTraits a0) { return default; }
    public enum SetAttributesFlags { kDrawableIsAnEntity, kDrawableNotPlottable, kDrawableRegenDraw }
  }
}
