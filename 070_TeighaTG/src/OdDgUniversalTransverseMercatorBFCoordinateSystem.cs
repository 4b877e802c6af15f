/*
 * Wraps a native geo-data coordinate system object that stores a UTM zone number and a hemisphere,
 * forwarding every call through TG_DbPINVOKE on the pointer held in swigCPtr. The static factories
 * cast and createObject take a native pointer and wrap it, choosing ownership by whether a memory
 * transaction is current. With a transaction, an owning wrapper goes to the transaction and the
 * caller gets a non-owning one. Without one, the caller's wrapper owns the object. After each
 * native call a pending SWIG exception is rethrown before any result is returned, so a failed call
 * surfaces as a .NET exception instead of a bad value.
 */
namespace Teigha.TG {

using System;
using System.Runtime.InteropServices;

public class OdDgUniversalTransverseMercatorBFCoordinateSystem : OdDgGeoDataCoordinateSystem {
  /// <summary>
  /// Pointer to the native object as this class sees it, kept apart from the upcast pointer given
  /// to the base constructor; the HandleRef keeps this wrapper reachable while a native call is
  /// using the pointer.
  /// </summary>
  private HandleRef swigCPtr;
  private Object locker = new Object();

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDgUniversalTransverseMercatorBFCoordinateSystem(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgUniversalTransverseMercatorBFCoordinateSystem_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgUniversalTransverseMercatorBFCoordinateSystem obj) {
    // A null wrapper maps to a HandleRef over IntPtr.Zero, so native calls receive a null pointer
    // instead of throwing a NullReferenceException here.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static new OdDgUniversalTransverseMercatorBFCoordinateSystem cast(Teigha.Core.OdRxObject pObj) {
    // Read before the native call; whether it is null picks which of the two wrapping paths below
    // runs.
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TG_DbPINVOKE.OdDgUniversalTransverseMercatorBFCoordinateSystem_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDgUniversalTransverseMercatorBFCoordinateSystem that = null;
    // Example: inside a transaction, two wrappers are built for the same retCPtr. The first, with
    // ownership true, is handed to the transaction. The second, with ownership false, is returned,
    // so releasing the object follows the transaction and not the returned wrapper.
    if(mt != null)
    {
      mt.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgUniversalTransverseMercatorBFCoordinateSystem), retCPtr, true) as OdDgUniversalTransverseMercatorBFCoordinateSystem);
      that = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgUniversalTransverseMercatorBFCoordinateSystem), retCPtr, false) as OdDgUniversalTransverseMercatorBFCoordinateSystem;
    }
    else
      that = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgUniversalTransverseMercatorBFCoordinateSystem), retCPtr, true) as OdDgUniversalTransverseMercatorBFCoordinateSystem;
    // Checked only after wrapping, so a native failure still throws even though wrappers were
    // already created.
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return that;
  }

  public static Teigha.Core.OdRxClass desc() {
    // Wrapped with ownership false, so dropping the returned class descriptor never releases the
    // native one.
    Teigha.Core.OdRxClass ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgUniversalTransverseMercatorBFCoordinateSystem_desc(), false) as Teigha.Core.OdRxClass;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgUniversalTransverseMercatorBFCoordinateSystem_isA(swigCPtr), false) as Teigha.Core.OdRxClass;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // A null protocolClass reaches the native side as IntPtr.Zero through getCPtr; the result is
    // wrapped without ownership.
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TG_DbPINVOKE.OdDgUniversalTransverseMercatorBFCoordinateSystem_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false) as Teigha.Core.OdRxObject;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  new public static OdDgUniversalTransverseMercatorBFCoordinateSystem createObject() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TG_DbPINVOKE.OdDgUniversalTransverseMercatorBFCoordinateSystem_createObject();
    OdDgUniversalTransverseMercatorBFCoordinateSystem that = null;
    // Same ownership split as in cast: a current transaction holds the owning wrapper and the
    // caller gets a non-owning one.
    if(mt != null)
    {
      mt.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgUniversalTransverseMercatorBFCoordinateSystem), retCPtr, true) as OdDgUniversalTransverseMercatorBFCoordinateSystem);
      that = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgUniversalTransverseMercatorBFCoordinateSystem), retCPtr, false) as OdDgUniversalTransverseMercatorBFCoordinateSystem;
    }
    else
      that = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgUniversalTransverseMercatorBFCoordinateSystem), retCPtr, true) as OdDgUniversalTransverseMercatorBFCoordinateSystem;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return that;
  }

  public virtual uint getUTMZone() {
    // The zone is read straight from the native object; no range check is made on this side.
    uint ret = TG_DbPINVOKE.OdDgUniversalTransverseMercatorBFCoordinateSystem_getUTMZone(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setUTMZone(uint uValue) {
    // uValue is forwarded unchanged with no check here; if the native call records an exception,
    // it is thrown on the next line.
    TG_DbPINVOKE.OdDgUniversalTransverseMercatorBFCoordinateSystem_setUTMZone(swigCPtr, uValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual OdDgGeoDataCoordinateSystemParam.OdDgGeoDataCoordSystemHemisphereValue getHemisphere() {
    // The native side returns an int, which is cast back to the hemisphere enum without checking
    // that it names a defined member.
    OdDgGeoDataCoordinateSystemParam.OdDgGeoDataCoordSystemHemisphereValue ret = (OdDgGeoDataCoordinateSystemParam.OdDgGeoDataCoordSystemHemisphereValue)TG_DbPINVOKE.OdDgUniversalTransverseMercatorBFCoordinateSystem_getHemisphere(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setHemisphere(OdDgGeoDataCoordinateSystemParam.OdDgGeoDataCoordSystemHemisphereValue iHemisphere) {
    // The enum crosses the boundary as its int value.
    TG_DbPINVOKE.OdDgUniversalTransverseMercatorBFCoordinateSystem_setHemisphere(swigCPtr, (int)iHemisphere);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  protected static new String getRealClassName(IntPtr ptr){
    // Static and given a raw pointer, so no wrapper instance is needed to ask for the native
    // object's class name.
    string ret = TG_DbPINVOKE.OdDgUniversalTransverseMercatorBFCoordinateSystem_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}

}
