/*
 * Wraps a native OdIdViewArc, an arc entity that also stores a viewport object id. Construction
 * passes the upcast pointer to OdDbArc, so inherited arc members work on the same native object,
 * while this class's own calls use swigCPtr. Members that return objects (cast, createObject,
 * vportId) ask the current memory transaction who should release the native result. Drawing,
 * exploding and filing overrides forward to native code and rethrow pending native errors. The vb_
 * members call inherited entity accessors and return their values unchanged.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdIdViewArc : OdDbArc {
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdIdViewArc(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdIdViewArc_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdIdViewArc obj) {
    // null maps to a HandleRef over IntPtr.Zero, so native functions see a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static OdIdViewArc cast(Teigha.Core.OdRxObject pObj) {
    // Ownership rule: with an open transaction, an owning wrapper is given to the transaction and
    // a non-owning wrapper is returned; without one, the caller's wrapper owns the native object.
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr intPtr = TD_DbPINVOKE.OdIdViewArc_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdIdViewArc ret = null;
    if (mt != null)
    {
      mt.AddObject(((OdIdViewArc)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewArc), intPtr, true)));
      ret = ((OdIdViewArc)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewArc), intPtr, false));
    }
    else {
      ret = ((OdIdViewArc)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewArc), intPtr, true));
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
  public static Teigha.Core.OdRxClass desc() {
    // Wrapped with ownership false because the class descriptor is held on the native side.
    Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdIdViewArc_desc(), false));if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdIdViewArc_isA(swigCPtr), false));if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // The result of the protocol lookup is wrapped as OdRxObject without taking ownership.
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdIdViewArc_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static new OdIdViewArc createObject() {
    // Same transaction split as cast, applied to a newly created native arc.
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr intPtr = TD_DbPINVOKE.OdIdViewArc_createObject();
    OdIdViewArc ret = null;
    if (mt != null)
    {
      mt.AddObject(((OdIdViewArc)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewArc), intPtr, true)));
      ret = ((OdIdViewArc)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewArc), intPtr, false));
    }
    else {
      ret = ((OdIdViewArc)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewArc), intPtr, true));
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId vportId() {
    // The id comes back as a native pointer and is wrapped directly with new OdDbObjectId.
    // Ownership follows the transaction rule, so without a transaction the caller's id wrapper
    // owns the native copy.
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr intPtr = TD_DbPINVOKE.OdIdViewArc_vportId(swigCPtr);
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
    // Sends the id's native pointer across; a null id reaches native code as a zero pointer
    // because of getCPtr.
    TD_DbPINVOKE.OdIdViewArc_setVportId(swigCPtr, OdDbObjectId.getCPtr(id));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    // The native status integer is cast straight to OdResult.
    int ret = TD_DbPINVOKE.OdIdViewArc_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdIdViewArc_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool subWorldDraw(Teigha.Core.OdGiWorldDraw pWd) {
    // The native drawing result is returned as is.
    bool ret = TD_DbPINVOKE.OdIdViewArc_subWorldDraw(swigCPtr, Teigha.Core.OdGiWorldDraw.getCPtr(pWd));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void subViewportDraw(Teigha.Core.OdGiViewportDraw pViewportDraw) {
    // Per-viewport drawing is done entirely by the native call; only pending errors are checked
    // afterwards.
    TD_DbPINVOKE.OdIdViewArc_subViewportDraw(swigCPtr, Teigha.Core.OdGiViewportDraw.getCPtr(pViewportDraw));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  virtual public Teigha.Core.OdResult subExplode(Teigha.Core.OdRxObjectPtrArray entitySet) {
    // Native code fills entitySet with the pieces of the arc and returns an integer status, cast
    // here to OdResult.
    int ret = TD_DbPINVOKE.OdIdViewArc_subExplode(swigCPtr, Teigha.Core.OdRxObjectPtrArray.getCPtr(entitySet));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  protected static string getRealClassName(IntPtr ptr) {
    // Reads the class name from a raw pointer, so no wrapper is needed.
    string ret = TD_DbPINVOKE.OdIdViewArc_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Calls the inherited gripStatus with status; the other vb_ members return inherited values
  /// unchanged.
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

  /// <summary>
  /// Virtual forwarders such as this and vb_drawableType let a subclass replace the entry point
  /// without touching the inherited member.
  /// </summary>
  virtual public CollisionType vb_collisionType() {
      return this.collisionType();
  }

  public string vb_linetype() {
      return this.linetype();
  }

  public Teigha.Core.LineWeight vb_lineWeight() {
      return this.lineWeight();
  }

  virtual public Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
      return this.drawableType();
  }

  /// <summary>
  /// Arc-level native pointer used by every TD_DbPINVOKE call here; OdDbArc keeps its own upcast
  /// copy.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();
}

}
