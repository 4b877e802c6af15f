/*
 * Wraps a native shape-history node that records a material for a subentity, identified by an
 * object id. Every method passes swigCPtr to a TD_DbPINVOKE function and rethrows any native
 * exception left pending after the call. cast, createObject and materialId share one ownership
 * rule: if a MemoryTransaction is current, it holds an owning wrapper and the caller gets a
 * non-owning one. Otherwise the caller's wrapper owns the native object. setMaterial replaces the
 * stored id, and the filer overrides persist the node through DWG or DXF filers.
 */
namespace Teigha.TD {

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Teigha.Core;

/// <summary>
/// <para> {group:OdDb_Classes} </para></summary>
public class OdDbShSubentMaterial : OdDbShHistoryNode {
  /// <summary>
  /// Native pointer to this object as a material node; the base constructor receives the upcast
  /// pointer. HandleRef keeps this wrapper reachable during native calls.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// Keeps the original pointer for this type's own calls; cMemoryOwn goes unchanged to the base.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbShSubentMaterial(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbShSubentMaterial_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Returns a zero handle for null, so passing a null wrapper reaches the native function as a
  /// null pointer.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbShSubentMaterial obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

/// <summary>
/// <para>See Also: RxObject::cast()</para>
/// </summary>

  public new static OdDbShSubentMaterial cast(OdRxObject pObj) {
    // The current transaction is read before the native call so that it can take ownership of the
    // result below.
    MemoryTransaction dTrans = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pUnmanagedRetVal = TD_DbPINVOKE.OdDbShSubentMaterial_cast(OdRxObject.getCPtr(pObj));
    OdDbShSubentMaterial retVal = null;
    if(dTrans != null)
    {
      // The wrapper built with true is handed to the transaction. The wrapper built with false is
      // returned, so the caller's copy never owns the native object while a transaction is open.
      dTrans.AddObject((OdDbShSubentMaterial)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSubentMaterial), pUnmanagedRetVal, true));
      retVal = (OdDbShSubentMaterial)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSubentMaterial), pUnmanagedRetVal, false);
    } else {
      retVal = (OdDbShSubentMaterial)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSubentMaterial), pUnmanagedRetVal, true);
    }
    // A native error is recorded during the call and rethrown here before retVal is returned.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return retVal;
  }

/// <summary>
/// <para>Returns class description from TOOLKIT_API. </para>
/// </summary>

  public static new OdRxClass desc() {
    // The descriptor wrapper is created with ownership false.
    OdRxClass pUnmanagedRetVal = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbShSubentMaterial_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

  public override OdRxClass isA() {
    OdRxClass pUnmanagedRetVal = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbShSubentMaterial_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

  /// <summary>
  /// Returns a non-owning OdRxObject wrapper. It is typed as the base class whatever protocol class
  /// is requested.
  /// </summary>
  public override OdRxObject queryX(OdRxClass protocolClass) {
    OdRxObject pUnmanagedRetVal = (OdRxObject)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxObject), TD_DbPINVOKE.OdDbShSubentMaterial_queryX(swigCPtr, OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

/// <summary>
/// <para>Constructs an empty OdDbShSubentMaterial. </para>
/// </summary>

  public static new OdDbShSubentMaterial createObject() {
    // New nodes follow the same ownership rule as cast: the transaction owns the node when one is
    // open, and otherwise the caller does.
    MemoryTransaction dTrans = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pUnmanagedRetVal = TD_DbPINVOKE.OdDbShSubentMaterial_createObject();
    OdDbShSubentMaterial retVal = null;
    if(dTrans != null)
    {
      dTrans.AddObject((OdDbShSubentMaterial)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSubentMaterial), pUnmanagedRetVal, true));
      retVal = (OdDbShSubentMaterial)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSubentMaterial), pUnmanagedRetVal, false);
    } else {
      retVal = (OdDbShSubentMaterial)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSubentMaterial), pUnmanagedRetVal, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return retVal;
  }

  /// <summary>
  /// The native code is cast directly to OdResult, so a failed read returns a non-success value
  /// unless an exception is also pending.
  /// </summary>
  public override OdResult dwgInFields(OdDbDwgFiler pFiler) {
    OdResult pUnmanagedRetVal = (OdResult)TD_DbPINVOKE.OdDbShSubentMaterial_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbShSubentMaterial_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override OdResult dxfInFields(OdDbDxfFiler pFiler) {
    OdResult pUnmanagedRetVal = (OdResult)TD_DbPINVOKE.OdDbShSubentMaterial_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

  /// <summary>
  /// Writes the node's fields through the DXF filer. A failure is reported only through the
  /// pending-exception check.
  /// </summary>
  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbShSubentMaterial_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

/// <summary>
/// <para>Get the material value of this OdShSubentMaterial node. </para>
/// </summary>

  public OdDbObjectId materialId() {
    // The returned OdDbObjectId follows the transaction rule: with a transaction open, two
    // wrappers share the native id. The transaction keeps the owning one and the caller gets the
    // non-owning one.
    MemoryTransaction dTrans = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pUnmanagedRetVal = TD_DbPINVOKE.OdDbShSubentMaterial_materialId(swigCPtr);
    OdDbObjectId retVal = null;
    if(dTrans != null)
    {
      dTrans.AddObject(new OdDbObjectId(pUnmanagedRetVal, true));
      retVal = new OdDbObjectId(pUnmanagedRetVal, false);
    } else {
      // With no transaction open, the caller's id wrapper owns the native id.
      retVal = new OdDbObjectId(pUnmanagedRetVal, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return retVal;
  }

/// <summary>
/// <para>Set String value of this OdShSubentMaterial node. </para>
/// </summary>
/// <param name="objId"> - the new Material Id value of this OdShSubentMaterial node, the Sphere will notify changed. </param>

  public OdResult setMaterial(OdDbObjectId objId) {
    // A null objId is passed as a zero pointer through getCPtr. The native result code is returned
    // as OdResult.
    OdResult pUnmanagedRetVal = (OdResult)TD_DbPINVOKE.OdDbShSubentMaterial_setMaterial(swigCPtr, OdDbObjectId.getCPtr(objId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

  /// <summary>
  /// Takes a raw pointer and returns the class name reported natively, without building a wrapper.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string pUnmanagedRetVal = TD_DbPINVOKE.OdDbShSubentMaterial_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

  /// <summary>
  /// Forwards to the inherited nodeId.
  /// </summary>
  public UInt32 vb_nodeId() { return nodeId(); }

  /// <summary>
  /// Declared new virtual, so it hides the base vb_drawableType. A base-typed call does not reach
  /// this method.
  /// </summary>
  public new virtual OdGiDrawable.DrawableType vb_drawableType() { return drawableType(); }

}

}
