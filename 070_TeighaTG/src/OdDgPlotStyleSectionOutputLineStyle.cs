/*
 * Wraps a native plot-style output-line-style section made of a line style name, a scale and an
 * adaptive-scale flag. Each property forwards its get or set straight to the native field through
 * `TG_DbPINVOKE`, with nothing cached, and rethrows pending native exceptions. Lifetime follows
 * the `IDisposable` pattern: `swigCMemOwn` marks ownership, and the finalizer and `Dispose` both
 * route into `Dispose(bool)`.
 */
namespace Teigha.TG {

using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

public partial class OdDgPlotStyleSectionOutputLineStyle : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Whether this wrapper owns the native object, taken from `cMemoryOwn`.
  /// </summary>
  protected bool swigCMemOwn;
  private object locker = new object();

  [EditorBrowsable(EditorBrowsableState.Never)]
  public OdDgPlotStyleSectionOutputLineStyle(IntPtr cPtr, bool cMemoryOwn) {
    // The ownership flag is fixed at construction and is not changed by the code shown here.
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgPlotStyleSectionOutputLineStyle obj) {
    // A null wrapper maps to a handle around `IntPtr.Zero`.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~OdDgPlotStyleSectionOutputLineStyle() {
    // The finalizer path, passing false for a garbage-collector call.
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    // Stops the finalizer after explicit disposal so cleanup is not repeated.
    GC.SuppressFinalize(this);
  }

  public string m_strLineStyleName {
    set {
      // The string is marshalled to the native side on every set. Each get marshals a new managed
      // string back.
      TG_DbPINVOKE.OdDgPlotStyleSectionOutputLineStyle_m_strLineStyleName_set(swigCPtr, value);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = TG_DbPINVOKE.OdDgPlotStyleSectionOutputLineStyle_m_strLineStyleName_get(swigCPtr);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public double m_dLineStyleScale {
    set {
      // The scale goes to the native field as given, with no managed check for zero or negative
      // values.
      TG_DbPINVOKE.OdDgPlotStyleSectionOutputLineStyle_m_dLineStyleScale_set(swigCPtr, value);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      double ret = TG_DbPINVOKE.OdDgPlotStyleSectionOutputLineStyle_m_dLineStyleScale_get(swigCPtr);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool m_bAdaptiveLineScale {
    set {
      // The flag is stored natively. Each read queries the native field again.
      TG_DbPINVOKE.OdDgPlotStyleSectionOutputLineStyle_m_bAdaptiveLineScale_set(swigCPtr, value);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = TG_DbPINVOKE.OdDgPlotStyleSectionOutputLineStyle_m_bAdaptiveLineScale_get(swigCPtr);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Creates a native instance owned by this wrapper and surfaces any native construction error.
  /// </summary>
  public OdDgPlotStyleSectionOutputLineStyle() : this(TG_DbPINVOKE.new_OdDgPlotStyleSectionOutputLineStyle(), true) {
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
