/*
 * Wraps a native view-representation image entity, derived from OdDbEntity, and exposes its centre
 * point, height, width and the id of its owner viewport. Each accessor makes one TD_DbPINVOKE call
 * and then rethrows any exception the native side left pending. Some returned values are wrapped
 * without owning native memory, as with the centre point. Others follow the transaction rule of
 * cast and createObject: an open MemoryTransaction keeps the owning wrapper and the caller gets a
 * non-owning one. The vb_ members forward to inherited entity properties.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdDbViewRepImage : OdDbEntity {
  /// <summary>
  /// This class's own native pointer, kept apart from the upcast pointer that OdDbEntity holds.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbViewRepImage(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbViewRepImage_SWIGUpcast(cPtr), cMemoryOwn) {
    // OdDbEntity receives the upcast pointer, while this class stores the original pointer.
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbViewRepImage obj) {
    // A null wrapper maps to a zero pointer for native calls.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static OdDbViewRepImage cast(Teigha.Core.OdRxObject pObj) {
    global::Teigha.Core.MemoryTransaction memoryTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbViewRepImage_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbViewRepImage ret;
    // With a transaction, the owning wrapper is handed to the transaction and the caller gets a
    // non-owning one. Otherwise the caller's wrapper owns the native object.
    if (memoryTransaction != null)
    {
      memoryTransaction.AddObject((IDisposable)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepImage), cPtr, true));
      ret = (OdDbViewRepImage)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepImage), cPtr, false);
    }
    else
      ret = (OdDbViewRepImage)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepImage), cPtr, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public new static Teigha.Core.OdRxClass desc() {
    // The class descriptor is wrapped without ownership.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewRepImage_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewRepImage_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // The extension found for protocolClass is wrapped non-owning.
    Teigha.Core.OdRxObject ret = (Teigha.Core.OdRxObject)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbViewRepImage_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public new static OdDbViewRepImage createObject() {
    global::Teigha.Core.MemoryTransaction memoryTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // Creates a new native image entity and applies the same ownership split as cast.
    IntPtr cPtr = TD_DbPINVOKE.OdDbViewRepImage_createObject();
    OdDbViewRepImage ret;
    if (memoryTransaction != null)
    {
      memoryTransaction.AddObject((IDisposable)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepImage), cPtr, true));
      ret = (OdDbViewRepImage)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepImage), cPtr, false);
    }
    else
      ret = (OdDbViewRepImage)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepImage), cPtr, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Teigha.Core.OdGePoint3d centerPoint() {
    // The point wrapper is created non-owning over the pointer the native call returns.
    Teigha.Core.OdGePoint3d ret = new Teigha.Core.OdGePoint3d(TD_DbPINVOKE.OdDbViewRepImage_centerPoint(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setCenterPoint(Teigha.Core.OdGePoint3d arg0) {
    // Only the point's native pointer is passed on.
    TD_DbPINVOKE.OdDbViewRepImage_setCenterPoint(swigCPtr, Teigha.Core.OdGePoint3d.getCPtr(arg0));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public double getHeight() {
    double ret = TD_DbPINVOKE.OdDbViewRepImage_getHeight(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setHeight(double arg0) {
    // The height is passed through unchanged; this side makes no range check, so a zero or
    // negative value reaches native code as given.
    TD_DbPINVOKE.OdDbViewRepImage_setHeight(swigCPtr, arg0);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public double getWidth() {
    double ret = TD_DbPINVOKE.OdDbViewRepImage_getWidth(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setWidth(double arg0) {
    // The width, like the height, goes to native code with no check here.
    TD_DbPINVOKE.OdDbViewRepImage_setWidth(swigCPtr, arg0);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public OdDbObjectId ownerViewportId() {
    global::Teigha.Core.MemoryTransaction memoryTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbViewRepImage_ownerViewportId(swigCPtr);
    OdDbObjectId ret;
    // Object ids follow the same ownership split: the transaction gets the owning OdDbObjectId,
    // and the caller gets a non-owning one over the same pointer.
    if (memoryTransaction != null)
    {
      memoryTransaction.AddObject((IDisposable)new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else
      ret = new OdDbObjectId(cPtr, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setOwnerViewportId(OdDbObjectId arg0) {
    // Passes the id's native pointer so the native entity records its owner viewport.
    TD_DbPINVOKE.OdDbViewRepImage_setOwnerViewportId(swigCPtr, OdDbObjectId.getCPtr(arg0));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  protected new static string getRealClassName(IntPtr ptr) {
    // Uses this class's native name lookup for the given pointer, hiding the base version.
    string ret = TD_DbPINVOKE.OdDbViewRepImage_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void vb_gripStatus(Teigha.Core.GripStat status) {
    // Forwards the grip status to the inherited gripStatus and returns nothing.
    gripStatus(status);
  }

  public Visibility vb_visibility() {
    // This and the following vb_ members return the inherited visibility, material, collision
    // type, linetype and line weight unchanged.
    return visibility();
  }

  public string vb_material() {
    return material();
  }

  /// <summary>
  /// Declared virtual, unlike its neighbours, so a derived wrapper can replace the collision type
  /// it reports.
  /// </summary>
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
    // Exposes the inherited drawableType through a virtual member.
    return drawableType();
  }

}

}
