/*
 * Wraps a native extrusion primitive so managed code can create it, cast to it, set its direction,
 * height, sweep options, path and sweep entities, and read or write it through DWG and DXF filers.
 * Each member passes the native pointer held in swigCPtr to a matching TD_DbPINVOKE entry point,
 * then rethrows any exception the native side left pending before it returns. Members that hand
 * back an object wrap the native pointer with odrxCreateObjectInternalUniversal. When a memory
 * transaction is open, the owning wrapper goes to the transaction and the caller receives a
 * non-owning one. Setter and filer status codes are returned as OdResult values, not thrown.
 */
namespace Teigha.TD {


using System;
using System.Runtime.InteropServices;

public class OdDbShExtrusion : OdDbShPrimitive {
  /// <summary>
  /// Pointer to the native object as this class. The constructor gives the base class an upcast
  /// pointer instead, so the two may differ. HandleRef keeps this wrapper reachable while a native
  /// call that uses it is running.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbShExtrusion(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbShExtrusion_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbShExtrusion obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
  /// <summary>
  /// The conversion is done by the native cast. With a transaction open, the wrapper built with
  /// ownership true is registered through AddObject and left to the transaction. The caller then
  /// gets a second wrapper over the same pointer with ownership false. With no transaction, the
  /// caller's single wrapper owns the pointer.
  /// </summary>
  public static OdDbShExtrusion cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbShExtrusion_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbShExtrusion ret = null;
    if(tr != null) {
      tr.AddObject(ret = (OdDbShExtrusion)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShExtrusion), cPtr, true));
      ret = (OdDbShExtrusion)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShExtrusion), cPtr, false);
    } else {
      ret = (OdDbShExtrusion)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShExtrusion), cPtr, true);
    }
    // A native failure is recorded in SWIGPendingException. This check rethrows it as a managed
    // exception, and the same check follows every native call in the class.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static Teigha.Core.OdRxClass desc() {
    // The class descriptor is wrapped with ownership false, so the returned wrapper is not
    // responsible for the native descriptor's lifetime.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbShExtrusion_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbShExtrusion_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbShExtrusion_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Uses the same ownership split as cast: an open transaction holds the owning wrapper for the
  /// new native object, and the caller gets a non-owning one.
  /// </summary>
  public static OdDbShExtrusion createObject() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbShExtrusion_createObject();
    OdDbShExtrusion ret = null;
    if(tr != null) {
      tr.AddObject(ret = (OdDbShExtrusion)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShExtrusion), cPtr, true));
      ret = (OdDbShExtrusion)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShExtrusion), cPtr, false);
    } else {
      ret = (OdDbShExtrusion)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShExtrusion), cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Sends the vector and the sweep options in a single native call. A rejected input comes back as
  /// a failing OdResult, not as an exception, so callers must check the result.
  /// </summary>
  public Teigha.Core.OdResult setExtrude(Teigha.Core.OdGeVector3d vec, OdDbSweepOptions opt) {
    int ret = TD_DbPINVOKE.OdDbShExtrusion_setExtrude(swigCPtr, Teigha.Core.OdGeVector3d.getCPtr(vec), OdDbSweepOptions.getCPtr(opt));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// The filer overrides route directly to this class's native implementation. The in-methods
  /// return a status, while the out-methods can report failure only through a pending exception.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbShExtrusion_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbShExtrusion_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbShExtrusion_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbShExtrusion_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public Teigha.Core.OdGeVector3d direction() {
    // The vector wrapper is created with ownership true, so it is responsible for the native
    // vector the call returns.
    Teigha.Core.OdGeVector3d ret = new Teigha.Core.OdGeVector3d(TD_DbPINVOKE.OdDbShExtrusion_direction(swigCPtr), true); if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Teigha.Core.OdResult setDirection(Teigha.Core.OdGeVector3d vecDir) {
    int ret = TD_DbPINVOKE.OdDbShExtrusion_setDirection(swigCPtr, Teigha.Core.OdGeVector3d.getCPtr(vecDir));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Fills the options object the caller supplies through its native pointer, rather than returning
  /// a new one. Passing null sends a zero handle through getCPtr.
  /// </summary>
  public Teigha.Core.OdResult getSweepOptions(OdDbSweepOptions sweepOptions) {
    int ret = TD_DbPINVOKE.OdDbShExtrusion_getSweepOptions(swigCPtr, OdDbSweepOptions.getCPtr(sweepOptions));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public Teigha.Core.OdResult setSweepOptions(OdDbSweepOptions arg0) {
    int ret = TD_DbPINVOKE.OdDbShExtrusion_setSweepOptions(swigCPtr, OdDbSweepOptions.getCPtr(arg0));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public double height() {
    double ret = TD_DbPINVOKE.OdDbShExtrusion_height(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The height is passed by value. Whether it is accepted is reported only through the returned
  /// OdResult.
  /// </summary>
  public Teigha.Core.OdResult setHeight(double dHeight) {
    int ret = TD_DbPINVOKE.OdDbShExtrusion_setHeight(swigCPtr, dHeight);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Applies the transaction ownership split to the returned entity. Each call builds new wrappers,
  /// so two calls yield distinct managed objects even for the same native pointer.
  /// </summary>
  public OdDbEntity sweepEntity() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbShExtrusion_sweepEntity(swigCPtr);
    OdDbEntity ret = null;
    if(tr != null) {
      tr.AddObject(ret = (OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), cPtr, true));
      ret = (OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), cPtr, false);
    } else {
      ret = (OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbEntity pathEntity() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbShExtrusion_pathEntity(swigCPtr);
    OdDbEntity ret = null;
    if(tr != null) {
      tr.AddObject(ret = (OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), cPtr, true));
      ret = (OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), cPtr, false);
    } else {
      ret = (OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The entity is passed by its native pointer; a null entity becomes a zero handle through
  /// OdDbEntity.getCPtr.
  /// </summary>
  public Teigha.Core.OdResult setPathEntity(OdDbEntity pPathEnt) {
    int ret = TD_DbPINVOKE.OdDbShExtrusion_setPathEntity(swigCPtr, OdDbEntity.getCPtr(pPathEnt));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public Teigha.Core.OdResult setSweepEntity(OdDbEntity pSweepEnt) {
    int ret = TD_DbPINVOKE.OdDbShExtrusion_setSweepEntity(swigCPtr, OdDbEntity.getCPtr(pSweepEnt));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// dLen is written by the native call. Check the returned OdResult before relying on its value.
  /// </summary>
  public Teigha.Core.OdResult getPathLength(out double dLen) {
    int ret = TD_DbPINVOKE.OdDbShExtrusion_getPathLength(swigCPtr, out dLen);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Takes a raw pointer instead of an instance. Because it is declared with new, it hides the base
  /// version, and which one runs depends on the type it is called through.
  /// </summary>
  protected static new string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbShExtrusion_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Forwards to height(). The vb_ members below forward the same way to the plain accessors.
  /// </summary>
  public double vb_height() { return height(); }

  public Teigha.Core.OdGeVector3d vb_direction() { return direction(); }

  /// <summary>
  /// new hides the base vb_nodeId. The value comes from the inherited nodeId().
  /// </summary>
  public new uint vb_nodeId() { return nodeId(); }

  /// <summary>
  /// new virtual hides the base method and starts a fresh virtual slot, so overrides of the base
  /// version are not reached through this one.
  /// </summary>
  public new virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() { return drawableType(); }

}

}
