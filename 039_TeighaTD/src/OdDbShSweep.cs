/*
 * Wraps a native sweep-primitive object so managed code can read and change it through P/Invoke
 * calls keyed by the stored native pointer. createObject or cast produce the wrapper. Callers then
 * read or set the sweep direction, sweep options, profile and path entities, and load or save the
 * object through DWG and DXF filers. Calls that return a new object choose its ownership from the
 * current memory transaction. After each native call a pending native error is rethrown as a
 * managed exception, before any result is returned.
 */
using System;
using System.Runtime.InteropServices;
using Teigha.Core;
namespace Teigha.TD {

public class OdDbShSweep : OdDbShPrimitive {
  /// <summary>
  /// Holds the pointer to the sweep object itself, which every OdDbShSweep_ native call receives;
  /// the base class holds the upcast pointer instead.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbShSweep(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbShSweep_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbShSweep obj) {
    // A null wrapper becomes a zero handle, so native code receives a null pointer instead of the
    // call throwing here.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// When a memory transaction is current, an owning wrapper is registered with it and a second,
  /// non-owning wrapper for the same pointer is returned, so release is left to the transaction's
  /// wrapper; with no transaction the caller gets the owning wrapper.
  /// </summary>
  public static new OdDbShSweep cast(OdRxObject pObj) {
    MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret = TD_DbPINVOKE.OdDbShSweep_cast(OdRxObject.getCPtr(pObj));
    OdDbShSweep obj = null;
    if(mt != null)
    {
      mt.AddObject((OdDbShSweep)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSweep),ret ,true));
      obj = (OdDbShSweep)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSweep),ret ,false);
    }
    else
      obj = (OdDbShSweep)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSweep),ret ,true);
    // Runs after the wrapper is built, so a native error surfaces as an exception and the wrapper
    // is never returned.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  public static new OdRxClass desc() {
    // The class descriptor is wrapped with ownership false, so dropping the returned wrapper does
    // not give up ownership of the descriptor.
    OdRxClass ret = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass),TD_DbPINVOKE.OdDbShSweep_desc(),false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override OdRxClass isA() {
    OdRxClass ret = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass),TD_DbPINVOKE.OdDbShSweep_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override OdRxObject queryX(OdRxClass protocolClass) {
    // The protocol object is also wrapped without ownership; protocolClass may be null, which
    // reaches native code as a zero pointer.
    OdRxObject ret = (OdRxObject)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxObject),TD_DbPINVOKE.OdDbShSweep_queryX(swigCPtr, OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Uses the same transaction-dependent ownership as cast for the newly created native object.
  /// </summary>
  public static OdDbShSweep createObject() {
    MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret = TD_DbPINVOKE.OdDbShSweep_createObject();
    OdDbShSweep obj = null;
    if(mt != null)
    {
      mt.AddObject((OdDbShSweep)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSweep),ret ,true));
      obj = (OdDbShSweep)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSweep),ret ,false);
    }
    else
      obj = (OdDbShSweep)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSweep),ret ,true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  public override OdResult dwgInFields(OdDbDwgFiler pFiler) {
    // Reading returns a status code; a non-success result does not throw unless native code also
    // left a pending error.
    OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShSweep_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbShSweep_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override OdResult dxfInFields(OdDbDxfFiler pFiler) {
    OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShSweep_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbShSweep_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public OdGeVector3d direction() {
    // Unlike the descriptor getters, the returned vector wrapper is created with ownership true.
    OdGeVector3d ret = new OdGeVector3d(TD_DbPINVOKE.OdDbShSweep_direction(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdResult setDirection(OdGeVector3d v) {
    OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShSweep_setDirection(swigCPtr, OdGeVector3d.getCPtr(v));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdResult getSweepOptions(OdDbSweepOptions sweepOptions) {
    // The caller supplies the options object and native code fills it; check the returned status
    // before reading it.
    OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShSweep_getSweepOptions(swigCPtr, OdDbSweepOptions.getCPtr(sweepOptions));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdResult setSweepOptions(OdDbSweepOptions opt) {
    OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShSweep_setSweepOptions(swigCPtr, OdDbSweepOptions.getCPtr(opt));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Both entity getters share the ownership pattern of createObject.
  /// </summary>
  public OdDbEntity sweepEntity() {
    MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret = TD_DbPINVOKE.OdDbShSweep_sweepEntity(swigCPtr);
    OdDbEntity obj = null;
    if(mt != null)
    {
      mt.AddObject((OdDbEntity)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity),ret ,true));
      obj = (OdDbEntity)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity),ret ,false);
    }
    else
      obj = (OdDbEntity)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity),ret ,true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  public OdDbEntity pathEntity() {
    MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret = TD_DbPINVOKE.OdDbShSweep_pathEntity(swigCPtr);
    OdDbEntity obj = null;
    if(mt != null)
    {
      mt.AddObject((OdDbEntity)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity),ret ,true));
      obj = (OdDbEntity)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity),ret ,false);
    }
    else
      obj = (OdDbEntity)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity),ret ,true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  public OdResult getPathLength(out double dLen) {
    // dLen is written by the native call; only trust it when the returned status reports success.
    OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShSweep_getPathLength(swigCPtr, out dLen);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdResult setPathEntity(OdDbEntity pPathEnt) {
    // Both entity setters report a failure through the returned status rather than by throwing.
    OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShSweep_setPathEntity(swigCPtr, OdDbEntity.getCPtr(pPathEnt));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdResult setSweepEntity(OdDbEntity pSweepEnt) {
    OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShSweep_setSweepEntity(swigCPtr, OdDbEntity.getCPtr(pSweepEnt));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  protected static string getRealClassName(IntPtr ptr) {
    // Works from a raw pointer with no wrapper instance.
    string ret = TD_DbPINVOKE.OdDbShSweep_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each vb_ method forwards to the like-named method.
  /// </summary>
  public OdGeVector3d vb_direction() { return direction(); }
  public uint vb_nodeId() { return nodeId(); } 
  public virtual OdGiDrawable.DrawableType vb_drawableType() { return drawableType(); }

}

}
