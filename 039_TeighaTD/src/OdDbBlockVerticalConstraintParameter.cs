/*
 * Wraps a native vertical constraint block parameter. The instance keeps a handle to its own
 * native pointer while its base holds the upcast one. Every method forwards to a TD_DbPINVOKE
 * entry point and then rethrows any exception the native side left pending. cast and createObject
 * choose ownership of the native object by whether a memory transaction is current, the DWG and
 * DXF filer overrides return native codes as OdResult, and the vb_ methods forward to inherited
 * accessors.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdDbBlockVerticalConstraintParameter : OdDbBlockLinearConstraintParameter {
  /// <summary>
  /// Native pointer typed as this class, used by this class's entry points; the base keeps the
  /// upcast pointer. HandleRef keeps the wrapper reachable during native calls.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();
  
  /// <summary>
  /// The native upcast converts the pointer before the base stores it, and the ownership flag is
  /// passed on unchanged.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbBlockVerticalConstraintParameter(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbBlockVerticalConstraintParameter_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper becomes a zero handle, so native code receives a null pointer.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbBlockVerticalConstraintParameter obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// With a current memory transaction, a wrapper created with ownership true goes to the
  /// transaction and the caller receives a second wrapper over the same pointer with ownership
  /// false. Without a transaction, the caller's wrapper owns the object.
  /// </summary>
  public static OdDbBlockVerticalConstraintParameter cast(OdRxObject pObj) {
    Teigha.Core.MemoryTransaction memoryTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr soutCPtr = TD_DbPINVOKE.OdDbBlockVerticalConstraintParameter_cast(OdRxObject.getCPtr(pObj));
    OdDbBlockVerticalConstraintParameter ret = null;
    if (memoryTransaction != null)
    {
        memoryTransaction.AddObject((OdDbBlockVerticalConstraintParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockVerticalConstraintParameter), soutCPtr, true));
        ret = (OdDbBlockVerticalConstraintParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockVerticalConstraintParameter), soutCPtr, false);
    }
    else
        ret = (OdDbBlockVerticalConstraintParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockVerticalConstraintParameter), soutCPtr, true);
    // The check follows wrapping, so a throw here can happen after a wrapper has already joined
    // the transaction.
    if (TD_DbPINVOKE.SWIGPendingException.Pending)
      throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The descriptor is wrapped with ownership false, so this wrapper never takes ownership of it.
  /// </summary>
  public static OdRxClass desc() {
    OdRxClass ret = (OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdRxClass ), TD_DbPINVOKE.OdDbBlockVerticalConstraintParameter_desc(), false );
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override OdRxClass isA() {
    OdRxClass ret = (OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdRxClass ), TD_DbPINVOKE.OdDbBlockVerticalConstraintParameter_isA(swigCPtr), false );
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native result for protocolClass is wrapped as OdRxObject with ownership false.
  /// </summary>
  public override OdRxObject queryX(OdRxClass protocolClass) {
    OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdRxObject ), TD_DbPINVOKE.OdDbBlockVerticalConstraintParameter_queryX(swigCPtr, OdRxClass.getCPtr(protocolClass)), false );
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Uses the same ownership choice as cast, applied to a newly created native object.
  /// </summary>
  public static OdDbBlockVerticalConstraintParameter createObject() {
    Teigha.Core.MemoryTransaction memoryTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr soutCPtr = TD_DbPINVOKE.OdDbBlockVerticalConstraintParameter_createObject();
    OdDbBlockVerticalConstraintParameter ret = null;
    if (memoryTransaction != null)
    {
        memoryTransaction.AddObject((OdDbBlockVerticalConstraintParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockVerticalConstraintParameter), soutCPtr, true));
        ret = (OdDbBlockVerticalConstraintParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockVerticalConstraintParameter), soutCPtr, false);
    }
    else
        ret = (OdDbBlockVerticalConstraintParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockVerticalConstraintParameter), soutCPtr, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The int result is cast to OdResult unchecked, so an unknown code keeps its number.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbBlockVerticalConstraintParameter_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// There is no return code; failures show up only as a pending exception.
  /// </summary>
  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockVerticalConstraintParameter_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same unchecked int-to-OdResult conversion as the DWG read.
  /// </summary>
  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbBlockVerticalConstraintParameter_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockVerticalConstraintParameter_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Static and keyed by a raw pointer, so no wrapper is needed to get the name; it hides the base
  /// method through new.
  /// </summary>
  protected static new string getRealClassName(IntPtr ptr)
  {
    string ret = TD_DbPINVOKE.OdDbBlockVerticalConstraintParameter_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The vb_ methods only forward to inherited accessors; vb_nodeId is not virtual.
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
