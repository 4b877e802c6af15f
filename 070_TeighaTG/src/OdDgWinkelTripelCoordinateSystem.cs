/*
 * Exposes a native Winkel Tripel coordinate-system object to .NET. The wrapper holds a handle to
 * the native object, and each property accessor passes that handle to a matching TG_DbPINVOKE
 * entry point, then rethrows any exception the native side recorded during the call. The
 * properties are origin longitude, reference parallel, false easting and northing, and quadrant.
 * cast and createObject follow the same ownership rule. When a memory transaction is active, the
 * transaction gets the owning wrapper and the caller gets a non-owning one. Otherwise the caller's
 * wrapper owns the native object.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace Teigha.TG {

/// <summary>
/// Keeps its own handle to the native pointer in addition to the base class's, so calls specific to
/// this class receive the pointer for this exact type.
/// </summary>
public class OdDgWinkelTripelCoordinateSystem : OdDgGeoDataCoordinateSystem {
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// The base class receives the pointer after the native upcast, because the base-class view of
  /// the same object may sit at a different address. The ownership flag is handed to the base
  /// unchanged.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDgWinkelTripelCoordinateSystem(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgWinkelTripelCoordinateSystem_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static new HandleRef getCPtr(OdDgWinkelTripelCoordinateSystem obj) {
    // A null wrapper maps to a zero handle, so native calls receive a null pointer instead of the
    // managed side throwing.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Asks the native side to cast pObj to this type, then wraps the resulting pointer using the
  /// same transaction rule as createObject.
  /// </summary>
  public static OdDgWinkelTripelCoordinateSystem cast(Teigha.Core.OdRxObject pObj) {
    global::Teigha.Core.MemoryTransaction tr1 = global::Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TG_DbPINVOKE.OdDgWinkelTripelCoordinateSystem_cast(global::Teigha.Core.OdRxObject.getCPtr(pObj));
    global::Teigha.TG.OdDgWinkelTripelCoordinateSystem ret = null;
    // With an active transaction, two wrappers share cPtr. The transaction's wrapper owns the
    // pointer and releases it when the transaction ends, and the returned wrapper has ownership
    // false, so the native object is not freed twice.
    if (tr1 != null)
    {
      tr1.AddObject(global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.TG.OdDgWinkelTripelCoordinateSystem), cPtr, true) as global::Teigha.TG.OdDgWinkelTripelCoordinateSystem);
      ret = global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.TG.OdDgWinkelTripelCoordinateSystem), cPtr, false) as global::Teigha.TG.OdDgWinkelTripelCoordinateSystem;
    }
    else
    {
     // With no transaction, the returned wrapper is the only one, so it takes ownership.
     ret = global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.TG.OdDgWinkelTripelCoordinateSystem), cPtr, true) as global::Teigha.TG.OdDgWinkelTripelCoordinateSystem;
    }
    // The check runs after the wrappers exist, so with an active transaction the owning wrapper is
    // already registered when the exception is thrown.
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static lookup of the class descriptor. The wrapper is created with ownership false, so it
  /// never releases the descriptor.
  /// </summary>
  public static global::Teigha.Core.OdRxClass desc() {
    global::Teigha.Core.OdRxClass ret = global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgWinkelTripelCoordinateSystem_desc(), false) as global::Teigha.Core.OdRxClass;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Per-instance descriptor, which can be a more derived class than desc() returns. It is also
  /// wrapped without ownership.
  /// </summary>
  public override global::Teigha.Core.OdRxClass isA() {
    global::Teigha.Core.OdRxClass ret = global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgWinkelTripelCoordinateSystem_isA(swigCPtr), false) as global::Teigha.Core.OdRxClass;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Looks up the extension object registered for protocolClass on this object. The result is
  /// wrapped as non-owning.
  /// </summary>
  public override global::Teigha.Core.OdRxObject queryX(global::Teigha.Core.OdRxClass protocolClass) {
    global::Teigha.Core.OdRxObject ret = global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxObject), TG_DbPINVOKE.OdDgWinkelTripelCoordinateSystem_queryX(swigCPtr, global::Teigha.Core.OdRxClass.getCPtr(protocolClass)), false) as global::Teigha.Core.OdRxObject;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates a new native instance and wraps it with the same transaction-dependent ownership rule
  /// as cast.
  /// </summary>
  public new static OdDgWinkelTripelCoordinateSystem createObject() {
    global::Teigha.Core.MemoryTransaction tr1 = global::Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TG_DbPINVOKE.OdDgWinkelTripelCoordinateSystem_createObject();
    global::Teigha.TG.OdDgWinkelTripelCoordinateSystem ret = null;
    if (tr1 != null)
    {
      tr1.AddObject(global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.TG.OdDgWinkelTripelCoordinateSystem), cPtr, true) as global::Teigha.TG.OdDgWinkelTripelCoordinateSystem);
      ret = global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.TG.OdDgWinkelTripelCoordinateSystem), cPtr, false) as global::Teigha.TG.OdDgWinkelTripelCoordinateSystem;
    }
    else
    {
     ret = global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.TG.OdDgWinkelTripelCoordinateSystem), cPtr, true) as global::Teigha.TG.OdDgWinkelTripelCoordinateSystem;
    }
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each getter reads the value straight from the native object, so it reflects any earlier setter
  /// call on the same pointer.
  /// </summary>
  public virtual double getOriginLongitude() {
    double ret = TG_DbPINVOKE.OdDgWinkelTripelCoordinateSystem_getOriginLongitude(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Writes through to the native object. No range check is made on the managed side.
  /// </summary>
  public virtual void setOriginLongitude(double dValue) {
    TG_DbPINVOKE.OdDgWinkelTripelCoordinateSystem_setOriginLongitude(swigCPtr, dValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual double getReferenceParallel() {
    double ret = TG_DbPINVOKE.OdDgWinkelTripelCoordinateSystem_getReferenceParallel(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setReferenceParallel(double dValue) {
    TG_DbPINVOKE.OdDgWinkelTripelCoordinateSystem_setReferenceParallel(swigCPtr, dValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual double getFalseEasting() {
    double ret = TG_DbPINVOKE.OdDgWinkelTripelCoordinateSystem_getFalseEasting(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setFalseEasting(double dValue) {
    TG_DbPINVOKE.OdDgWinkelTripelCoordinateSystem_setFalseEasting(swigCPtr, dValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual double getFalseNorthing() {
    double ret = TG_DbPINVOKE.OdDgWinkelTripelCoordinateSystem_getFalseNorthing(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setFalseNorthing(double dValue) {
    TG_DbPINVOKE.OdDgWinkelTripelCoordinateSystem_setFalseNorthing(swigCPtr, dValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The native int is cast to the enum without validation, so a native value outside the named
  /// members still comes back as that raw number.
  /// </summary>
  public virtual OdDgGeoDataCoordinateSystemParam.OdDgGeoDataCoordSystemQuadrantValue getQuadrant() {
    OdDgGeoDataCoordinateSystemParam.OdDgGeoDataCoordSystemQuadrantValue ret = (OdDgGeoDataCoordinateSystemParam.OdDgGeoDataCoordSystemQuadrantValue)TG_DbPINVOKE.OdDgWinkelTripelCoordinateSystem_getQuadrant(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setQuadrant(OdDgGeoDataCoordinateSystemParam.OdDgGeoDataCoordSystemQuadrantValue iQuadrant) {
    // The enum travels to the native side as its underlying int.
    TG_DbPINVOKE.OdDgWinkelTripelCoordinateSystem_setQuadrant(swigCPtr, (int)iQuadrant);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Reads the runtime class name of the native object at ptr, which can name a subclass of this
  /// type.
  /// </summary>
  protected static new string getRealClassName(global::System.IntPtr ptr) {
    string ret = TG_DbPINVOKE.OdDgWinkelTripelCoordinateSystem_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}

#pragma warning restore 1591
