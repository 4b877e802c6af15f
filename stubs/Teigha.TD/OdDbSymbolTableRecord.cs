// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbSymbolTableRecord : Teigha.TD.OdDbObject {
    private HandleRef swigCPtr;
    public OdDbSymbolTableRecord(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbSymbolTableRecord obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public virtual Teigha.Core.OdRxClass isA() { return default; }
    public virtual Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass a0) { return default; }
    public virtual Teigha.Core.OdResult dwgInFields(Teigha.TD.OdDbDwgFiler a0) { return default; }
    public virtual void dwgOutFields(Teigha.TD.OdDbDwgFiler a0) { }
    public virtual Teigha.Core.OdResult dxfInFields(Teigha.TD.OdDbDxfFiler a0) { return default; }
    public virtual void dxfOutFields(Teigha.TD.OdDbDxfFiler a0) { }
    public virtual Teigha.Core.OdResult dxfInFields_R12(Teigha.TD.OdDbDxfFiler a0) { return default; }
    public virtual void dxfOutFields_R12(Teigha.TD.OdDbDxfFiler a0) { }
    public virtual Teigha.Core.OdGiDrawable drawable() { return default; }
    public virtual uint subSetAttributes(Teigha.Core.OdGiDrawableTraits a0) { return default; }
    public virtual Teigha.Core.OdResult subErase(bool a0) { return default; }
    public string getName() { return NObj.Of<NRecord>(swigCPtr)?.Name; }
    public virtual Teigha.Core.OdGiDrawable.DrawableType drawableType() { return default; }
  }
}
