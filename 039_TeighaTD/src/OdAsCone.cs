/*
 * Wraps a native cone surface object so managed code can read and write its fields and run its DWG
 * and DXF filing through P/Invoke calls on TD_DbPINVOKE. Each member passes swigCPtr, the handle
 * to the native object, into one native entry point. It then checks SWIGPendingException.Pending
 * and rethrows any error the native side recorded, so native failures reach callers as managed
 * exceptions. Point and vector properties wrap the native pointers they get back, while the double
 * properties copy plain values across.
 */
namespace Teigha.TD {

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

public class OdAsCone : OdAsSurface {
  /// <summary>
  /// Handle to the native cone, built from the same pointer given to the base constructor. A
  /// HandleRef keeps this wrapper alive for the length of each P/Invoke call that receives it.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// Turns a wrapper into the handle that native calls expect. A null wrapper gives a handle around
  /// IntPtr.Zero, so the native side receives a null pointer rather than the call throwing in
  /// managed code.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdAsCone obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The setter passes the point's handle to the native field. The getter wraps the pointer it gets
  /// back, passing false as the second constructor argument.
  /// </summary>
  public Teigha.Core.OdGePoint3d m_basePoint3d {
    set {
      TD_DbPINVOKE.OdAsCone_m_basePoint3d_set(swigCPtr, Teigha.Core.OdGePoint3d.getCPtr(value));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      IntPtr cPtr = TD_DbPINVOKE.OdAsCone_m_basePoint3d_get(swigCPtr);
      // A zero pointer from the native getter becomes null here instead of a wrapper around an
      // empty address.
      Teigha.Core.OdGePoint3d ret = (cPtr == IntPtr.Zero) ? null : new Teigha.Core.OdGePoint3d(cPtr, false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Same pattern as m_basePoint3d, but for a vector field; a zero native pointer also yields null.
  /// </summary>
  public Teigha.Core.OdGeVector3d m_axisOfSymmetry {
    set {
      TD_DbPINVOKE.OdAsCone_m_axisOfSymmetry_set(swigCPtr, Teigha.Core.OdGeVector3d.getCPtr(value));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      IntPtr cPtr = TD_DbPINVOKE.OdAsCone_m_axisOfSymmetry_get(swigCPtr);
      Teigha.Core.OdGeVector3d ret = (cPtr == IntPtr.Zero) ? null : new Teigha.Core.OdGeVector3d(cPtr, false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Same read and write pattern as m_axisOfSymmetry, applied to the native reference-axis field.
  /// </summary>
  public Teigha.Core.OdGeVector3d m_refAxis {
    set {
      TD_DbPINVOKE.OdAsCone_m_refAxis_set(swigCPtr, Teigha.Core.OdGeVector3d.getCPtr(value));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      IntPtr cPtr = TD_DbPINVOKE.OdAsCone_m_refAxis_get(swigCPtr);
      Teigha.Core.OdGeVector3d ret = (cPtr == IntPtr.Zero) ? null : new Teigha.Core.OdGeVector3d(cPtr, false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Scalar fields such as this one cross the boundary by value, so no wrapper or null case is
  /// involved. The pending-exception check still follows every get and set.
  /// </summary>
  public double m_dStartAngle {
    set {
      TD_DbPINVOKE.OdAsCone_m_dStartAngle_set(swigCPtr, value);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      double ret = TD_DbPINVOKE.OdAsCone_m_dStartAngle_get(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public double m_dIncludedAngle {
    set {
      TD_DbPINVOKE.OdAsCone_m_dIncludedAngle_set(swigCPtr, value);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      double ret = TD_DbPINVOKE.OdAsCone_m_dIncludedAngle_get(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public double m_dBaseRadius {
    set {
      TD_DbPINVOKE.OdAsCone_m_dBaseRadius_set(swigCPtr, value);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      double ret = TD_DbPINVOKE.OdAsCone_m_dBaseRadius_get(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public double m_dTopRadius {
    set {
      TD_DbPINVOKE.OdAsCone_m_dTopRadius_set(swigCPtr, value);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      double ret = TD_DbPINVOKE.OdAsCone_m_dTopRadius_get(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public double m_dHeight {
    set {
      TD_DbPINVOKE.OdAsCone_m_dHeight_set(swigCPtr, value);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      double ret = TD_DbPINVOKE.OdAsCone_m_dHeight_get(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Builds a wrapper around an existing native pointer. The pointer is converted before the base
  /// class gets it, but swigCPtr keeps the original value.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public OdAsCone(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdAsCone_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Creates a new native cone and passes true as the ownership flag. The check after construction
  /// throws if the native allocation recorded an error.
  /// </summary>
  public OdAsCone() : this(TD_DbPINVOKE.new_OdAsCone(), true) {
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The native call returns an integer that is cast to OdAsSurface.AsSurfType without a range
  /// check.
  /// </summary>
  public override OdAsSurface.AsSurfType getType() {
    OdAsSurface.AsSurfType ret = (OdAsSurface.AsSurfType)TD_DbPINVOKE.OdAsCone_getType(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Reads this cone's fields from a DWG filer; a null filer reaches native code as a zero handle.
  /// The native status is cast to OdResult and returned, not thrown.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    Teigha.Core.OdResult ret = (Teigha.Core.OdResult)TD_DbPINVOKE.OdAsCone_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Writes the fields to a DWG filer. Nothing is returned, so only a pending native exception
  /// signals a failure.
  /// </summary>
  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdAsCone_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// DXF counterpart of dwgInFields. The native status comes back as an OdResult value.
  /// </summary>
  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    Teigha.Core.OdResult ret = (Teigha.Core.OdResult)TD_DbPINVOKE.OdAsCone_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// DXF counterpart of dwgOutFields. Errors surface only through the pending-exception check.
  /// </summary>
  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdAsCone_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }
}

}
