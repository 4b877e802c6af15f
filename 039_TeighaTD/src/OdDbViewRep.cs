/*
 * Wraps a native drawing-view representation object for .NET. Every member calls a TD_DbPINVOKE
 * entry point with the native pointer held in swigCPtr, then checks SWIGPendingException and
 * rethrows any error the native side recorded before returning. Members that hand back new
 * wrappers (cast, createObject and the object-id getters) look up the current MemoryTransaction.
 * With one open, an owning wrapper is registered with the transaction and a second, non-owning
 * wrapper over the same pointer is returned, so the transaction controls release; without one, the
 * caller gets the owning wrapper. Native int results are cast straight to the nested enums or
 * OdResult.
 */
namespace Teigha.TD {
using System;
using System.Runtime.InteropServices;

public class OdDbViewRep : OdDbObject {
  /// <summary>
  /// Raw native pointer for this class; the base class receives the upcast pointer instead, and
  /// every OdDbViewRep entry point in this class is called with this handle rather than the base's.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// Each of these constants is a single distinct bit: 1, 2 and 64.
  /// </summary>
  public const int kShaded = 1;
  public const int kLabelVisibility = 2;
  public const int kScaleFromParent = 64;

private object locker = new object();
  /// <summary>
  /// cMemoryOwn goes to the base and decides whether this wrapper frees the native object; the
  /// pointer is upcast for the base but stored unconverted in swigCPtr.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbViewRep(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbViewRep_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so callers can pass null straight through to native
  /// code; otherwise the stored handle is returned.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbViewRep obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The native side performs the downcast of pObj. With a transaction open the same pointer is
  /// wrapped twice: once owning, kept by the transaction, and once non-owning, returned, so
  /// dropping the returned wrapper leaves release to the transaction.
  /// </summary>
  public static new OdDbViewRep cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction txn = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbViewRep_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbViewRep ret = null;
    if (txn != null) {
      txn.AddObject((OdDbViewRep)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRep), cPtr, true));
      ret = (OdDbViewRep)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRep), cPtr, false);
    } else {
      ret = (OdDbViewRep)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRep), cPtr, true);
    }
    // The check runs after the wrappers are built, so on a native error any owning wrapper is
    // already registered with the transaction when the exception is thrown.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The class descriptor is wrapped without ownership (false), so this wrapper never frees it.
  /// </summary>
  public static new Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewRep_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewRep_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The result comes back typed as plain OdRxObject, not as the type described by protocolClass,
  /// and is wrapped without ownership.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbViewRep_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same ownership split as cast, applied to a newly created native object instead of a converted
  /// one.
  /// </summary>
  public static new OdDbViewRep createObject() {
    Teigha.Core.MemoryTransaction txn = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbViewRep_createObject();
    OdDbViewRep ret = null;
    if (txn != null) {
      txn.AddObject((OdDbViewRep)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRep), cPtr, true));
      ret = (OdDbViewRep)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRep), cPtr, false);
    } else {
      ret = (OdDbViewRep)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRep), cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Values match the native integers that sourceType() casts without any range check.
  /// </summary>
  public enum SourceType {
      kSourceNotDefined = 0,
      kInventorSource = 1,
      kFusionSource = 2,
      kModelSpaceSource = 3
  }

  public enum ViewStyleType {
    kVisibleLines = 0,
    kVisibleAndHiddenLines = 1,
    kShadedVisibleLines = 2,
    kShadedVisibleAndHiddenLines = 3
  }

  /// <summary>
  /// Implicit values run from kBaseTop = 1 to kBaseCurrent = 10; kDetail restarts at 13, giving
  /// kSection = 14 and kProjected = 15, so 11 and 12 have no name. viewType() casts the native int
  /// unchecked, so a native 11 would come back as an unnamed ViewType value rather than raising an
  /// error.
  /// </summary>
  public enum ViewType {
    kBaseFront = 0,
    kBaseTop,
    kBaseRight,
    kBaseBack,
    kBaseBottom,
    kBaseLeft,
    kBaseNEIsometric,
    kBaseNWIsometric,
    kBaseSEIsometric,
    kBaseSWIsometric,
    kBaseCurrent,
    kDetail = 13,
    kSection,
    kProjected
  }

  /// <summary>
  /// The four xform members share one shape: mat is handed to native code by its handle, and the
  /// native int status is returned as OdResult. They differ only in the entry point called.
  /// </summary>
  public Teigha.Core.OdResult sketchModelSpaceToModelSpaceXform(Teigha.Core.OdGeMatrix3d mat) {
    int ret = TD_DbPINVOKE.OdDbViewRep_sketchModelSpaceToModelSpaceXform(swigCPtr, Teigha.Core.OdGeMatrix3d.getCPtr(mat));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public Teigha.Core.OdResult sketchModelSpaceToPaperSpaceXform(Teigha.Core.OdGeMatrix3d mat) {
    int ret = TD_DbPINVOKE.OdDbViewRep_sketchModelSpaceToPaperSpaceXform(swigCPtr, Teigha.Core.OdGeMatrix3d.getCPtr(mat));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public Teigha.Core.OdResult viewModelSpaceToModelSpaceXform(Teigha.Core.OdGeMatrix3d mat) {
    int ret = TD_DbPINVOKE.OdDbViewRep_viewModelSpaceToModelSpaceXform(swigCPtr, Teigha.Core.OdGeMatrix3d.getCPtr(mat));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public Teigha.Core.OdResult viewModelSpaceToPaperSpaceXform(Teigha.Core.OdGeMatrix3d mat) {
    int ret = TD_DbPINVOKE.OdDbViewRep_viewModelSpaceToPaperSpaceXform(swigCPtr, Teigha.Core.OdGeMatrix3d.getCPtr(mat));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Declared new, so it hides the base member. Object ids follow the transaction split: an owning
  /// OdDbObjectId joins the open transaction and a non-owning wrapper over the same pointer is
  /// returned.
  /// </summary>
  public new OdDbObjectId selSetObjId() {
    Teigha.Core.MemoryTransaction txn = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbViewRep_selSetObjId(swigCPtr);
    OdDbObjectId ret = null;
    if (txn != null) {
      txn.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    } else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool isPartialMSView() {
    bool ret = TD_DbPINVOKE.OdDbViewRep_isPartialMSView(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The unsigned native index is returned as is.
  /// </summary>
  public uint viewIndex() {
    uint ret = TD_DbPINVOKE.OdDbViewRep_viewIndex(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The 64-bit unsigned id is passed to native code unchanged; inventorDrawingViewId reads it
  /// back.
  /// </summary>
  public void setInventorDrawingViewId(ulong invDVid) {
    TD_DbPINVOKE.OdDbViewRep_setInventorDrawingViewId(swigCPtr, invDVid);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public ulong inventorDrawingViewId() {
    ulong ret = TD_DbPINVOKE.OdDbViewRep_inventorDrawingViewId(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same id ownership split as selSetObjId.
  /// </summary>
  public OdDbObjectId layoutId() {
    Teigha.Core.MemoryTransaction txn = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbViewRep_layoutId(swigCPtr);
    OdDbObjectId ret = null;
    if (txn != null) {
      txn.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    } else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Wrapped without ownership (false), so the sketch manager's lifetime stays with the native
  /// side.
  /// </summary>
  public OdRxSketchManager getSketchManager() {
    OdRxSketchManager ret = (OdRxSketchManager)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxSketchManager), TD_DbPINVOKE.OdDbViewRep_getSketchManager__SWIG_0(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// viewBlockReference and blockReference call separate native entry points; both return ids with
  /// the transaction split.
  /// </summary>
  public OdDbObjectId viewBlockReference() {
    Teigha.Core.MemoryTransaction txn = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbViewRep_viewBlockReference(swigCPtr);
    OdDbObjectId ret = null;
    if (txn != null) {
      txn.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    } else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId blockReference() {
    Teigha.Core.MemoryTransaction txn = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbViewRep_blockReference(swigCPtr);
    OdDbObjectId ret = null;
    if (txn != null) {
      txn.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    } else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId viewBorderId() {
    Teigha.Core.MemoryTransaction txn = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbViewRep_viewBorderId(swigCPtr);
    OdDbObjectId ret = null;
    if (txn != null) {
      txn.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    } else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId viewportId() {
    Teigha.Core.MemoryTransaction txn = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbViewRep_viewportId(swigCPtr);
    OdDbObjectId ret = null;
    if (txn != null) {
      txn.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    } else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native int is cast to SourceType without checking that it is a named value.
  /// </summary>
  public OdDbViewRep.SourceType sourceType() {
    int ret = TD_DbPINVOKE.OdDbViewRep_sourceType(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (OdDbViewRep.SourceType)ret;
  }

  /// <summary>
  /// The string is returned exactly as marshalled from native code.
  /// </summary>
  public string label() {
    string ret = TD_DbPINVOKE.OdDbViewRep_label(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool labelVisibility() {
    bool ret = TD_DbPINVOKE.OdDbViewRep_labelVisibility(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native double is returned unchanged.
  /// </summary>
  public double scale() {
    double ret = TD_DbPINVOKE.OdDbViewRep_scale(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool isShaded() {
    bool ret = TD_DbPINVOKE.OdDbViewRep_isShaded(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint shadeResolution() {
    uint ret = TD_DbPINVOKE.OdDbViewRep_shadeResolution(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Cast unchecked, like sourceType.
  /// </summary>
  public OdDbViewRep.ViewStyleType viewStyleType() {
    int ret = TD_DbPINVOKE.OdDbViewRep_viewStyleType(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (OdDbViewRep.ViewStyleType)ret;
  }

  public OdDbViewRep.ViewType viewType() {
    int ret = TD_DbPINVOKE.OdDbViewRep_viewType(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (OdDbViewRep.ViewType)ret;
  }

  /// <summary>
  /// Returns nothing; eye, target and upVector are passed to native code by their handles.
  /// </summary>
  public void camera(Teigha.Core.OdGePoint3d eye, Teigha.Core.OdGePoint3d target, Teigha.Core.OdGeVector3d upVector) {
    TD_DbPINVOKE.OdDbViewRep_camera(swigCPtr, Teigha.Core.OdGePoint3d.getCPtr(eye), Teigha.Core.OdGePoint3d.getCPtr(target), Teigha.Core.OdGeVector3d.getCPtr(upVector));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public double rotationAngle() {
    double ret = TD_DbPINVOKE.OdDbViewRep_rotationAngle(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The returned point wrapper owns its native memory (true) whatever the transaction state,
  /// unlike the object-id getters.
  /// </summary>
  public Teigha.Core.OdGePoint2d viewBasePoint() {
    Teigha.Core.OdGePoint2d ret = new Teigha.Core.OdGePoint2d(TD_DbPINVOKE.OdDbViewRep_viewBasePoint(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same always-owning wrap as viewBasePoint.
  /// </summary>
  public Teigha.Core.OdGePoint3d center() {
    Teigha.Core.OdGePoint3d ret = new Teigha.Core.OdGePoint3d(TD_DbPINVOKE.OdDbViewRep_center(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The scale is passed through unchanged and the native status is returned as OdResult.
  /// </summary>
  public Teigha.Core.OdResult updateViewportScale(double scale) {
    int ret = TD_DbPINVOKE.OdDbViewRep_updateViewportScale(swigCPtr, scale);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public bool isScaleFromParent() {
    bool ret = TD_DbPINVOKE.OdDbViewRep_isScaleFromParent(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The flag is passed to native code; isScaleFromParent reads it back.
  /// </summary>
  public void setScaleFromParent(bool fromParent) {
    TD_DbPINVOKE.OdDbViewRep_setScaleFromParent(swigCPtr, fromParent);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Static and taking a raw pointer, so it can report the native class name without a wrapper for
  /// that pointer.
  /// </summary>
  protected static string getRealClassName(global::System.IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbViewRep_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The vb_ members forward to the matching plain members and return the same result.
  /// </summary>
  public OdDbViewRep.SourceType vb_sourceType() {
    return sourceType();
  }

  public OdDbViewRep.ViewStyleType vb_viewStyleType() {
    return viewStyleType();
  }

  public OdDbViewRep.ViewType vb_viewType() {
    return viewType();
  }

  public double vb_rotationAngle() {
    return rotationAngle();
  }

  /// <summary>
  /// Virtual forwarder to the inherited drawableType.
  /// </summary>
  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
    return drawableType();
  }
}

}
