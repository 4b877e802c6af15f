/*
 * Gives .NET code access to a native coordinate system object that carries a UTM zone number and a
 * hemisphere value, with every member passing swigCPtr to a TG_DbPINVOKE entry point. New wrappers
 * come from cast or createObject. Both check for a current memory transaction first: if there is
 * one, it keeps the owning wrapper and the caller receives a non-owning one; otherwise the
 * caller's wrapper owns the native object. Every native call is followed by a check of the SWIG
 * pending-exception slot, so errors raised natively are thrown here before a value is returned.
 */
namespace Teigha.TG {

using System;
using System.Runtime.InteropServices;

public class OdDgUniversalTransverseMercatorCoordinateSystem : OdDgGeoDataCoordinateSystem {
  /// <summary>
  /// Native pointer typed for this class; the base class keeps its own upcast copy, and both refer
  /// to the same native object.
  /// </summary>
  private HandleRef swigCPtr;
  private Object locker = new Object();

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDgUniversalTransverseMercatorCoordinateSystem(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgUniversalTransverseMercatorCoordinateSystem_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgUniversalTransverseMercatorCoordinateSystem obj) {
    // Passing null yields a HandleRef over IntPtr.Zero, so the native side sees a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static new OdDgUniversalTransverseMercatorCoordinateSystem cast(Teigha.Core.OdRxObject pObj) {
    // Looked up before the cast so the wrapping step below knows who must own the result.
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TG_DbPINVOKE.OdDgUniversalTransverseMercatorCoordinateSystem_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDgUniversalTransverseMercatorCoordinateSystem that = null;
    // With a transaction, the owning wrapper is registered with it and the returned wrapper does
    // not own the object. Without one, the single returned wrapper owns it.
    if(mt != null)
    {
      mt.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgUniversalTransverseMercatorCoordinateSystem), retCPtr, true) as OdDgUniversalTransverseMercatorCoordinateSystem);
      that = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgUniversalTransverseMercatorCoordinateSystem), retCPtr, false) as OdDgUniversalTransverseMercatorCoordinateSystem;
    }
    else
      that = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgUniversalTransverseMercatorCoordinateSystem), retCPtr, true) as OdDgUniversalTransverseMercatorCoordinateSystem;
    // Runs after the wrappers exist, so a recorded native error still reaches the caller as an
    // exception.
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return that;
  }

  public static Teigha.Core.OdRxClass desc() {
    // Non-owning wrapper: the class descriptor is not released when this wrapper goes away.
    Teigha.Core.OdRxClass ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgUniversalTransverseMercatorCoordinateSystem_desc(), false) as Teigha.Core.OdRxClass;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgUniversalTransverseMercatorCoordinateSystem_isA(swigCPtr), false) as Teigha.Core.OdRxClass;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // The result is wrapped without ownership; a null protocolClass is sent as IntPtr.Zero.
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TG_DbPINVOKE.OdDgUniversalTransverseMercatorCoordinateSystem_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false) as Teigha.Core.OdRxObject;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  new public static OdDgUniversalTransverseMercatorCoordinateSystem createObject() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TG_DbPINVOKE.OdDgUniversalTransverseMercatorCoordinateSystem_createObject();
    OdDgUniversalTransverseMercatorCoordinateSystem that = null;
    // Ownership is split exactly as in cast, depending on whether a transaction is current.
    if(mt != null)
    {
      mt.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgUniversalTransverseMercatorCoordinateSystem), retCPtr, true) as OdDgUniversalTransverseMercatorCoordinateSystem);
      that = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgUniversalTransverseMercatorCoordinateSystem), retCPtr, false) as OdDgUniversalTransverseMercatorCoordinateSystem;
    }
    else
      that = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgUniversalTransverseMercatorCoordinateSystem), retCPtr, true) as OdDgUniversalTransverseMercatorCoordinateSystem;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return that;
  }

  public virtual uint getUTMZone() {
    // Returns the stored zone number as the native side reports it; nothing is validated here.
    uint ret = TG_DbPINVOKE.OdDgUniversalTransverseMercatorCoordinateSystem_getUTMZone(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setUTMZone(uint uValue) {
    // No range check on uValue here; a native-side error appears as the pending exception thrown
    // next.
    TG_DbPINVOKE.OdDgUniversalTransverseMercatorCoordinateSystem_setUTMZone(swigCPtr, uValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual OdDgGeoDataCoordinateSystemParam.OdDgGeoDataCoordSystemHemisphereValue getHemisphere() {
    // Int from the native side, cast to the enum as is; an undefined value passes through
    // unchanged.
    OdDgGeoDataCoordinateSystemParam.OdDgGeoDataCoordSystemHemisphereValue ret = (OdDgGeoDataCoordinateSystemParam.OdDgGeoDataCoordSystemHemisphereValue)TG_DbPINVOKE.OdDgUniversalTransverseMercatorCoordinateSystem_getHemisphere(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setHemisphere(OdDgGeoDataCoordinateSystemParam.OdDgGeoDataCoordSystemHemisphereValue iHemisphere) {
    // Sent to the native side as the enum's int value.
    TG_DbPINVOKE.OdDgUniversalTransverseMercatorCoordinateSystem_setHemisphere(swigCPtr, (int)iHemisphere);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  protected static new String getRealClassName(IntPtr ptr){
    // Works from a raw pointer without needing a wrapper, returning the native object's class
    // name.
    string ret = TG_DbPINVOKE.OdDgUniversalTransverseMercatorCoordinateSystem_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}

}
