/*
 * Wraps a native view-representation source manager so managed code can create one, cast to it,
 * and read or change the object ids it holds. Each instance keeps its own native handle alongside
 * the base-class handle. Every member passes that handle to a TD_DbPINVOKE entry point, then
 * checks the pending-exception slot so that native errors surface as managed exceptions. The
 * factory methods look at the current MemoryTransaction to decide which wrapper owns the native
 * object.
 */
namespace Teigha.TD {
using System;
using System.Runtime.InteropServices;

public class OdDbViewRepSourceMgr : OdDbObject {
  /// <summary>
  /// The base receives the pointer converted by OdDbViewRepSourceMgr_SWIGUpcast, while swigCPtr
  /// keeps the unconverted pointer for the calls specific to this class. cMemoryOwn goes to the
  /// base and says whether this wrapper owns the native object.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbViewRepSourceMgr(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbViewRepSourceMgr_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a HandleRef over IntPtr.Zero, so callers can pass null straight to a
  /// native entry point without a check of their own.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbViewRepSourceMgr obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// When a MemoryTransaction is current, an owning wrapper is handed to the transaction and a
  /// second, non-owning wrapper over the same pointer is returned. The native object then lives as
  /// long as the transaction, not the returned wrapper. With no transaction, the returned wrapper
  /// is the owner.
  /// </summary>
  public new static OdDbViewRepSourceMgr cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction trans = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr tmpPtr = TD_DbPINVOKE.OdDbViewRepSourceMgr_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbViewRepSourceMgr ret = null;
    if (trans != null)
	{
	  trans.AddObject((OdDbViewRepSourceMgr)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepSourceMgr), tmpPtr, true));
	  ret = (OdDbViewRepSourceMgr)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepSourceMgr), tmpPtr, false);
	}
    else
	{
      ret = (OdDbViewRepSourceMgr)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepSourceMgr), tmpPtr, true);
	}
    // The check runs only after the wrappers are built, so a native failure still throws here
    // before ret reaches the caller.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The class descriptor is wrapped with ownership false, so the returned object does not own the
  /// native descriptor.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewRepSourceMgr_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewRepSourceMgr_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = (Teigha.Core.OdRxObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbViewRepSourceMgr_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Ownership is split the same way as in cast: if a transaction exists, it takes the owning
  /// wrapper.
  /// </summary>
  public new static OdDbViewRepSourceMgr createObject() {
    Teigha.Core.MemoryTransaction trans = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr tmpPtr = TD_DbPINVOKE.OdDbViewRepSourceMgr_createObject();
    OdDbViewRepSourceMgr ret = null;
    if (trans != null)
	{
	  trans.AddObject((OdDbViewRepSourceMgr)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepSourceMgr), tmpPtr, true));
	  ret = (OdDbViewRepSourceMgr)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepSourceMgr), tmpPtr, false);
	}
    else
	{
      ret = (OdDbViewRepSourceMgr)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepSourceMgr), tmpPtr, true);
	}
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Both id methods pass the id's handle, which is IntPtr.Zero when arg0 is null.
  /// </summary>
  public void removeInventorSourceId(OdDbObjectId arg0) {
    TD_DbPINVOKE.OdDbViewRepSourceMgr_removeInventorSourceId(swigCPtr, OdDbObjectId.getCPtr(arg0));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void addInventorSourceId(OdDbObjectId arg0) {
    TD_DbPINVOKE.OdDbViewRepSourceMgr_addInventorSourceId(swigCPtr, OdDbObjectId.getCPtr(arg0));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void setModelSpaceSourceId(OdDbObjectId arg0) {
    TD_DbPINVOKE.OdDbViewRepSourceMgr_setModelSpaceSourceId(swigCPtr, OdDbObjectId.getCPtr(arg0));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Each call builds a fresh OdDbObjectId over the native result. When a transaction is current,
  /// the transaction holds the owning copy and the caller gets a non-owning one.
  /// </summary>
  public OdDbObjectId modelSpaceSourceId() {
    Teigha.Core.MemoryTransaction trans = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr tmpPtr = TD_DbPINVOKE.OdDbViewRepSourceMgr_modelSpaceSourceId(swigCPtr);
    OdDbObjectId ret = null;
    if (trans != null)
	{
	  trans.AddObject(new OdDbObjectId(tmpPtr, true));
	  ret = new OdDbObjectId(tmpPtr, false);
	}
    else
	{
      ret = new OdDbObjectId(tmpPtr, true);
	}
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  protected static new string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbViewRepSourceMgr_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Hides the inherited vb_drawableType and forwards to drawableType().
  /// </summary>
  public new virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {return drawableType();}

  private HandleRef swigCPtr;
  private new object locker = new object();
}
}
