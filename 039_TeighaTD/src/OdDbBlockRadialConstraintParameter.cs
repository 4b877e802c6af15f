/*
 * Wraps a native radial constraint parameter for .NET through P/Invoke calls into TD_DbPINVOKE.
 * The class keeps its own native pointer, and the base class receives an upcast copy of it. The
 * factory methods cast and createObject choose who owns the native object depending on whether a
 * memory transaction is open. Every native call is followed by a check that rethrows any exception
 * the native side left pending. The vb_ methods expose inherited accessors under alternate names.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdDbBlockRadialConstraintParameter : OdDbBlockConstraintParameter {
  /// <summary>
  /// Pointer exactly as passed to the constructor, before upcasting; every instance call in this
  /// class sends this handle to native code.
  /// </summary>
  private HandleRef swigCPtr;
  private Object locker = new Object();

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbBlockRadialConstraintParameter(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbBlockRadialConstraintParameter_SWIGUpcast(cPtr), cMemoryOwn) {
    // A HandleRef that names this wrapper keeps the managed object from being collected while a
    // native call that uses the pointer is running.
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static new HandleRef getCPtr(OdDbBlockRadialConstraintParameter obj) {
    // A null wrapper becomes a handle with a zero pointer, so native code receives null instead of
    // a NullReferenceException being thrown here.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public new static OdDbBlockRadialConstraintParameter cast(Teigha.Core.OdRxObject pObj)
  {
    Teigha.Core.MemoryTransaction _mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // The native cast runs before the transaction branch, so both wrappers below refer to the same
    // pRet.
    IntPtr pRet = TD_DbPINVOKE.OdDbBlockRadialConstraintParameter_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbBlockRadialConstraintParameter ret = null;
    // With an open transaction, an owning wrapper goes to the transaction, which controls release,
    // and the caller gets a non-owning wrapper. Without a transaction, the caller's wrapper owns
    // the native object.
    if(_mt != null) {
      _mt.AddObject((OdDbBlockRadialConstraintParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockRadialConstraintParameter), pRet, true));
      ret = (OdDbBlockRadialConstraintParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockRadialConstraintParameter), pRet, false);
    }
    else {
      ret = (OdDbBlockRadialConstraintParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockRadialConstraintParameter), pRet, true);
    }
    // This check runs only after the wrappers exist, so a pending native error still surfaces even
    // though a wrapper was already built.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static Teigha.Core.OdRxClass desc() {
    // The class descriptor is wrapped without ownership, so disposing the returned OdRxClass does
    // not release the native descriptor.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbBlockRadialConstraintParameter_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbBlockRadialConstraintParameter_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // The protocol object is returned as a non-owning base OdRxObject, and callers must cast it
    // themselves.
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbBlockRadialConstraintParameter_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static OdDbBlockRadialConstraintParameter createObject() {
    // Follows the same ownership split as cast, but for a newly created native object.
    Teigha.Core.MemoryTransaction _mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pRet = TD_DbPINVOKE.OdDbBlockRadialConstraintParameter_createObject();
    OdDbBlockRadialConstraintParameter ret = null;
    if(_mt != null) {
      _mt.AddObject((OdDbBlockRadialConstraintParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockRadialConstraintParameter), pRet, true));
      ret = (OdDbBlockRadialConstraintParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockRadialConstraintParameter), pRet, false);
    }
    else {
      ret = (OdDbBlockRadialConstraintParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockRadialConstraintParameter), pRet, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    // The native status code is cast straight to OdResult, and read failures are reported through
    // that value instead of an exception.
    Teigha.Core.OdResult ret = (Teigha.Core.OdResult)TD_DbPINVOKE.OdDbBlockRadialConstraintParameter_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockRadialConstraintParameter_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    Teigha.Core.OdResult ret = (Teigha.Core.OdResult)TD_DbPINVOKE.OdDbBlockRadialConstraintParameter_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockRadialConstraintParameter_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Static and given a raw pointer, so the native class name can be read before a wrapper of the
  /// right type exists.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbBlockRadialConstraintParameter_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public
virtual string vb_name() {
  // Forwards to the inherited name(), adding no behaviour of its own.
  return name();
}

  public
virtual OdDbBlockElement.HistoryCompression vb_historyCompression() {
  return historyCompression();
}

  /// <summary>
  /// Not virtual, unlike the other vb_ members, so subclasses cannot override it.
  /// </summary>
  public
uint vb_nodeId() {
  return nodeId();
}

  public
virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
  return drawableType();
}

}

}
