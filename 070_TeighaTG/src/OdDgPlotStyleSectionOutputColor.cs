/*
 * Wraps a native plot-style output-color section made of three fields: a color style enum, a color
 * index and an RGB value. Each property reads or writes the native field directly through
 * `TG_DbPINVOKE` on every access and rethrows any pending native exception. The wrapper implements
 * `IDisposable`: `Dispose` and the finalizer both pass through the `Dispose(bool)` path, and
 * `swigCMemOwn` records whether this wrapper owns the native memory.
 */
namespace Teigha.TG {

using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

public partial class OdDgPlotStyleSectionOutputColor : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper is responsible for the native object. It is set from the constructor's
  /// `cMemoryOwn`.
  /// </summary>
  protected bool swigCMemOwn;
  private object locker = new object();

  [EditorBrowsable(EditorBrowsableState.Never)]
  public OdDgPlotStyleSectionOutputColor(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgPlotStyleSectionOutputColor obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~OdDgPlotStyleSectionOutputColor() {
    // Runs on the garbage collector's thread and passes false, marking a finalizer call rather
    // than an explicit `Dispose`.
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    // Suppressing finalization after an explicit dispose keeps the finalizer from running the same
    // cleanup a second time.
    GC.SuppressFinalize(this);
  }

  public OdDgPlotStyleOutColorStyle m_uColorStyle {
    set {
      // The enum is written as its int value. The getter casts the stored int back without
      // checking it against the enum.
      TG_DbPINVOKE.OdDgPlotStyleSectionOutputColor_m_uColorStyle_set(swigCPtr, (int)value);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = TG_DbPINVOKE.OdDgPlotStyleSectionOutputColor_m_uColorStyle_get(swigCPtr);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return (OdDgPlotStyleOutColorStyle)ret;
    } 
  }

  public uint m_uColorIndex {
    set {
      // Writes the index straight to the native field, with no range check on the managed side.
      TG_DbPINVOKE.OdDgPlotStyleSectionOutputColor_m_uColorIndex_set(swigCPtr, value);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      uint ret = TG_DbPINVOKE.OdDgPlotStyleSectionOutputColor_m_uColorIndex_get(swigCPtr);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public uint m_clrRGBColor {
    set {
      // The colour is carried as a single packed `uint` and is passed through without
      // interpretation.
      TG_DbPINVOKE.OdDgPlotStyleSectionOutputColor_m_clrRGBColor_set(swigCPtr, value);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      uint ret = TG_DbPINVOKE.OdDgPlotStyleSectionOutputColor_m_clrRGBColor_get(swigCPtr);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Allocates a native instance owned by this wrapper, so disposing it releases the native memory.
  /// </summary>
  public OdDgPlotStyleSectionOutputColor() : this(TG_DbPINVOKE.new_OdDgPlotStyleSectionOutputColor(), true) {
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
