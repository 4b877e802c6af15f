/*
 * Wraps a native torus primitive and exposes its major and minor radii and its DWG and DXF filing
 * through P/Invoke calls on the stored native pointer. Instances come from createObject or cast,
 * whose ownership depends on whether a memory transaction is current. Each native call is followed
 * by a check that rethrows any pending native error before a result is returned.
 */
using System;
using System.Runtime.InteropServices;
using Teigha.Core;
namespace Teigha.TD {

public class OdDbShTorus : OdDbShPrimitive {
  /// <summary>
  /// Pointer to the torus object itself, used for every OdDbShTorus_ call; the base class keeps the
  /// upcast pointer.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbShTorus(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbShTorus_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbShTorus obj) {
    // Returns a zero handle for null, so native code sees a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// With a current transaction, the owning wrapper goes to the transaction and the caller receives
  /// a non-owning one; otherwise the caller's wrapper owns the object.
  /// </summary>
  public static new OdDbShTorus cast(OdRxObject pObj) {
    MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret = TD_DbPINVOKE.OdDbShTorus_cast(OdRxObject.getCPtr(pObj));
    OdDbShTorus obj = null;
    if(mt != null)
    {
      mt.AddObject((OdDbShTorus)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShTorus),ret ,true));
      obj = (OdDbShTorus)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShTorus),ret ,false);
    }
    else
      obj = (OdDbShTorus)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShTorus),ret ,true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  public static new OdRxClass desc() {
    // Descriptor and protocol wrappers are created with ownership false.
    OdRxClass ret = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass),TD_DbPINVOKE.OdDbShTorus_desc(),false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override OdRxClass isA() {
    OdRxClass ret = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass),TD_DbPINVOKE.OdDbShTorus_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override OdRxObject queryX(OdRxClass protocolClass) {
    OdRxObject ret = Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxObject),TD_DbPINVOKE.OdDbShTorus_queryX(swigCPtr, OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same transaction-dependent ownership as cast.
  /// </summary>
  public static OdDbShTorus createObject() {
    MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret = TD_DbPINVOKE.OdDbShTorus_createObject();
    OdDbShTorus obj = null;
    if(mt != null)
    {
      mt.AddObject((OdDbShTorus)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShTorus),ret ,true));
      obj = (OdDbShTorus)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShTorus),ret ,false);
    }
    else
      obj = (OdDbShTorus)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShTorus),ret ,true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  public override OdResult dwgInFields(OdDbDwgFiler pFiler) {
    // Filing in returns a status; filing out returns nothing, so a native error can surface only
    // through the pending-exception check.
    OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShTorus_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbShTorus_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override OdResult dxfInFields(OdDbDxfFiler pFiler) {
    OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShTorus_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbShTorus_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public double majorRadius() {
    // Each radius getter returns the native value unchanged.
    double ret = TD_DbPINVOKE.OdDbShTorus_majorRadius(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double minorRadius() {
    double ret = TD_DbPINVOKE.OdDbShTorus_minorRadius(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdResult setMajorRadius(double dMajorRadius) {
    // The radius setters report a rejected value through the returned status and do not throw.
    OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShTorus_setMajorRadius(swigCPtr, dMajorRadius);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdResult setMinorRadius(double dMinorRadius) {
    OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShTorus_setMinorRadius(swigCPtr, dMinorRadius);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  protected static string getRealClassName(IntPtr ptr) {
    // Reads the class name from a raw pointer, without a wrapper instance.
    string ret = TD_DbPINVOKE.OdDbShTorus_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Forward to nodeId and drawableType.
  /// </summary>
  public uint vb_nodeId() { return nodeId(); } 
  public virtual OdGiDrawable.DrawableType vb_drawableType() { return drawableType(); }

}

}
