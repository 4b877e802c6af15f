/*
 * Wraps a native block array action object for managed callers. Each member passes the stored
 * native handle to a TD_DbPINVOKE entry point, then checks for a queued native exception and
 * rethrows it before returning. The factory members cast and createObject look at the current
 * memory transaction to decide which of the wrappers built over the new pointer gets the ownership
 * flag. The filer overrides hand a DWG or DXF filer's native pointer to native code and pass back
 * its status, and the vb_ members forward to accessors this class does not define.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdDbBlockArrayAction : OdDbBlockAction {
  /// <summary>
  /// Native pointer for this class level, kept apart from the converted pointer the base
  /// constructor receives; as a HandleRef it keeps this wrapper reachable while a platform call is
  /// using the pointer.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();
  
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbBlockArrayAction(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbBlockArrayAction_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static new HandleRef getCPtr(OdDbBlockArrayAction obj) {
    // A null wrapper maps to a zero pointer, so native entry points receive a null object instead
    // of this method failing on obj.swigCPtr.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static new OdDbBlockArrayAction cast(Teigha.Core.OdRxObject pObj) {
    // Read before the native call. With a transaction, two wrappers share cPtr: the one built with
    // true goes to the transaction and the caller gets one built with false. Without a
    // transaction, the returned wrapper is built with true.
    Teigha.Core.MemoryTransaction temp = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbBlockArrayAction_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbBlockArrayAction ret = null;
    if(temp != null) {
      temp.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockArrayAction), cPtr, true) as OdDbBlockArrayAction);
      ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockArrayAction), cPtr, false) as OdDbBlockArrayAction;
    } else {
      ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockArrayAction), cPtr, true) as OdDbBlockArrayAction;
    }
    // The wrappers are built before this check, so when a queued exception is rethrown the
    // transaction may already hold one of them.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static new Teigha.Core.OdRxClass desc() {
    // Class descriptors are wrapped with false and are never registered with a transaction,
    // whatever transaction is current.
    Teigha.Core.OdRxClass ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbBlockArrayAction_desc(), false) as Teigha.Core.OdRxClass;
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbBlockArrayAction_isA(swigCPtr), false) as Teigha.Core.OdRxClass;
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // Whatever protocol class is asked for, the result is typed as OdRxObject and wrapped with
    // false.
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbBlockArrayAction_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false) as Teigha.Core.OdRxObject;
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static OdDbBlockArrayAction createObject() {
    Teigha.Core.MemoryTransaction temp = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // Same transaction handling as cast, but the pointer comes from a newly created native object
    // instead of a conversion of an existing one.
    IntPtr cPtr = TD_DbPINVOKE.OdDbBlockArrayAction_createObject();
    OdDbBlockArrayAction ret = null;
    if(temp != null) {
      temp.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockArrayAction), cPtr, true) as OdDbBlockArrayAction);
      ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockArrayAction), cPtr, false) as OdDbBlockArrayAction;
    } else {
      ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockArrayAction), cPtr, true) as OdDbBlockArrayAction;
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbBlockArrayAction_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    // The native int status is cast straight to OdResult with no range check.
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockArrayAction_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbBlockArrayAction_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockArrayAction_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Static and taking a raw pointer, so it can be asked before any wrapper exists; new hides the
  /// base version only for calls made through this type.
  /// </summary>
  protected static new string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbBlockArrayAction_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each vb_ member returns the matching inherited call unchanged; vb_nodeId below is the one
  /// declared without virtual.
  /// </summary>
  public virtual string vb_name() {
    return name();
  }

  public virtual OdDbBlockElement.HistoryCompression vb_historyCompression() {
    return historyCompression();
  }

  public uint vb_nodeId() {
    return nodeId();
  }

  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
    return drawableType();
  }

}
}
