/*
 * Wraps a native fusion view-representation source, derived from OdDbViewRepSource, and exposes
 * creation, casting, runtime class queries and the kind of source it represents. Each call goes to
 * TD_DbPINVOKE and is followed by a check that rethrows a pending native exception. Wrappers
 * returned by cast and createObject are owned by the current MemoryTransaction when one is open,
 * and by the caller otherwise.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdDbViewRepFusionSource : OdDbViewRepSource {
  /// <summary>
  /// This class's own native pointer, kept apart from the upcast pointer held by OdDbViewRepSource.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbViewRepFusionSource(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbViewRepFusionSource_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbViewRepFusionSource obj) {
    // A null wrapper yields a zero pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static OdDbViewRepFusionSource cast(Teigha.Core.OdRxObject pObj) {
    global::Teigha.Core.MemoryTransaction memoryTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbViewRepFusionSource_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbViewRepFusionSource ret;
    // With a transaction, the owning wrapper goes to the transaction and the caller gets a
    // non-owning one. Otherwise the caller's wrapper owns the native object.
    if (memoryTransaction != null)
    {
      memoryTransaction.AddObject((IDisposable)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepFusionSource), cPtr, true));
      ret = (OdDbViewRepFusionSource)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepFusionSource), cPtr, false);
    }
    else
      ret = (OdDbViewRepFusionSource)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepFusionSource), cPtr, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public new static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewRepFusionSource_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    // Asks the native object for its class through this wrapper's pointer. The descriptor wrapper
    // is non-owning.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewRepFusionSource_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // The extension found for protocolClass is wrapped without taking ownership.
    Teigha.Core.OdRxObject ret = (Teigha.Core.OdRxObject)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbViewRepFusionSource_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public new static OdDbViewRepFusionSource createObject() {
    global::Teigha.Core.MemoryTransaction memoryTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // Creates a new native object and applies the same ownership split as cast.
    IntPtr cPtr = TD_DbPINVOKE.OdDbViewRepFusionSource_createObject();
    OdDbViewRepFusionSource ret;
    if (memoryTransaction != null)
    {
      memoryTransaction.AddObject((IDisposable)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepFusionSource), cPtr, true));
      ret = (OdDbViewRepFusionSource)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepFusionSource), cPtr, false);
    }
    else
      ret = (OdDbViewRepFusionSource)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepFusionSource), cPtr, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override OdDbViewRep.SourceType type() {
    // Overrides the base type() with a native call that returns an int, which is cast to
    // OdDbViewRep.SourceType without a range check.
    int ret = TD_DbPINVOKE.OdDbViewRepFusionSource_type(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (OdDbViewRep.SourceType)ret;
  }

  protected new static string getRealClassName(IntPtr ptr) {
    // Uses this class's native name lookup for the given pointer, hiding the base version.
    string ret = TD_DbPINVOKE.OdDbViewRepFusionSource_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Overrides vb_type by forwarding to type, so it reports this class's native answer.
  /// </summary>
  public override OdDbViewRep.SourceType vb_type() {
    return type();
  }

  /// <summary>
  /// Exposes the inherited drawableType through a virtual member.
  /// </summary>
  public virtual global::Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
    return drawableType();
  }

}

}
