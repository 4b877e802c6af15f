/*
 * Wraps a native block visibility grip. The instance holds a handle to its own pointer and passes
 * the upcast pointer to its base. Every method forwards to a TD_DbPINVOKE entry point and rethrows
 * any pending native exception afterwards. cast and createObject pick the native object's owner by
 * whether a memory transaction is current. Only the DXF filer methods and
 * setMemberOfCurrentVisibilitySet are overridden here, and the vb_ methods, including vb_location,
 * forward to inherited accessors.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdDbBlockVisibilityGrip : OdDbBlockGrip {
  /// <summary>
  /// Pointer typed as this class for this class's entry points; HandleRef keeps the wrapper alive
  /// during calls.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();
  
  /// <summary>
  /// The base receives the natively upcast pointer and the ownership flag unchanged.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbBlockVisibilityGrip(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbBlockVisibilityGrip_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper gives a zero handle, which native code receives as a null pointer.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbBlockVisibilityGrip obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Under a current memory transaction, an owning wrapper goes to the transaction and the caller
  /// receives a non-owning one over the same pointer. Otherwise the caller's wrapper owns it.
  /// </summary>
  public static OdDbBlockVisibilityGrip cast(OdRxObject pObj) {
    Teigha.Core.MemoryTransaction memoryTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr soutCPtr = TD_DbPINVOKE.OdDbBlockVisibilityGrip_cast(OdRxObject.getCPtr(pObj));
    OdDbBlockVisibilityGrip ret = null;
    if (memoryTransaction != null)
    {
        memoryTransaction.AddObject((OdDbBlockVisibilityGrip)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockVisibilityGrip), soutCPtr, true));
        ret = (OdDbBlockVisibilityGrip)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockVisibilityGrip), soutCPtr, false);
    }
    else
        ret = (OdDbBlockVisibilityGrip)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockVisibilityGrip), soutCPtr, true);
    // Because this check comes after wrapping, a throw can follow a wrapper's registration with
    // the transaction.
    if (TD_DbPINVOKE.SWIGPendingException.Pending)
      throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The descriptor wrapper is created without ownership.
  /// </summary>
  public static OdRxClass desc() {
    OdRxClass ret = (OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdRxClass ), TD_DbPINVOKE.OdDbBlockVisibilityGrip_desc(), false );
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override OdRxClass isA() {
    OdRxClass ret = (OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdRxClass ), TD_DbPINVOKE.OdDbBlockVisibilityGrip_isA(swigCPtr), false );
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The result for protocolClass is wrapped as OdRxObject without ownership.
  /// </summary>
  public override OdRxObject queryX(OdRxClass protocolClass) {
    OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdRxObject ), TD_DbPINVOKE.OdDbBlockVisibilityGrip_queryX(swigCPtr, OdRxClass.getCPtr(protocolClass)), false );
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same transaction ownership choice as cast, applied to a newly created native object.
  /// </summary>
  public static OdDbBlockVisibilityGrip createObject() {
    Teigha.Core.MemoryTransaction memoryTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr soutCPtr = TD_DbPINVOKE.OdDbBlockVisibilityGrip_createObject();
    OdDbBlockVisibilityGrip ret = null;
    if (memoryTransaction != null)
    {
        memoryTransaction.AddObject((OdDbBlockVisibilityGrip)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockVisibilityGrip), soutCPtr, true));
        ret = (OdDbBlockVisibilityGrip)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockVisibilityGrip), soutCPtr, false);
    }
    else
        ret = (OdDbBlockVisibilityGrip)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockVisibilityGrip), soutCPtr, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The int code is cast to OdResult unchecked.
  /// </summary>
  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbBlockVisibilityGrip_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockVisibilityGrip_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The flag is sent to native code as is; any failure surfaces as a pending exception.
  /// </summary>
  public override void setMemberOfCurrentVisibilitySet(bool arg0) {
    TD_DbPINVOKE.OdDbBlockVisibilityGrip_setMemberOfCurrentVisibilitySet(swigCPtr, arg0);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Static, taking a raw pointer, and hiding the base version through new.
  /// </summary>
  protected static new string getRealClassName(IntPtr ptr)
  {
    string ret = TD_DbPINVOKE.OdDbBlockVisibilityGrip_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The vb_ methods forward without other work; vb_location and vb_nodeId are not virtual.
  /// </summary>
  public virtual string vb_name() {
    return name();
  }

  public Teigha.Core.OdGePoint3d vb_location() {
    return location();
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
