/*
 * Holds a start and end parameter, both doubles, kept in a native object that this wrapper either
 * owns or borrows according to swigCMemOwn. Each property accessor reads or writes the native
 * field through TD_DbPINVOKE and rethrows any pending native exception. The parameterless
 * constructor creates a new native object and owns it. Dispose and the finalizer both end in
 * Dispose(bool).
 */
namespace Teigha.TD {
using System;
using System.Runtime.InteropServices;

public partial class OdLineSegInterval : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Ownership flag taken from the constructor; it records whether this wrapper is responsible for
  /// the native object.
  /// </summary>
  protected bool swigCMemOwn;
  private Object locker = new Object();

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdLineSegInterval(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdLineSegInterval obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~OdLineSegInterval() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    // Finalization is suppressed after explicit disposal, so the same cleanup is not run again
    // from the finalizer.
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// No check is made here, so any double, including one above endParam, is written to the native
  /// field as given.
  /// </summary>
  public double startParam {
    set {
      TD_DbPINVOKE.OdLineSegInterval_startParam_set(swigCPtr, value);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      double ret = TD_DbPINVOKE.OdLineSegInterval_startParam_get(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public double endParam {
    set {
      TD_DbPINVOKE.OdLineSegInterval_endParam_set(swigCPtr, value);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      double ret = TD_DbPINVOKE.OdLineSegInterval_endParam_get(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Chains to the pointer constructor with cMemoryOwn true, so this wrapper owns the freshly
  /// created native object; the pending-exception check runs after that constructor finishes.
  /// </summary>
  public OdLineSegInterval() : this(TD_DbPINVOKE.new_OdLineSegInterval(), true) {
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
