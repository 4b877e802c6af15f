/*
 * Wraps a native linked-data object, exposing its name and description and its DWG and DXF field
 * input and output through P/Invoke calls on TD_DbPINVOKE. Each member passes swigCPtr to a native
 * entry point and then rethrows any SWIGPendingException the native side queued. cast and
 * createObject use the current MemoryTransaction to decide ownership: with a transaction, the
 * owning wrapper goes to the transaction and a non-owning one is returned. The name and
 * description accessors are virtual, and vb_name reaches name through that virtual call.
 */
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {

public class OdDbLinkedData : OdDbObject {
  /// <summary>
  /// Unconverted native pointer used by this class's own calls, while the base class holds the
  /// upcast form.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new Object();
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbLinkedData(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbLinkedData_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbLinkedData obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// With an active transaction, an owning wrapper (flag true) is registered through AddObject and
  /// a non-owning wrapper (flag false) over the same pointer is returned. Without one, the returned
  /// wrapper owns the pointer.
  /// </summary>
  public static OdDbLinkedData cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret = TD_DbPINVOKE.OdDbLinkedData_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbLinkedData result = null;
    if((object)mtr != null) {
        mtr.AddObject((IDisposable)(OdDbLinkedData)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinkedData), ret, true));
        result = (OdDbLinkedData)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinkedData), ret, false);
    } else {
        result = (OdDbLinkedData)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinkedData), ret, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return result;
  }

  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbLinkedData_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbLinkedData_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbLinkedData_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same ownership choice as cast, applied to a newly constructed native object.
  /// </summary>
  public static OdDbLinkedData createObject() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret = TD_DbPINVOKE.OdDbLinkedData_createObject();
    OdDbLinkedData result = null;
    if((object)mtr != null) {
        mtr.AddObject((IDisposable)(OdDbLinkedData)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinkedData), ret, true));
        result = (OdDbLinkedData)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinkedData), ret, false);
    } else {
        result = (OdDbLinkedData)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinkedData), ret, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return result;
  }

  /// <summary>
  /// Virtual, so a derived wrapper can override it; vb_name below dispatches through this override.
  /// </summary>
  public virtual string name() {
    string ret = TD_DbPINVOKE.OdDbLinkedData_name(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setName(string name) {
    TD_DbPINVOKE.OdDbLinkedData_setName(swigCPtr, name);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string description() {
    string ret = TD_DbPINVOKE.OdDbLinkedData_description(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDescription(string description) {
    TD_DbPINVOKE.OdDbLinkedData_setDescription(swigCPtr, description);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The int status from native code is cast straight to OdResult; a null filer becomes a zero
  /// pointer through getCPtr.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbLinkedData_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Returns nothing, so a native failure is reported only through the pending-exception check.
  /// </summary>
  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbLinkedData_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbLinkedData_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbLinkedData_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Static and pointer-based, so it queries the native class name without needing a wrapper
  /// instance.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbLinkedData_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// vb_name calls the virtual name, so any override is used; vb_drawableType simply forwards to
  /// the inherited drawableType.
  /// </summary>
  public virtual string vb_name() { return name(); }
  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() { return drawableType(); }

}

}
