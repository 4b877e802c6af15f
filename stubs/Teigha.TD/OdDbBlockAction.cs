// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbBlockAction : Teigha.TD.OdDbBlockElement {
    private HandleRef swigCPtr;
    public OdDbBlockAction(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbBlockAction obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public virtual Teigha.Core.OdRxClass isA() { return default; }
    public virtual Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass a0) { return default; }
    public virtual Teigha.Core.OdResult dwgInFields(Teigha.TD.OdDbDwgFiler a0) { return default; }
    public virtual void dwgOutFields(Teigha.TD.OdDbDwgFiler a0) { }
    public virtual Teigha.Core.OdResult dxfInFields(Teigha.TD.OdDbDxfFiler a0) { return default; }
    public virtual void dxfOutFields(Teigha.TD.OdDbDxfFiler a0) { }
    public virtual string name() { return default; }
    public virtual uint nodeId() { return default; }
    public virtual Teigha.TD.OdDbBlockElement.HistoryCompression historyCompression() { return default; }
    public virtual Teigha.Core.OdGiDrawable.DrawableType drawableType() { return default; }
  }
}
