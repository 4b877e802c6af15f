/*
 * Wraps a native Plate Carrée geodata coordinate system. Its parameters are the origin longitude
 * and latitude, the reference parallel, the false easting and northing, and a quadrant value.
 * Every getter and setter goes straight to the native object through `TG_DbPINVOKE`, so nothing is
 * cached in managed memory. Each call checks `SWIGPendingException` and rethrows native errors.
 * Creation and casting follow the `MemoryTransaction` ownership rule: an open transaction owns the
 * native object and the caller gets a non-owning wrapper, otherwise the caller's wrapper owns it.
 */
namespace Teigha.TG {

using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

public class OdDgPlateCarreeCoordinateSystem : OdDgGeoDataCoordinateSystem {
  /// <summary>
  /// Pointer to the native object of this derived type, used for every call in this class.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  [EditorBrowsable(EditorBrowsableState.Never)]
  public OdDgPlateCarreeCoordinateSystem(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgPlateCarreeCoordinateSystem obj) {
    // A null wrapper becomes a zero-pointer handle.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static OdDgPlateCarreeCoordinateSystem cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction __mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    OdDgPlateCarreeCoordinateSystem ret;
    // A null `pObj` is passed on as a zero pointer. The wrapper built below takes whatever pointer
    // the native cast returns.
    IntPtr cPtr = TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    if (__mt != null) {
      // With a transaction open, the owning wrapper goes to the transaction and `ret` gets a
      // non-owning duplicate over the same pointer.
      __mt.AddObject((OdDgPlateCarreeCoordinateSystem)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgPlateCarreeCoordinateSystem), cPtr, true));
      ret = (OdDgPlateCarreeCoordinateSystem)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgPlateCarreeCoordinateSystem), cPtr, false);
    } else {
      ret = (OdDgPlateCarreeCoordinateSystem)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgPlateCarreeCoordinateSystem), cPtr, true);
    }
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static Teigha.Core.OdRxClass desc() {
    // The class descriptor wrapper never owns the native descriptor.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_desc(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_isA(swigCPtr), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // Returns the protocol object as a plain, non-owning `OdRxObject` that callers must cast
    // themselves.
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static OdDgPlateCarreeCoordinateSystem createObject() {
    Teigha.Core.MemoryTransaction __mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    OdDgPlateCarreeCoordinateSystem ret;
    // New native instance. Ownership is settled by the same transaction branch as in `cast`.
    IntPtr cPtr = TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_createObject();
    if (__mt != null) {
      __mt.AddObject((OdDgPlateCarreeCoordinateSystem)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgPlateCarreeCoordinateSystem), cPtr, true));
      ret = (OdDgPlateCarreeCoordinateSystem)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgPlateCarreeCoordinateSystem), cPtr, false);
    } else {
      ret = (OdDgPlateCarreeCoordinateSystem)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgPlateCarreeCoordinateSystem), cPtr, true);
    }
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getOriginLongitude() {
    // Read from the native object on each call. Repeated reads cost one native round trip each.
    double ret = TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_getOriginLongitude(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setOriginLongitude(double dValue) {
    // The value is forwarded unchecked. Any range rule is up to the native side, which reports it
    // only through the pending-exception check.
    TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_setOriginLongitude(swigCPtr, dValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual double getOriginLatitude() {
    // Read fresh from the native object each time.
    double ret = TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_getOriginLatitude(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setOriginLatitude(double dValue) {
    // Forwarded as given, with no managed-side validation.
    TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_setOriginLatitude(swigCPtr, dValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual double getReferenceParallel() {
    // Returns the native reference parallel without caching.
    double ret = TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_getReferenceParallel(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setReferenceParallel(double dValue) {
    // Sets the native reference parallel. The managed code does not check the range.
    TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_setReferenceParallel(swigCPtr, dValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual double getFalseEasting() {
    // Offset read from the native object.
    double ret = TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_getFalseEasting(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setFalseEasting(double dValue) {
    // Stored natively as given. A later `getFalseEasting` returns what the native side kept.
    TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_setFalseEasting(swigCPtr, dValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual double getFalseNorthing() {
    // Offset read from the native object.
    double ret = TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_getFalseNorthing(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setFalseNorthing(double dValue) {
    // Stored natively as given.
    TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_setFalseNorthing(swigCPtr, dValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual OdDgGeoDataCoordinateSystemParam.OdDgGeoDataCoordSystemQuadrantValue getQuadrant() {
    // The native side returns a plain int, which is cast to the enum. A C# enum cast does not
    // validate, so an undefined value passes through unchanged.
    int ret = TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_getQuadrant(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return (OdDgGeoDataCoordinateSystemParam.OdDgGeoDataCoordSystemQuadrantValue)ret;
  }

  public virtual void setQuadrant(OdDgGeoDataCoordinateSystemParam.OdDgGeoDataCoordSystemQuadrantValue iQuadrant) {
    // The enum is sent as its underlying int. An out-of-range enum value is not rejected here.
    TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_setQuadrant(swigCPtr, (int)iQuadrant);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  protected static string getRealClassName(IntPtr ptr) {
    // Pointer-based lookup of the native class name, usable without a wrapper instance.
    string ret = TG_DbPINVOKE.OdDgPlateCarreeCoordinateSystem_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
