/*
 * Wraps a native 3D polyline vertex for .NET. Each method passes the stored native handle to a
 * matching TD_DbPINVOKE entry point, converts the result, and rethrows any exception the native
 * call left pending in TD_DbPINVOKE.SWIGPendingException. The factory methods cast and
 * createObject decide who owns the native object by checking whether a MemoryManager transaction
 * is active. The vb_ methods simply forward to accessors on this class or its base.
 */
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
public class OdDb3dPolylineVertex : OdDbVertex {
  /// <summary>
  /// Native pointer for this class's own calls. As a HandleRef it keeps this wrapper reachable
  /// until each P/Invoke call returns.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDb3dPolylineVertex(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDb3dPolylineVertex_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDb3dPolylineVertex obj) {
    // A null wrapper maps to a zero handle, so native calls receive a null pointer instead of the
    // managed side throwing.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static new OdDb3dPolylineVertex cast(Teigha.Core.OdRxObject pObj) {
    // If a transaction is current, the native object's lifetime is tied to that transaction
    // instead of to the returned wrapper.
    Teigha.Core.MemoryTransaction mmTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDb3dPolylineVertex_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDb3dPolylineVertex ret = null;
    if(mmTransaction != null) {
      // Two wrappers share cPtr here. The owning one goes to the transaction and the returned one
      // does not own, so the native object is released when the transaction ends, not when the
      // caller's wrapper is collected.
      mmTransaction.AddObject((OdDb3dPolylineVertex)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDb3dPolylineVertex), cPtr, true));
      ret = (OdDb3dPolylineVertex)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDb3dPolylineVertex), cPtr, false);
    }
    else {
      // With no transaction, the returned wrapper owns the native object outright.
      ret = (OdDb3dPolylineVertex)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDb3dPolylineVertex), cPtr, true);
    }
    // The pending-exception check runs after the wrapper is built, so a native failure still
    // surfaces as a managed exception before the result is returned.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static new Teigha.Core.OdRxClass desc() {
    // The class descriptor is wrapped with ownership false, so disposing this wrapper never frees
    // the native descriptor.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDb3dPolylineVertex_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDb3dPolylineVertex_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // The queried protocol object is also wrapped as non-owning.
    Teigha.Core.OdRxObject ret = (Teigha.Core.OdRxObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDb3dPolylineVertex_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Ownership here follows the same transaction rule as cast.
  /// </summary>
  public static new OdDb3dPolylineVertex createObject() {
    Teigha.Core.MemoryTransaction mmTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDb3dPolylineVertex_createObject();
    OdDb3dPolylineVertex ret = null;
    if(mmTransaction != null) {
      mmTransaction.AddObject((OdDb3dPolylineVertex)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDb3dPolylineVertex), cPtr, true));
      ret = (OdDb3dPolylineVertex)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDb3dPolylineVertex), cPtr, false);
    }
    else {
      ret = (OdDb3dPolylineVertex)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDb3dPolylineVertex), cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Vertex3dType vertexType() {
    // The native int is cast straight to Vertex3dType, so an out-of-range value passes through
    // unchecked.
    Vertex3dType ret = (Vertex3dType)TD_DbPINVOKE.OdDb3dPolylineVertex_vertexType(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setVertexType(Vertex3dType vertexType) {
    TD_DbPINVOKE.OdDb3dPolylineVertex_setVertexType(swigCPtr, (int)vertexType);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public new Teigha.Core.OdGePoint3d position() {
    // The point comes back as a new wrapper that owns its native copy. The new modifier hides the
    // base position, so the method that runs depends on the static type of the reference.
    Teigha.Core.OdGePoint3d ret = new Teigha.Core.OdGePoint3d(TD_DbPINVOKE.OdDb3dPolylineVertex_position(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public new void setPosition(Teigha.Core.OdGePoint3d position) {
    // Only the raw pointer of the point is passed, so the caller's point object must stay alive
    // until this call returns.
    TD_DbPINVOKE.OdDb3dPolylineVertex_setPosition(swigCPtr, Teigha.Core.OdGePoint3d.getCPtr(position).Handle);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    // The native status code is returned cast to OdResult rather than thrown, so callers must
    // check it themselves.
    Teigha.Core.OdResult ret = (Teigha.Core.OdResult)TD_DbPINVOKE.OdDb3dPolylineVertex_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDb3dPolylineVertex_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields_R12(OdDbDxfFiler pFiler) {
    Teigha.Core.OdResult ret = (Teigha.Core.OdResult)TD_DbPINVOKE.OdDb3dPolylineVertex_dxfInFields_R12(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void dxfOutFields_R12(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDb3dPolylineVertex_dxfOutFields_R12(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  protected static new string getRealClassName(IntPtr ptr) {
    // A static method that takes a raw pointer, so it can query the native class name without
    // needing a wrapper instance.
    string ret = TD_DbPINVOKE.OdDb3dPolylineVertex_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
  /// <summary>
  /// The vb_ methods forward without adding logic. vb_position reaches this class's hiding
  /// position, not the base version.
  /// </summary>
  public Teigha.Core.OdGePoint3d vb_position() {
    return position();
  }
  public void vb_gripStatus(Teigha.Core.GripStat status) {
    gripStatus(status);
  }
  public Visibility vb_visibility() {
    return visibility();
  }
  public string vb_material() {
    return material();
  }

public
  virtual CollisionType vb_collisionType() {
    return collisionType();
  }

  public string vb_linetype() {
    return linetype();
  }

  public Teigha.Core.LineWeight vb_lineWeight() {
    return lineWeight();
  }

public
  virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
    return drawableType();
  }

}
}
