// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbObject : Teigha.Core.OdGiDrawable {
    private HandleRef swigCPtr;
    public OdDbObject(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbObject obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public virtual Teigha.Core.OdResult dwgInFields(Teigha.TD.OdDbDwgFiler a0) { return default; }
    public virtual void dwgOutFields(Teigha.TD.OdDbDwgFiler a0) { }
    public virtual Teigha.Core.OdResult dxfInFields(Teigha.TD.OdDbDxfFiler a0) { return default; }
    public virtual void dxfOutFields(Teigha.TD.OdDbDxfFiler a0) { }
    public virtual Teigha.Core.OdRxClass isA() { return base.isA(); }
    public virtual Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass a0) { return default; }
    public virtual Teigha.TD.OdDbObject decomposeForSave(Teigha.TD.SaveType a0, Teigha.Core.DwgVersion a1, Teigha.TD.OdDbObjectId a2, out bool a3) { a3 = default; return default; }
    public virtual void applyPartialUndo(Teigha.TD.OdDbDwgFiler a0, Teigha.Core.OdRxClass a1) { }
    public virtual Teigha.Core.OdResult dxfIn(Teigha.TD.OdDbDxfFiler a0) { return default; }
    public virtual void dxfOut(Teigha.TD.OdDbDxfFiler a0) { }
    public virtual Teigha.Core.OdResult dxfInFields_R12(Teigha.TD.OdDbDxfFiler a0) { return default; }
    public virtual void dxfOutFields_R12(Teigha.TD.OdDbDxfFiler a0) { }
    public virtual void audit(Teigha.TD.OdDbAuditInfo a0) { }
    public virtual Teigha.TD.DuplicateRecordCloning mergeStyle() { return default; }
    public virtual void goodbye(Teigha.TD.OdDbObject a0) { }
    public virtual void erased(Teigha.TD.OdDbObject a0, bool a1) { }
    public virtual void erased(Teigha.TD.OdDbObject a0) { }
    public virtual void subClose() { }
    public void erase(bool a0) { var o = NObj.Of<NObj>(swigCPtr); if (o != null) o.Erased = a0; }
    public bool isWriteEnabled() { return true; }
    public void upgradeOpen() { }
    public void downgradeOpen() { }
    public virtual Teigha.Core.OdGiDrawable.DrawableType drawableType() { return default; }
  }
}
