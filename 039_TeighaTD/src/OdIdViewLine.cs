/*
 * Wraps a native line entity that also records a viewport object id, with every member routed
 * through TD_DbPINVOKE on swigCPtr. After each native call the wrapper checks for a pending native
 * exception and throws it in managed code. Members that return new wrappers (cast, createObject,
 * vportId) consult the current MemoryTransaction. When there is none, the caller's wrapper owns
 * the native object. Inside a transaction, an owning wrapper is registered with it, and the caller
 * receives a non-owning wrapper on the same pointer. Drawing, DWG filing and explode are passed
 * through to the native implementation.
 */
namespace Teigha.TD {
using System;
using System.Runtime.InteropServices;

public class OdIdViewLine : OdDbLine {
  private HandleRef swigCPtr;
  private Object locker = new Object();

  /// <summary>
  /// The base constructor gets the natively upcast pointer, and swigCPtr keeps the original one,
  /// which is the pointer every OdIdViewLine_ call below uses.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdIdViewLine(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdIdViewLine_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Returns a zero HandleRef for null, so a missing wrapper reaches native code as a null pointer
  /// rather than causing an exception here.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdIdViewLine obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Converts any OdRxObject to this type natively, then wraps the resulting pointer as returned,
  /// with ownership decided by whether a transaction is current.
  /// </summary>
  public static OdIdViewLine cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdIdViewLine_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdIdViewLine ret = null;
    if (mtr == null)
      ret = (OdIdViewLine)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewLine), cPtr, true);
    else
    {
      // The transaction receives the owning wrapper and the caller gets a second, non-owning
      // wrapper, so the native object's lifetime is tied to the transaction rather than to the
      // returned reference.
      mtr.AddObject(((OdIdViewLine)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewLine), cPtr, true)));
      ret = (OdIdViewLine)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewLine), cPtr, false);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// No instance is involved: the static descriptor for this class is returned in a non-owning
  /// wrapper.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdIdViewLine_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Asks the native instance for its actual class, which is how a caller can tell the runtime type
  /// of the object behind swigCPtr.
  /// </summary>
  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdIdViewLine_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Native queryX result is wrapped as a non-owning OdRxObject; the caller casts it to the
  /// protocol class it requested.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdIdViewLine_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates a fresh native line and applies the same owning/non-owning split as cast.
  /// </summary>
  public static OdIdViewLine createObject() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdIdViewLine_createObject();
    OdIdViewLine ret = null;
    if (mtr == null)
      ret = (OdIdViewLine)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewLine), cPtr, true);
    else
    {
      mtr.AddObject(((OdIdViewLine)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewLine), cPtr, true)));
      ret = (OdIdViewLine)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdIdViewLine), cPtr, false);
    }
    // Thrown only after ownership has been settled, so a transaction may already hold the new
    // object when this exception leaves the method.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The returned id is wrapped directly with new OdDbObjectId; under a transaction the owning copy
  /// goes to AddObject and a non-owning copy is returned.
  /// </summary>
  public OdDbObjectId vportId() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdIdViewLine_vportId(swigCPtr);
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
    TD_DbPINVOKE.OdIdViewLine_setVportId(swigCPtr, OdDbObjectId.getCPtr(id));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The OdResult from native reading is returned to the caller unchanged; only a pending native
  /// exception makes this method throw.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    Teigha.Core.OdResult ret = (Teigha.Core.OdResult)TD_DbPINVOKE.OdIdViewLine_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdIdViewLine_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns whatever boolean the native world-draw call produced.
  /// </summary>
  public override bool subWorldDraw(Teigha.Core.OdGiWorldDraw pWd) {
    bool ret = TD_DbPINVOKE.OdIdViewLine_subWorldDraw(swigCPtr, Teigha.Core.OdGiWorldDraw.getCPtr(pWd));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void subViewportDraw(Teigha.Core.OdGiViewportDraw pViewportDraw) {
    TD_DbPINVOKE.OdIdViewLine_subViewportDraw(swigCPtr, Teigha.Core.OdGiViewportDraw.getCPtr(pViewportDraw));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Marked virtual, not override; the caller's array is handed over by native pointer for the
  /// native explode to work on.
  /// </summary>
  public virtual Teigha.Core.OdResult subExplode(Teigha.Core.OdRxObjectPtrArray entitySet) {
    Teigha.Core.OdResult ret = (Teigha.Core.OdResult)TD_DbPINVOKE.OdIdViewLine_subExplode(swigCPtr, Teigha.Core.OdRxObjectPtrArray.getCPtr(entitySet));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static and pointer-based, so the native class name can be read from a raw pointer before it is
  /// wrapped.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdIdViewLine_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each vb_ member from here on just calls the inherited member of the same name without the
  /// prefix and returns its result.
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
