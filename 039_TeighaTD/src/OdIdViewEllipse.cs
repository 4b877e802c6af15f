/*
 * Wraps a native ellipse entity that also stores a viewport object id, and exposes it to .NET
 * through TD_DbPINVOKE entry points. Each member hands swigCPtr to a native function and then
 * rethrows any exception the native side left pending, so a native error surfaces as a managed
 * exception right after the call. cast, createObject and vportId look up the current
 * MemoryTransaction. With no transaction, the caller's wrapper owns the native object. With one,
 * an owning wrapper goes to the transaction and the caller gets a non-owning wrapper over the same
 * pointer. Drawing, filing and explode members go straight to native code.
 */
namespace Teigha.TD {
using System;
using System.Runtime.InteropServices;

public class OdIdViewEllipse : OdDbEllipse {
  private HandleRef swigCPtr;
  private Object locker = new Object();

  /// <summary>
  /// The base class receives the pointer after the native upcast, while swigCPtr keeps the pointer
  /// exactly as given, so this class's own native calls use the derived-type pointer; cMemoryOwn is
  /// passed only to the base.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdIdViewEllipse(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdIdViewEllipse_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper gives a HandleRef holding IntPtr.Zero, so native calls receive a null pointer
  /// instead of this method throwing.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdIdViewEllipse obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The native cast returns pObj's pointer viewed as this type, and a wrapper is built around that
  /// pointer as returned; ownership then follows the transaction rule.
  /// </summary>
  public static OdIdViewEllipse cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdIdViewEllipse_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdIdViewEllipse ret = null;
    if (mtr == null)
      ret = (OdIdViewEllipse)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewEllipse), cPtr, true);
    else
    {
      // Two wrappers share cPtr here: the one given to AddObject is created owning and the
      // returned one is created non-owning, so only the transaction's wrapper carries ownership.
      mtr.AddObject(((OdIdViewEllipse)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewEllipse), cPtr, true)));
      ret = (OdIdViewEllipse)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewEllipse), cPtr, false);
    }
    // The pending-exception check runs after the wrappers are built, so in the transaction branch
    // the owning wrapper is already registered by the time a native error is thrown.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static, so the class descriptor is fetched without any instance pointer; the descriptor
  /// wrapper is created non-owning.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdIdViewEllipse_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unlike desc, this asks the native object itself, through swigCPtr, for its runtime class.
  /// </summary>
  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdIdViewEllipse_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The result is wrapped as a plain OdRxObject with ownership false, so callers that need the
  /// protocol type cast it themselves.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdIdViewEllipse_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same ownership branching as cast, applied to a newly created native object.
  /// </summary>
  public static OdIdViewEllipse createObject() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdIdViewEllipse_createObject();
    OdIdViewEllipse ret = null;
    if (mtr == null)
      ret = (OdIdViewEllipse)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewEllipse), cPtr, true);
    else
    {
      mtr.AddObject(((OdIdViewEllipse)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewEllipse), cPtr, true)));
      ret = (OdIdViewEllipse)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewEllipse), cPtr, false);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The id wrapper is built with new OdDbObjectId rather than through the factory helper, but it
  /// follows the same owning/non-owning split when a transaction is active.
  /// </summary>
  public OdDbObjectId vportId() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdIdViewEllipse_vportId(swigCPtr);
	OdDbObjectId ret = null;
    if (mtr == null)
      ret = new OdDbObjectId(cPtr, true);
    else
    {
      mtr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setVportId(OdDbObjectId id) {
    TD_DbPINVOKE.OdIdViewEllipse_setVportId(swigCPtr, OdDbObjectId.getCPtr(id));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The native result code is cast to the managed OdResult enum and returned; a failing code is
  /// not turned into an exception here, only a pending native exception is.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    Teigha.Core.OdResult ret = (Teigha.Core.OdResult)TD_DbPINVOKE.OdIdViewEllipse_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdIdViewEllipse_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The native boolean is returned as it comes back from the drawing call.
  /// </summary>
  public override bool subWorldDraw(Teigha.Core.OdGiWorldDraw pWd) {
    bool ret = TD_DbPINVOKE.OdIdViewEllipse_subWorldDraw(swigCPtr, Teigha.Core.OdGiWorldDraw.getCPtr(pWd));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void subViewportDraw(Teigha.Core.OdGiViewportDraw pViewportDraw) {
    TD_DbPINVOKE.OdIdViewEllipse_subViewportDraw(swigCPtr, Teigha.Core.OdGiViewportDraw.getCPtr(pViewportDraw));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Declared virtual here rather than override; entitySet is passed by its native pointer, so the
  /// native side works on the caller's own array.
  /// </summary>
  public virtual Teigha.Core.OdResult subExplode(Teigha.Core.OdRxObjectPtrArray entitySet) {
    Teigha.Core.OdResult ret = (Teigha.Core.OdResult)TD_DbPINVOKE.OdIdViewEllipse_subExplode(swigCPtr, Teigha.Core.OdRxObjectPtrArray.getCPtr(entitySet));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Takes a raw pointer instead of an instance, so it can query a native object's class name
  /// before any wrapper for it exists.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdIdViewEllipse_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each vb_ member below only forwards to the inherited member of the same name without the
  /// prefix, with no native call or exception check of its own.
  /// </summary>
  public void vb_gripStatus(Teigha.Core.GripStat status) {
    gripStatus(status);
  }

  public Visibility vb_visibility() {
    return visibility();
  }

  public string vb_material() {
    return material();
  }

  public virtual CollisionType vb_collisionType() {
    return collisionType();
  }

  public string vb_linetype() {
    return linetype();
  }

  public Teigha.Core.LineWeight vb_lineWeight() {
    return lineWeight();
  }

  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
    return drawableType();
  }
}
}
