/*
 * Wraps a native wedge primitive and exposes its length, width and height and its DWG and DXF
 * filing through P/Invoke calls on the stored native pointer. createObject and cast build wrappers
 * whose ownership depends on whether a memory transaction is current: the transaction keeps an
 * owning wrapper and the caller gets a non-owning one. After each native call a pending native
 * error is rethrown as a managed exception.
 */
using System;
using System.Runtime.InteropServices;
using Teigha.Core;
namespace Teigha.TD {

public class OdDbShWedge : OdDbShPrimitive {
  /// <summary>
  /// Pointer to the wedge object itself, passed to every OdDbShWedge_ call; the base class holds
  /// the upcast pointer.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbShWedge(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbShWedge_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbShWedge obj) {
    // null maps to a zero handle, which native code receives as a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// pObj may be null, in which case the native cast receives a zero pointer. The transaction
  /// branch registers an owning wrapper and returns a non-owning one for the same pointer.
  /// </summary>
  public static new OdDbShWedge cast(OdRxObject pObj) {
    MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret = TD_DbPINVOKE.OdDbShWedge_cast(OdRxObject.getCPtr(pObj));
    OdDbShWedge obj = null;
    if(mt != null)
    {
      mt.AddObject((OdDbShWedge)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShWedge),ret ,true));
      obj = (OdDbShWedge)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShWedge),ret ,false);
    }
    else
      obj = (OdDbShWedge)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShWedge),ret ,true);
    // Checked only after the wrapper exists, so a native failure throws and the wrapper is not
    // returned.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  public static new OdRxClass desc() {
    // Descriptor and protocol results are wrapped without ownership.
    OdRxClass ret = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass),TD_DbPINVOKE.OdDbShWedge_desc(),false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override OdRxClass isA() {
    OdRxClass ret = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass),TD_DbPINVOKE.OdDbShWedge_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override OdRxObject queryX(OdRxClass protocolClass) {
    OdRxObject ret = Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxObject),TD_DbPINVOKE.OdDbShWedge_queryX(swigCPtr, OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Follows the same ownership rules as cast.
  /// </summary>
  public static OdDbShWedge createObject() {
    MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret = TD_DbPINVOKE.OdDbShWedge_createObject();
    OdDbShWedge obj = null;
    if(mt != null)
    {
      mt.AddObject((OdDbShWedge)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShWedge),ret ,true));
      obj = (OdDbShWedge)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShWedge),ret ,false);
    }
    else
      obj = (OdDbShWedge)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShWedge),ret ,true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  public override OdResult dwgInFields(OdDbDwgFiler pFiler) {
    // Returns the native status; the out-filing methods return nothing and rely on the
    // pending-exception check alone.
    OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShWedge_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbShWedge_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override OdResult dxfInFields(OdDbDxfFiler pFiler) {
    OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShWedge_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbShWedge_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public double length() {
    // The three dimension getters return native values as they are.
    double ret = TD_DbPINVOKE.OdDbShWedge_length(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double width() {
    double ret = TD_DbPINVOKE.OdDbShWedge_width(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double height() {
    double ret = TD_DbPINVOKE.OdDbShWedge_height(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdResult setLength(double dLenght) {
    // The dimension setters report an invalid value through OdResult rather than by throwing;
    // check the result before relying on the new size.
    OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShWedge_setLength(swigCPtr, dLenght);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdResult setWidth(double dWidth) {
    OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShWedge_setWidth(swigCPtr, dWidth);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdResult setHeight(double dHeight) {
    OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShWedge_setHeight(swigCPtr, dHeight);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  protected static string getRealClassName(IntPtr ptr) {
    // Takes a raw pointer, so it works without a wrapper instance.
    string ret = TD_DbPINVOKE.OdDbShWedge_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The vb_ methods forward to height, nodeId and drawableType.
  /// </summary>
  public double vb_height() { return height(); }
  public uint vb_nodeId() { return nodeId(); } 
  public virtual OdGiDrawable.DrawableType vb_drawableType() { return drawableType(); }

}

}
