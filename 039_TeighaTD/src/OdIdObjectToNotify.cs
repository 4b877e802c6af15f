/*
 * Wraps a native OdIdObjectToNotify database object for managed code. Each method passes the
 * stored native pointer to a TD_DbPINVOKE entry point, wraps whatever comes back, and rethrows any
 * native error left pending as a managed exception. Calls that return a new object (cast,
 * createObject, decomposeForSave) check the current memory transaction to decide which wrapper
 * releases the native object. Filing, class lookup and protocol queries override OdDbObject
 * members, so code holding a base reference still reaches this class's native implementation.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdIdObjectToNotify : OdDbObject {
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdIdObjectToNotify(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdIdObjectToNotify_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdIdObjectToNotify obj) {
    // A null wrapper becomes a HandleRef over IntPtr.Zero, so native entry points receive a null
    // pointer instead of failing on a managed null.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static OdIdObjectToNotify cast(Teigha.Core.OdRxObject pObj) {
    // If a transaction is open, an owning wrapper is registered with it and a second, non-owning
    // wrapper over the same pointer is returned, so the transaction controls release. Without a
    // transaction, the returned wrapper owns the object.
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr intPtr = TD_DbPINVOKE.OdIdObjectToNotify_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdIdObjectToNotify ret = null;
    if (mt != null)
    {
      mt.AddObject(((OdIdObjectToNotify)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdObjectToNotify), intPtr, true)));
      ret = ((OdIdObjectToNotify)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdObjectToNotify), intPtr, false));
    }
    else {
      ret = ((OdIdObjectToNotify)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdObjectToNotify), intPtr, true));
    }
    // This check runs after wrapping, so a native failure becomes a managed exception and the
    // caller never receives the wrapper.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
  public static Teigha.Core.OdRxClass desc() {
    // The class descriptor is wrapped without ownership, so disposing the returned OdRxClass
    // leaves the native descriptor alone.
    Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdIdObjectToNotify_desc(), false));if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdIdObjectToNotify_isA(swigCPtr), false));if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdIdObjectToNotify_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static new OdIdObjectToNotify createObject() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr intPtr = TD_DbPINVOKE.OdIdObjectToNotify_createObject();
    OdIdObjectToNotify ret = null;
    if (mt != null)
    {
      mt.AddObject(((OdIdObjectToNotify)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdObjectToNotify), intPtr, true)));
      ret = ((OdIdObjectToNotify)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdObjectToNotify), intPtr, false));
    }
    else {
      ret = ((OdIdObjectToNotify)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdObjectToNotify), intPtr, true));
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    // The native status arrives as an int and is cast to OdResult unchanged, so its numeric codes
    // must line up with the enum.
    int ret = TD_DbPINVOKE.OdIdObjectToNotify_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdIdObjectToNotify_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override OdDbObject decomposeForSave(SaveType format, Teigha.Core.DwgVersion ver, OdDbObjectId replaceId, out bool exchangeXData) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // format and ver cross the boundary as plain ints, and exchangeXData is written by the native
    // side. The returned object follows the same transaction ownership rule as createObject.
    IntPtr intPtr = TD_DbPINVOKE.OdIdObjectToNotify_decomposeForSave(swigCPtr, (int)format, (int)ver, OdDbObjectId.getCPtr(replaceId), out exchangeXData);
    OdDbObject ret = null;
    if (mt != null)
    {
      mt.AddObject(((OdDbObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbObject), intPtr, true)));
      ret = ((OdDbObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbObject), intPtr, false));
    }
    else {
      ret = ((OdDbObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbObject), intPtr, true));
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  protected static string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdIdObjectToNotify_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Forwards to the inherited drawableType; because it is virtual, a subclass can replace this
  /// entry point.
  /// </summary>
  virtual public Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
      return this.drawableType();
  }

  /// <summary>
  /// Pointer at the OdIdObjectToNotify level that every native call in this class uses; the base
  /// class keeps its own upcast copy.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();
}

}
