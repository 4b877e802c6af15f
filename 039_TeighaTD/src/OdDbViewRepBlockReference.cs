/*
 * Wraps a native block reference tied to a drawing view, reached through TD_DbPINVOKE with the
 * same pattern as OdDbViewRep. Each call passes the raw pointer in swigCPtr and then rethrows any
 * recorded SWIGPendingException. It overrides position, geometric extents, GS-marker lookup and
 * DWG/DXF filing, so virtual calls made through an OdDbBlockReference reach the view-specific
 * native code. cast, createObject and ownerViewportId register an owning wrapper with an open
 * MemoryTransaction and return a non-owning one, or return an owning wrapper when no transaction
 * is open.
 */
namespace Teigha.TD {
using System;
using System.Runtime.InteropServices;

public class OdDbViewRepBlockReference : OdDbBlockReference {
  /// <summary>
  /// Raw native pointer for this class; the base receives the upcast pointer, while every entry
  /// point here uses this handle.
  /// </summary>
  private HandleRef swigCPtr;

private object locker = new object();
  /// <summary>
  /// cMemoryOwn goes to the base and decides whether this wrapper frees the native object.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbViewRepBlockReference(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbViewRepBlockReference_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle; otherwise the stored handle is returned.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbViewRepBlockReference obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The native side does the downcast; with a transaction open, the owning wrapper stays with the
  /// transaction and the returned one does not free the object.
  /// </summary>
  public static new OdDbViewRepBlockReference cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction txn = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbViewRepBlockReference_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbViewRepBlockReference ret = null;
    if (txn != null) {
      txn.AddObject((OdDbViewRepBlockReference)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepBlockReference), cPtr, true));
      ret = (OdDbViewRepBlockReference)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepBlockReference), cPtr, false);
    } else {
      ret = (OdDbViewRepBlockReference)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepBlockReference), cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Wrapped without ownership, so the descriptor is never freed through this wrapper.
  /// </summary>
  public static new Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewRepBlockReference_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewRepBlockReference_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The result is typed as plain OdRxObject and is not owned by the wrapper.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbViewRepBlockReference_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same ownership split as cast, for a newly created native object.
  /// </summary>
  public static new OdDbViewRepBlockReference createObject() {
    Teigha.Core.MemoryTransaction txn = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbViewRepBlockReference_createObject();
    OdDbViewRepBlockReference ret = null;
    if (txn != null) {
      txn.AddObject((OdDbViewRepBlockReference)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepBlockReference), cPtr, true));
      ret = (OdDbViewRepBlockReference)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepBlockReference), cPtr, false);
    } else {
      ret = (OdDbViewRepBlockReference)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepBlockReference), cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The id goes to native code by its handle; ownerViewportId reads it back as a fresh id wrapper.
  /// </summary>
  public void setOwnerViewportId(OdDbObjectId viewportId) {
    TD_DbPINVOKE.OdDbViewRepBlockReference_setOwnerViewportId(swigCPtr, OdDbObjectId.getCPtr(viewportId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Ownership split: an owning id joins the open transaction and a non-owning wrapper over the
  /// same pointer is returned.
  /// </summary>
  public OdDbObjectId ownerViewportId() {
    Teigha.Core.MemoryTransaction txn = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbViewRepBlockReference_ownerViewportId(swigCPtr);
    OdDbObjectId ret = null;
    if (txn != null) {
      txn.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    } else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The returned point owns its native memory (true); vb_position below forwards here.
  /// </summary>
  public override Teigha.Core.OdGePoint3d position() {
    Teigha.Core.OdGePoint3d ret = new Teigha.Core.OdGePoint3d(TD_DbPINVOKE.OdDbViewRepBlockReference_position(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// extents is handed over by its handle, and the native status is returned as OdResult.
  /// </summary>
  public override Teigha.Core.OdResult subGetGeomExtents(Teigha.Core.OdGeExtents3d extents) {
    int ret = TD_DbPINVOKE.OdDbViewRepBlockReference_subGetGeomExtents(swigCPtr, Teigha.Core.OdGeExtents3d.getCPtr(extents));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override Teigha.Core.OdResult subGetGsMarkersAtSubentPath(OdDbFullSubentPath subPath, Teigha.Core.OdGsMarkerArray gsMarkers) {
    int ret = TD_DbPINVOKE.OdDbViewRepBlockReference_subGetGsMarkersAtSubentPath(swigCPtr, OdDbFullSubentPath.getCPtr(subPath), Teigha.Core.OdGsMarkerArray.getCPtr(gsMarkers));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// The read members return a status, while their write counterparts return nothing, so a write
  /// error can only reach the caller through the pending-exception check.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbViewRepBlockReference_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbViewRepBlockReference_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbViewRepBlockReference_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbViewRepBlockReference_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Static and taking a raw pointer, so it can report the native class name without a wrapper for
  /// that pointer.
  /// </summary>
  protected static string getRealClassName(global::System.IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbViewRepBlockReference_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Overrides the base vb_position and routes to this class's position override.
  /// </summary>
  public override Teigha.Core.OdGePoint3d vb_position() {
    return position();
  }

  /// <summary>
  /// The remaining vb_ members forward to inherited members and return their results unchanged.
  /// </summary>
  public void vb_gripStatus(Teigha.Core.GripStat status) {
    gripStatus(status);
  }

  public Visibility vb_visibility() {
    return visibility();
  }

  public double vb_rotation() {
    return rotation();
  }

  public string vb_material() {
    return material();
  }

  public virtual CollisionType vb_collisionType() {
    return collisionType();
  }

  public string vb_linetype() {
    return linetype();
  }

  public Teigha.Core.LineWeight vb_lineWeight() {
    return lineWeight();
  }

  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
    return drawableType();
  }

}

}
