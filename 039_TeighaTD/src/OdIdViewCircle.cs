/*
 * Wraps a native OdIdViewCircle, a circle entity that also carries a viewport object id. The
 * constructor gives OdDbCircle an upcast pointer, so inherited circle members and this class's
 * native calls work on the same underlying object. Methods that hand back an object (cast,
 * createObject, vportId) check the current memory transaction for ownership. Overrides for class
 * identity, DWG filing, world and viewport drawing, and explosion each call TD_DbPINVOKE and then
 * rethrow any pending native error. The vb_ members forward to inherited entity accessors.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdIdViewCircle : OdDbCircle {
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdIdViewCircle(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdIdViewCircle_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdIdViewCircle obj) {
    // A null argument yields a HandleRef over IntPtr.Zero, which native code treats as a null
    // pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static OdIdViewCircle cast(Teigha.Core.OdRxObject pObj) {
    // The native cast comes first. When a transaction exists, the transaction gets the owning
    // wrapper and the caller gets a non-owning one over the same pointer, so the object is
    // released only once.
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr intPtr = TD_DbPINVOKE.OdIdViewCircle_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdIdViewCircle ret = null;
    if (mt != null)
    {
      mt.AddObject(((OdIdViewCircle)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewCircle), intPtr, true)));
      ret = ((OdIdViewCircle)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewCircle), intPtr, false));
    }
    else {
      ret = ((OdIdViewCircle)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewCircle), intPtr, true));
    }
    // Errors raised during the native call are held until this check; it throws them, so a failed
    // cast does not return a value.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
  public static Teigha.Core.OdRxClass desc() {
    // The descriptor stays owned by native code, so it is wrapped with ownership false.
    Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdIdViewCircle_desc(), false));if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdIdViewCircle_isA(swigCPtr), false));if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // The protocol query result is wrapped as OdRxObject without ownership.
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdIdViewCircle_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static new OdIdViewCircle createObject() {
    // Creates the native circle and then applies the same transaction ownership split as cast.
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr intPtr = TD_DbPINVOKE.OdIdViewCircle_createObject();
    OdIdViewCircle ret = null;
    if (mt != null)
    {
      mt.AddObject(((OdIdViewCircle)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewCircle), intPtr, true)));
      ret = ((OdIdViewCircle)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewCircle), intPtr, false));
    }
    else {
      ret = ((OdIdViewCircle)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewCircle), intPtr, true));
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId vportId() {
    // The returned id pointer is wrapped with new OdDbObjectId instead of the generic factory.
    // With a transaction, the transaction's copy owns it and the returned copy does not.
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr intPtr = TD_DbPINVOKE.OdIdViewCircle_vportId(swigCPtr);
    OdDbObjectId ret = null;
    if (mt != null)
    {
      mt.AddObject(((OdDbObjectId)new OdDbObjectId(intPtr, true)));
      ret = (new OdDbObjectId(intPtr, false));
    }
    else {
      ret = (new OdDbObjectId(intPtr, true));
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setVportId(OdDbObjectId id) {
    // The id is passed as its native pointer; a null id arrives as zero through getCPtr.
    TD_DbPINVOKE.OdIdViewCircle_setVportId(swigCPtr, OdDbObjectId.getCPtr(id));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdIdViewCircle_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdIdViewCircle_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool subWorldDraw(Teigha.Core.OdGiWorldDraw pWd) {
    // The boolean from native world drawing is passed back unchanged.
    bool ret = TD_DbPINVOKE.OdIdViewCircle_subWorldDraw(swigCPtr, Teigha.Core.OdGiWorldDraw.getCPtr(pWd));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void subViewportDraw(Teigha.Core.OdGiViewportDraw pViewportDraw) {
    // Viewport drawing happens natively; this wrapper only checks for pending errors afterwards.
    TD_DbPINVOKE.OdIdViewCircle_subViewportDraw(swigCPtr, Teigha.Core.OdGiViewportDraw.getCPtr(pViewportDraw));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  virtual public Teigha.Core.OdResult subExplode(Teigha.Core.OdRxObjectPtrArray entitySet) {
    // entitySet is filled by native code, and the integer status is cast to OdResult.
    int ret = TD_DbPINVOKE.OdIdViewCircle_subExplode(swigCPtr, Teigha.Core.OdRxObjectPtrArray.getCPtr(entitySet));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  protected static string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdIdViewCircle_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes status to the inherited gripStatus; vb_visibility through vb_lineWeight similarly
  /// return inherited values unchanged.
  /// </summary>
  public void vb_gripStatus(Teigha.Core.GripStat status) {
      this.gripStatus(status);
  }

  public Visibility vb_visibility() {
      return this.visibility();
  }

  public string vb_material() {
      return this.material();
  }

  virtual public CollisionType vb_collisionType() {
      return this.collisionType();
  }

  public string vb_linetype() {
      return this.linetype();
  }

  public Teigha.Core.LineWeight vb_lineWeight() {
      return this.lineWeight();
  }

  /// <summary>
  /// Virtual so that a subclass can override this forwarder to drawableType.
  /// </summary>
  virtual public Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
      return this.drawableType();
  }

  /// <summary>
  /// Circle-level native pointer used for this class's entry points; the base holds its own upcast
  /// copy.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();
}

}
