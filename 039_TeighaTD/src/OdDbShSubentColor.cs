/*
 * Wraps a native shape-history node that stores a color for a subentity. Each method forwards to
 * its TD_DbPINVOKE function with swigCPtr and then rethrows any native exception left pending.
 * cast and createObject use the current MemoryTransaction to decide who owns the native object.
 * colorValue, by contrast, always returns an owning OdCmColor. The DWG and DXF filer overrides
 * persist the node's fields, and colorValue and setColorValue read and replace its color.
 */
namespace Teigha.TD {

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Teigha.Core;

/// <summary>
/// <para> {group:OdDb_Classes} </para></summary>
public class OdDbShSubentColor : OdDbShHistoryNode {
  /// <summary>
  /// Pointer to the native node as this type; the base class stores the upcast pointer. HandleRef
  /// keeps this wrapper alive for the length of each native call.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbShSubentColor(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbShSubentColor_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null argument gives a zero handle, so callers can pass null through to native functions.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbShSubentColor obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

/// <summary>
/// <para>See Also: RxObject::cast()</para>
/// </summary>

  public new static OdDbShSubentColor cast(OdRxObject pObj) {
    // With an open transaction, two wrappers share the returned pointer. The owning wrapper goes
    // to the transaction and the non-owning one goes to the caller, so the transaction controls
    // when the native object is released. With no transaction open, the caller's wrapper owns it.
    MemoryTransaction dTrans = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pUnmanagedRetVal = TD_DbPINVOKE.OdDbShSubentColor_cast(OdRxObject.getCPtr(pObj));
    OdDbShSubentColor retVal = null;
    if(dTrans != null)
    {
      dTrans.AddObject((OdDbShSubentColor)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSubentColor), pUnmanagedRetVal, true));
      retVal = (OdDbShSubentColor)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSubentColor), pUnmanagedRetVal, false);
    } else {
      retVal = (OdDbShSubentColor)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSubentColor), pUnmanagedRetVal, true);
    }
    // Native errors are deferred to this point and rethrown here as managed exceptions, so the
    // caller never receives a result from a failed call.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return retVal;
  }

/// <summary>
/// <para>Returns class description from TOOLKIT_API. </para>
/// </summary>

  public static new OdRxClass desc() {
    OdRxClass pUnmanagedRetVal = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbShSubentColor_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

  /// <summary>
  /// The class object is wrapped with ownership false, so dropping the wrapper leaves the native
  /// class description alone.
  /// </summary>
  public override OdRxClass isA() {
    OdRxClass pUnmanagedRetVal = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbShSubentColor_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

  /// <summary>
  /// The result is wrapped as a plain OdRxObject and is not owned by the wrapper. The caller
  /// narrows it to the protocol type.
  /// </summary>
  public override OdRxObject queryX(OdRxClass protocolClass) {
    OdRxObject pUnmanagedRetVal = (OdRxObject)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxObject), TD_DbPINVOKE.OdDbShSubentColor_queryX(swigCPtr, OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

/// <summary>
/// <para>Constructs an empty OdDbShSubentColor. </para>
/// </summary>

  public static new OdDbShSubentColor createObject() {
    // New nodes follow the same ownership rule as cast, keyed on whether a MemoryTransaction is
    // current.
    MemoryTransaction dTrans = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pUnmanagedRetVal = TD_DbPINVOKE.OdDbShSubentColor_createObject();
    OdDbShSubentColor retVal = null;
    if(dTrans != null)
    {
      dTrans.AddObject((OdDbShSubentColor)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSubentColor), pUnmanagedRetVal, true));
      retVal = (OdDbShSubentColor)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSubentColor), pUnmanagedRetVal, false);
    } else {
      retVal = (OdDbShSubentColor)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSubentColor), pUnmanagedRetVal, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return retVal;
  }

  public override OdResult dwgInFields(OdDbDwgFiler pFiler) {
    OdResult pUnmanagedRetVal = (OdResult)TD_DbPINVOKE.OdDbShSubentColor_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

  /// <summary>
  /// Returns nothing, so a write failure is reported only through the pending-exception check.
  /// </summary>
  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbShSubentColor_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override OdResult dxfInFields(OdDbDxfFiler pFiler) {
    OdResult pUnmanagedRetVal = (OdResult)TD_DbPINVOKE.OdDbShSubentColor_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbShSubentColor_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

/// <summary>
/// <para>Get the color value of this OdShSubentColor node. </para>
/// </summary>

  public OdCmColor colorValue() {
    // The ownership flag is always true here, even when a transaction is open. The returned color
    // wrapper owns its native color and is never added to a transaction.
    OdCmColor pUnmanagedRetVal = new OdCmColor(TD_DbPINVOKE.OdDbShSubentColor_colorValue(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

/// <summary>
/// <para>Set  color value of this OdShSubentColor node. </para>
/// </summary>
/// <param name="clr"> - the new color value of this OdShSubentColor node, the Sphere will notify changed. </param>

  public void setColorValue(OdCmColor clr) {
    // getCPtr turns a null clr into a zero pointer before the native call. No result code is
    // returned, so only a pending exception reports a failure.
    TD_DbPINVOKE.OdDbShSubentColor_setColorValue(swigCPtr, OdCmColor.getCPtr(clr));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Reads the native class name from a raw pointer, without needing a wrapper.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string pUnmanagedRetVal = TD_DbPINVOKE.OdDbShSubentColor_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

  /// <summary>
  /// Forwards to the inherited nodeId.
  /// </summary>
  public UInt32 vb_nodeId() { return nodeId(); }

  /// <summary>
  /// new virtual hides the base vb_drawableType instead of overriding it.
  /// </summary>
  public new virtual OdGiDrawable.DrawableType vb_drawableType() { return drawableType(); }

}

}
