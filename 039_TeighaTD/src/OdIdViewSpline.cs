/*
 * Wraps a native spline entity that also holds a viewport object id, calling TD_DbPINVOKE with
 * swigCPtr for each operation. Every native call is followed by a check that rethrows a pending
 * native exception as a managed one. cast, createObject and vportId branch on the current
 * MemoryTransaction. Without one, the returned wrapper owns the native object. With one, the
 * transaction gets an owning wrapper and the caller a non-owning wrapper on the same pointer.
 * Drawing, DWG filing and explode overrides delegate to native code, and the vb_ members forward
 * to inherited spline and entity members.
 */
namespace Teigha.TD {
using System;
using System.Runtime.InteropServices;

public class OdIdViewSpline : OdDbSpline {
  private HandleRef swigCPtr;
  private Object locker = new Object();

  /// <summary>
  /// swigCPtr holds the pointer as given, while the base class is built from the natively upcast
  /// pointer; cMemoryOwn is handed only to the base.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdIdViewSpline(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdIdViewSpline_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// For a null wrapper this returns IntPtr.Zero wrapped in a HandleRef, so native calls see a null
  /// pointer and nothing throws here.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdIdViewSpline obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The native cast yields the pointer viewed as a spline of this type; it is wrapped as returned,
  /// and who owns it depends on whether a transaction is current.
  /// </summary>
  public static OdIdViewSpline cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdIdViewSpline_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdIdViewSpline ret = null;
    if (mtr == null)
      ret = (OdIdViewSpline)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewSpline), cPtr, true);
    else
    {
      // Only the wrapper registered with the transaction is created owning; the returned wrapper
      // shares cPtr with ownership false.
      mtr.AddObject(((OdIdViewSpline)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewSpline), cPtr, true)));
      ret = (OdIdViewSpline)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewSpline), cPtr, false);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static lookup of this class's descriptor; no instance pointer is passed and the wrapper does
  /// not own the descriptor.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdIdViewSpline_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Queries the instance behind swigCPtr, so the result reflects the native object's actual class
  /// rather than the static one from desc.
  /// </summary>
  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdIdViewSpline_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The protocol object comes back as a non-owning OdRxObject that the caller casts to the
  /// requested protocol type.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdIdViewSpline_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same transaction-dependent ownership as cast, for a newly created native spline.
  /// </summary>
  public static OdIdViewSpline createObject() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdIdViewSpline_createObject();
    OdIdViewSpline ret = null;
    if (mtr == null)
      ret = (OdIdViewSpline)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewSpline), cPtr, true);
    else
    {
      mtr.AddObject(((OdIdViewSpline)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewSpline), cPtr, true)));
      ret = (OdIdViewSpline)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewSpline), cPtr, false);
    }
    // Raised only after the wrappers exist, so in the transaction branch the new object is already
    // registered when a native error is thrown.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Builds the id wrapper with new OdDbObjectId instead of the factory helper, keeping the
  /// owning/non-owning split under a transaction.
  /// </summary>
  public OdDbObjectId vportId() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdIdViewSpline_vportId(swigCPtr);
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
    TD_DbPINVOKE.OdIdViewSpline_setVportId(swigCPtr, OdDbObjectId.getCPtr(id));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The native read result is cast straight to OdResult and returned; a failure code is reported
  /// by value, not thrown.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    Teigha.Core.OdResult ret = (Teigha.Core.OdResult)TD_DbPINVOKE.OdIdViewSpline_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdIdViewSpline_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The boolean from the native world-draw is returned without change.
  /// </summary>
  public override bool subWorldDraw(Teigha.Core.OdGiWorldDraw pWd) {
    bool ret = TD_DbPINVOKE.OdIdViewSpline_subWorldDraw(swigCPtr, Teigha.Core.OdGiWorldDraw.getCPtr(pWd));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void subViewportDraw(Teigha.Core.OdGiViewportDraw pViewportDraw) {
    TD_DbPINVOKE.OdIdViewSpline_subViewportDraw(swigCPtr, Teigha.Core.OdGiViewportDraw.getCPtr(pViewportDraw));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Here explode is an override, and entitySet goes to native code by pointer, so the native side
  /// works on the caller's array.
  /// </summary>
  public override Teigha.Core.OdResult subExplode(Teigha.Core.OdRxObjectPtrArray entitySet) {
    Teigha.Core.OdResult ret = (Teigha.Core.OdResult)TD_DbPINVOKE.OdIdViewSpline_subExplode(swigCPtr, Teigha.Core.OdRxObjectPtrArray.getCPtr(entitySet));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Reads the native class name from a raw pointer, so it works before any wrapper exists for that
  /// pointer.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdIdViewSpline_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// vb_type and the vb_ members after it only forward to the inherited member of the same name
  /// without the prefix.
  /// </summary>
  public OdDbSpline.SplineType vb_type() {
    return type();
  }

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
