/*
 * Wraps a native block-reference object so managed code can create it, cast to it, read and set
 * its viewport id, file it in and out, draw, explode and decompose it for saving. Each method
 * hands the stored native pointer to a matching TD_DbPINVOKE entry point, then rethrows any
 * exception the native side left pending. Methods returning a new native-backed object check the
 * current memory transaction to decide which wrapper carries the ownership flag.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdIdBlockReference : OdDbBlockReference {
  /// <summary>
  /// Native pointer for this class level. The base class holds its own upcast pointer; every
  /// instance call in this class passes this handle.
  /// </summary>
  private HandleRef swigCPtr;
  private readonly Object locker = new Object();

  /// <summary>
  /// Wraps an existing native pointer. The base receives the address converted by
  /// OdIdBlockReference_SWIGUpcast, this class keeps the unconverted one, and cMemoryOwn goes to
  /// the base unchanged.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdIdBlockReference(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdIdBlockReference_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper yields a handle around IntPtr.Zero instead of throwing, so a null argument
  /// reaches native code as a zero pointer.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public new static HandleRef getCPtr(OdIdBlockReference obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static OdIdBlockReference cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdIdBlockReference_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    Teigha.TD.OdIdBlockReference ret = null;
    // With a transaction active, two wrappers share one native pointer. The one registered through
    // AddObject is created with true and the returned one with false, so the transaction rather
    // than the caller holds the flagged wrapper. With no transaction, the returned wrapper gets
    // true.
    if (mtr != null) {
      mtr.AddObject((System.IDisposable)((Teigha.TD.OdIdBlockReference)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.TD.OdIdBlockReference), cPtr, true)));
      ret = (Teigha.TD.OdIdBlockReference)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.TD.OdIdBlockReference), cPtr, false);
    }
    else {
      ret = (Teigha.TD.OdIdBlockReference)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.TD.OdIdBlockReference), cPtr, true);
    }
    // Native failures are recorded as pending rather than thrown across the call. This check turns
    // them into a managed throw after the wrapper is built, so a failed call does not return
    // normally.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The descriptor is wrapped with the flag false and is not registered with any transaction.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdIdBlockReference_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdIdBlockReference_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The result is wrapped as a plain OdRxObject with the flag false, so callers must cast it to
  /// the protocol type themselves.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdIdBlockReference_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static OdIdBlockReference createObject() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdIdBlockReference_createObject();
    Teigha.TD.OdIdBlockReference ret = null;
    if (mtr != null) {
      mtr.AddObject((System.IDisposable)((Teigha.TD.OdIdBlockReference)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.TD.OdIdBlockReference), cPtr, true)));
      ret = (Teigha.TD.OdIdBlockReference)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.TD.OdIdBlockReference), cPtr, false);
    }
    else {
      ret = (Teigha.TD.OdIdBlockReference)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.TD.OdIdBlockReference), cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The id wrappers are built with new rather than the factory, but follow the same split as cast:
  /// a flagged copy goes to the transaction and an unflagged copy is returned.
  /// </summary>
  public OdDbObjectId vportId() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdIdBlockReference_vportId(swigCPtr);
    Teigha.TD.OdDbObjectId ret = null;
    if (mtr != null) {
      mtr.AddObject(new Teigha.TD.OdDbObjectId(cPtr, true));
      ret = new Teigha.TD.OdDbObjectId(cPtr, false);
    }
    else {
      ret = new Teigha.TD.OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setVportId(OdDbObjectId id) {
    TD_DbPINVOKE.OdIdBlockReference_setVportId(swigCPtr, OdDbObjectId.getCPtr(id));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The native status int is cast straight to OdResult, so whatever code comes back is returned as
  /// that enum value.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdIdBlockReference_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Nothing is returned here, so failures surface only through the pending-exception check.
  /// </summary>
  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdIdBlockReference_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool subWorldDraw(Teigha.Core.OdGiWorldDraw pWd) {
    bool ret = TD_DbPINVOKE.OdIdBlockReference_subWorldDraw(swigCPtr, Teigha.Core.OdGiWorldDraw.getCPtr(pWd));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void subViewportDraw(Teigha.Core.OdGiViewportDraw pViewportDraw) {
    TD_DbPINVOKE.OdIdBlockReference_subViewportDraw(swigCPtr, Teigha.Core.OdGiViewportDraw.getCPtr(pViewportDraw));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Native code fills entitySet in place; the int status is cast to OdResult.
  /// </summary>
  public override Teigha.Core.OdResult subExplode(Teigha.Core.OdRxObjectPtrArray entitySet) {
    int ret = TD_DbPINVOKE.OdIdBlockReference_subExplode(swigCPtr, Teigha.Core.OdRxObjectPtrArray.getCPtr(entitySet));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override Teigha.Core.OdResult explodeGeometryToBlock(OdDbBlockTableRecord pBlockRecord, OdDbObjectIdArray ids) {
    int ret = TD_DbPINVOKE.OdIdBlockReference_explodeGeometryToBlock(swigCPtr, OdDbBlockTableRecord.getCPtr(pBlockRecord), OdDbObjectIdArray.getCPtr(ids));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// The native call fills exchangeXData through the out parameter, and format and ver cross as
  /// their int values. The returned object is wrapped as OdDbObject under the same transaction
  /// rules as cast.
  /// </summary>
  public override OdDbObject decomposeForSave(SaveType format, Teigha.Core.DwgVersion ver, OdDbObjectId replaceId, out bool exchangeXData) {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdIdBlockReference_decomposeForSave(swigCPtr, (int)format, (int)ver, OdDbObjectId.getCPtr(replaceId), out exchangeXData);
    Teigha.TD.OdDbObject ret = null;
    if (mtr != null) {
      mtr.AddObject((System.IDisposable)((Teigha.TD.OdDbObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.TD.OdDbObject), cPtr, true)));
      ret = (Teigha.TD.OdDbObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.TD.OdDbObject), cPtr, false);
    }
    else {
      ret = (Teigha.TD.OdDbObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.TD.OdDbObject), cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  protected static new String getRealClassName(IntPtr ptr) {
    String ret = TD_DbPINVOKE.OdIdBlockReference_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each vb_ method below calls the inherited member of the same name without the prefix and adds
  /// no logic. The virtual ones can be overridden apart from the members they call.
  /// </summary>
  public virtual Teigha.Core.OdGePoint3d vb_position()
  {
      return position();
  }
  public void vb_gripStatus(Teigha.Core.GripStat status)
  {
      gripStatus(status);
  }
  public Visibility vb_visibility()
  {
      return visibility();
  }
  public double vb_rotation()
  {
      return rotation();
  }
  public string vb_material()
  {
      return material();
  }
  public virtual CollisionType vb_collisionType()
  {
      return collisionType();
  }
  public string vb_linetype()
  {
      return linetype();
  }
  public Teigha.Core.LineWeight vb_lineWeight()
  {
      return lineWeight();
  }
  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType()
  {
      return drawableType();
  }
}
}
