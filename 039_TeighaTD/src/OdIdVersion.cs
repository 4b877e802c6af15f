/*
 * Exposes a native OdIdVersion database object to managed callers through thin wrappers over
 * TD_DbPINVOKE. Each call sends swigCPtr across, wraps any returned pointer, and then turns a
 * pending native error into a thrown exception. cast, createObject and decomposeForSave all follow
 * one ownership rule: an open memory transaction keeps the owning wrapper and the caller gets a
 * non-owning one. The remaining members override OdDbObject behaviour for class identity, protocol
 * queries and DWG filing.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdIdVersion : OdDbObject {
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdIdVersion(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdIdVersion_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdIdVersion obj) {
    // Returns a zero-pointer HandleRef for null, so passing no object reaches native code as a
    // null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static OdIdVersion cast(Teigha.Core.OdRxObject pObj) {
    // The cast is done natively. With a transaction, two wrappers share intPtr: the owning one is
    // handed to the transaction and the non-owning one is returned. This avoids a double release.
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr intPtr = TD_DbPINVOKE.OdIdVersion_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdIdVersion ret = null;
    if (mt != null)
    {
      mt.AddObject(((OdIdVersion)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdVersion), intPtr, true)));
      ret = ((OdIdVersion)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdVersion), intPtr, false));
    }
    else {
      ret = ((OdIdVersion)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdVersion), intPtr, true));
    }
    // Native errors are recorded rather than thrown, so each wrapper must check for them here
    // before returning.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
  public static Teigha.Core.OdRxClass desc() {
    // The descriptor belongs to native code and is wrapped with ownership false.
    Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdIdVersion_desc(), false));if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdIdVersion_isA(swigCPtr), false));if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // The result of the protocol query for protocolClass is wrapped as a plain OdRxObject without
    // ownership.
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdIdVersion_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static new OdIdVersion createObject() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr intPtr = TD_DbPINVOKE.OdIdVersion_createObject();
    OdIdVersion ret = null;
    if (mt != null)
    {
      mt.AddObject(((OdIdVersion)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdVersion), intPtr, true)));
      ret = ((OdIdVersion)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdVersion), intPtr, false));
    }
    else {
      ret = ((OdIdVersion)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdVersion), intPtr, true));
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    // Reads fields from the filer natively and converts the integer status to OdResult without
    // mapping.
    int ret = TD_DbPINVOKE.OdIdVersion_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdIdVersion_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override OdDbObject decomposeForSave(SaveType format, Teigha.Core.DwgVersion ver, OdDbObjectId replaceId, out bool exchangeXData) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // The enum arguments are passed as their integer values. Ownership of the returned object
    // depends on whether a memory transaction is open.
    IntPtr intPtr = TD_DbPINVOKE.OdIdVersion_decomposeForSave(swigCPtr, (int)format, (int)ver, OdDbObjectId.getCPtr(replaceId), out exchangeXData);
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
    // Static and protected: it works from a raw pointer, with no wrapper instance needed.
    string ret = TD_DbPINVOKE.OdIdVersion_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  virtual public Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
      return this.drawableType();
  }

  /// <summary>
  /// Native pointer typed as OdIdVersion, used by this class's entry points; the base class holds a
  /// separately upcast copy.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();
}

}
