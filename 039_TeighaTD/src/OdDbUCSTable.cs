/*
 * Wraps the native UCS symbol table as a subclass of OdDbSymbolTable, forwarding calls through
 * TD_DbPINVOKE. cast and createObject check for an active MemoryTransaction: if one exists, it
 * receives an owning wrapper and the caller gets a non-owning one over the same pointer; otherwise
 * the caller gets the owning wrapper. desc, isA and queryX return non-owning wrappers over
 * pointers the native side supplies. Each native call is followed by a check that rethrows a
 * pending native exception.
 */
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdDbUCSTable : OdDbSymbolTable {
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// The base gets the upcast pointer; swigCPtr keeps the original for the UCS table calls below.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbUCSTable(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbUCSTable_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static new HandleRef getCPtr(OdDbUCSTable obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }


  public static OdDbUCSTable cast(Teigha.Core.OdRxObject pObj) {
  Teigha.Core.MemoryTransaction mem = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
  IntPtr cPtr = TD_DbPINVOKE.OdDbUCSTable_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
  OdDbUCSTable ret = null;
  // With a transaction active, two wrappers share cPtr: only the one added to the transaction owns
  // it, so the object's lifetime follows the transaction rather than the returned wrapper.
  if(mem != null)
  {
    mem.AddObject((OdDbUCSTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbUCSTable), cPtr, true));
    ret = (OdDbUCSTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbUCSTable), cPtr, false);
  }
  else
    ret = (OdDbUCSTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbUCSTable), cPtr, true);
  // The pending-exception check runs after the wrappers are built, so on failure the transaction
  // already holds the owning wrapper.
  if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  return ret;
}


  public static Teigha.Core.OdRxClass desc() {
    // Built with ownership false, so this wrapper does not release the class descriptor.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbUCSTable_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbUCSTable_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // The result is wrapped as a plain OdRxObject, not as a more specific type.
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbUCSTable_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static OdDbUCSTable createObject() {
  Teigha.Core.MemoryTransaction mem = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
  IntPtr cPtr = TD_DbPINVOKE.OdDbUCSTable_createObject();
  OdDbUCSTable ret = null;
  // Same ownership split as in cast: the transaction owns the new native table when one is active.
  if(mem != null)
  {
    mem.AddObject((OdDbUCSTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbUCSTable), cPtr, true));
    ret = (OdDbUCSTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbUCSTable), cPtr, false);
  }
  else
    ret = (OdDbUCSTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbUCSTable), cPtr, true);
  if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  return ret;
}


  public virtual Teigha.Core.OdResult subGetClassID(IntPtr pClsid) {
    // pClsid is handed to native code as a raw pointer, and the native integer result is cast to
    // OdResult.
    Teigha.Core.OdResult ret = (Teigha.Core.OdResult)TD_DbPINVOKE.OdDbUCSTable_subGetClassID(swigCPtr, pClsid);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Hides the base method; it takes a raw native pointer, not a wrapper.
  /// </summary>
  protected new static string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbUCSTable_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Forwards to the inherited drawableType.
  /// </summary>
  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
    return drawableType();
  }
}
} // namespace
