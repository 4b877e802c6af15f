/*
 * Wraps a native fillet node. Besides the usual cast, class-descriptor and filer members, it
 * exposes the node's edge count and three arrays: start setbacks, end setbacks and radii. Every
 * call forwards swigCPtr to TD_DbPINVOKE and rethrows any exception the native code left pending.
 * The array getters wrap native arrays without taking ownership. The setters pass the caller's
 * array by its native pointer and return an OdResult status. Objects from cast and createObject
 * are split into an owning wrapper kept by an open memory transaction and a non-owning wrapper
 * returned to the caller.
 */
namespace Teigha.TD {


using System;
using System.Runtime.InteropServices;

public class OdDbShFillet : OdDbShHistoryNode {
  /// <summary>
  /// Pointer to the native object as this class. The base class receives the upcast pointer from
  /// the constructor instead.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbShFillet(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbShFillet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbShFillet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
  /// <summary>
  /// With a transaction open, the wrapper built with ownership true is registered with the
  /// transaction, and the caller gets a second, non-owning wrapper over the same pointer. Otherwise
  /// the returned wrapper owns it.
  /// </summary>
  public static OdDbShFillet cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbShFillet_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbShFillet ret = null;
    if(tr != null) {
      tr.AddObject(ret = (OdDbShFillet)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShFillet), cPtr, true));
      ret = (OdDbShFillet)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShFillet), cPtr, false);
    } else {
      ret = (OdDbShFillet)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShFillet), cPtr, true);
    }
    // Native failures are recorded rather than thrown. This rethrows them here, and the same check
    // follows every call below.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbShFillet_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbShFillet_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbShFillet_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Uses the same transaction ownership split as cast, applied to a newly created native fillet.
  /// </summary>
  public static OdDbShFillet createObject() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbShFillet_createObject();
    OdDbShFillet ret = null;
    if(tr != null) {
      tr.AddObject(ret = (OdDbShFillet)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShFillet), cPtr, true));
      ret = (OdDbShFillet)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShFillet), cPtr, false);
    } else {
      ret = (OdDbShFillet)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShFillet), cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The filer methods delegate to the native implementation. The in-methods return a status, and
  /// the out-methods report failure only through a pending exception.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbShFillet_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbShFillet_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbShFillet_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbShFillet_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Read from the native object on every call; nothing is cached in this wrapper.
  /// </summary>
  public int numEdges() {
    int ret = TD_DbPINVOKE.OdDbShFillet_numEdges(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Teigha.Core.OdGeDoubleArray getStartSetbacks() {
    // Wrapped with ownership false, so this wrapper is not responsible for freeing the native
    // array. The extrusion's direction() uses ownership true instead.
    Teigha.Core.OdGeDoubleArray ret = new Teigha.Core.OdGeDoubleArray(TD_DbPINVOKE.OdDbShFillet_getStartSetbacks(swigCPtr), false); if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Teigha.Core.OdGeDoubleArray getEndSetbacks() {
    Teigha.Core.OdGeDoubleArray ret = new Teigha.Core.OdGeDoubleArray(TD_DbPINVOKE.OdDbShFillet_getEndSetbacks(swigCPtr), false); if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Teigha.Core.OdGeDoubleArray getRadiuses() {
    Teigha.Core.OdGeDoubleArray ret = new Teigha.Core.OdGeDoubleArray(TD_DbPINVOKE.OdDbShFillet_getRadiuses(swigCPtr), false); if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Sends the array by its native pointer. Whatever the native side decides about its contents
  /// comes back as an OdResult, not an exception.
  /// </summary>
  public Teigha.Core.OdResult setStartSetbacks(Teigha.Core.OdGeDoubleArray arr) {
    int ret = TD_DbPINVOKE.OdDbShFillet_setStartSetbacks(swigCPtr, Teigha.Core.OdGeDoubleArray.getCPtr(arr));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public Teigha.Core.OdResult setEndSetbacks(Teigha.Core.OdGeDoubleArray arr) {
    int ret = TD_DbPINVOKE.OdDbShFillet_setEndSetbacks(swigCPtr, Teigha.Core.OdGeDoubleArray.getCPtr(arr));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public Teigha.Core.OdResult setRadiuses(Teigha.Core.OdGeDoubleArray arr) {
    int ret = TD_DbPINVOKE.OdDbShFillet_setRadiuses(swigCPtr, Teigha.Core.OdGeDoubleArray.getCPtr(arr));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Hides the base version with new and works from a raw pointer, so no instance is needed to call
  /// it.
  /// </summary>
  protected static new string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbShFillet_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Forwards to the inherited nodeId() and hides the base member of the same name.
  /// </summary>
  public new uint vb_nodeId() { return nodeId(); }

  /// <summary>
  /// new virtual starts a separate virtual slot, so overrides of the base vb_drawableType are not
  /// reached through this method.
  /// </summary>
  public new virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() { return drawableType(); }

}

}
