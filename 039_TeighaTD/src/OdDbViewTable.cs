/*
 * Wraps a native view table, a subclass of OdDbAbstractViewTable, and gives managed code cast,
 * creation, class description, queryX and a class-id query. Members call TD_DbPINVOKE with the
 * pointer in swigCPtr and rethrow any exception the native call left pending. When a
 * MemoryTransaction is current, cast and createObject register an owning wrapper with the
 * transaction and return a non-owning one; otherwise they return an owning wrapper.
 */
namespace Teigha.TD {
using System;
using System.Runtime.InteropServices;

public class OdDbViewTable : OdDbAbstractViewTable {
  /// <summary>
  /// The base is built from the pointer converted by OdDbViewTable_SWIGUpcast, and swigCPtr keeps
  /// the original pointer for this class's own entry points.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbViewTable(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbViewTable_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbViewTable obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// A null pObj reaches the native cast as IntPtr.Zero through getCPtr.
  /// </summary>
  public new static OdDbViewTable cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction trans = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr tmpPtr = TD_DbPINVOKE.OdDbViewTable_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbViewTable ret = null;
    if (trans != null)
	{
	  trans.AddObject((OdDbViewTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewTable), tmpPtr, true));
	  ret = (OdDbViewTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewTable), tmpPtr, false);
	}
    else
	{
      ret = (OdDbViewTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewTable), tmpPtr, true);
	}
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewTable_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewTable_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The queried object is wrapped with ownership false, so the caller does not own it.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbViewTable_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// When a transaction exists, two wrappers share tmpPtr and only the one added to the transaction
  /// owns it.
  /// </summary>
  public new static OdDbViewTable createObject() {
    Teigha.Core.MemoryTransaction trans = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr tmpPtr = TD_DbPINVOKE.OdDbViewTable_createObject();
    OdDbViewTable ret = null;
    if (trans != null)
	{
	  trans.AddObject((OdDbViewTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewTable), tmpPtr, true));
	  ret = (OdDbViewTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewTable), tmpPtr, false);
	}
    else
	{
      ret = (OdDbViewTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewTable), tmpPtr, true);
	}
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// pClsid is handed to the native call unchanged, so this wrapper neither allocates nor frees
  /// that memory. The native int status comes back as an OdResult.
  /// </summary>
  public new virtual Teigha.Core.OdResult subGetClassID(IntPtr pClsid) {
    int ret = TD_DbPINVOKE.OdDbViewTable_subGetClassID(swigCPtr, pClsid);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Static because it works on a raw native pointer rather than on a wrapper instance.
  /// </summary>
  protected static new string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbViewTable_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Hides the inherited member and forwards to drawableType().
  /// </summary>
  public new virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {return drawableType();}

  private HandleRef swigCPtr;
  private new object locker = new object();
}
}
