/*
 * Wraps a native linetype table record so managed code can read and edit its comment text,
 * scale-to-fit flag, pattern length, dash count and per-dash data through P/Invoke calls on
 * TD_DbPINVOKE. Every member passes swigCPtr, the native pointer kept by the constructor, to a
 * matching native entry point. It then checks SWIGPendingException and rethrows any error the
 * native side queued before returning. The factory methods cast and createObject look at the
 * current MemoryTransaction to decide which managed wrapper owns the native object. Per-dash
 * members forward dashIndex without any managed range check.
 */
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {

public class OdDbLinetypeTableRecord : OdDbSymbolTableRecord {
  /// <summary>
  /// Native pointer handed to every TD_DbPINVOKE call of this class; as a HandleRef it keeps this
  /// wrapper reachable while each call runs.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new Object();
  /// <summary>
  /// The base class receives the pointer after OdDbLinetypeTableRecord_SWIGUpcast, so base members
  /// act on the symbol-table-record view. swigCPtr keeps the unconverted pointer for this class's
  /// own calls, and cMemoryOwn is handed to the base unchanged.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbLinetypeTableRecord(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbLinetypeTableRecord_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null argument yields a HandleRef over IntPtr.Zero, so passing null into a native call sends
  /// a null pointer instead of failing here with a NullReferenceException.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbLinetypeTableRecord obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Asks the native side to cast pObj to this type and wraps the returned pointer. With an active
  /// MemoryTransaction, two wrappers are built over the same pointer: one with ownership flag true
  /// is handed to the transaction through AddObject, and one with flag false is returned. Without a
  /// transaction, the returned wrapper is created with ownership true.
  /// </summary>
  public static OdDbLinetypeTableRecord cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbLinetypeTableRecord result = null;
    if((object)mtr != null) {
        mtr.AddObject((IDisposable)(OdDbLinetypeTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinetypeTableRecord), ret, true));
        result = (OdDbLinetypeTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinetypeTableRecord), ret, false);
    } else {
        result = (OdDbLinetypeTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinetypeTableRecord), ret, true);
    }
    // This check runs only after wrapping, so with a transaction the owning wrapper has already
    // been added to it when a queued native error is rethrown.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return result;
  }

  /// <summary>
  /// Static lookup of this class's descriptor; the result is wrapped with ownership false, so the
  /// returned OdRxClass wrapper does not own the native descriptor.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbLinetypeTableRecord_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Instance counterpart of desc: it passes swigCPtr, so the class comes from the native object
  /// behind this wrapper; the result is again non-owning.
  /// </summary>
  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbLinetypeTableRecord_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// protocolClass goes through getCPtr, so null reaches native code as a zero pointer; the result
  /// is wrapped as a plain OdRxObject with ownership false.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbLinetypeTableRecord_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Uses the same transaction-based ownership scheme as cast, but the pointer comes from a fresh
  /// native construction rather than from converting an existing object.
  /// </summary>
  public static OdDbLinetypeTableRecord createObject() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_createObject();
    OdDbLinetypeTableRecord result = null;
    if((object)mtr != null) {
        mtr.AddObject((IDisposable)(OdDbLinetypeTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinetypeTableRecord), ret, true));
        result = (OdDbLinetypeTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinetypeTableRecord), ret, false);
    } else {
        result = (OdDbLinetypeTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinetypeTableRecord), ret, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return result;
  }

  public string comments() {
    string ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_comments(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// sComment is passed straight to the native setter; no managed null or length check is made.
  /// </summary>
  public void setComments(string sComment) {
    TD_DbPINVOKE.OdDbLinetypeTableRecord_setComments(swigCPtr, sComment);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool isScaledToFit() {
    bool ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_isScaledToFit(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setIsScaledToFit(bool bScaleToFit) {
    TD_DbPINVOKE.OdDbLinetypeTableRecord_setIsScaledToFit(swigCPtr, bScaleToFit);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public double patternLength() {
    double ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_patternLength(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setPatternLength(double vLength) {
    TD_DbPINVOKE.OdDbLinetypeTableRecord_setPatternLength(swigCPtr, vLength);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public int numDashes() {
    int ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_numDashes(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Only forwards the count; no managed code resizes or checks per-dash data, so any adjustment of
  /// the dash entries is up to the native side.
  /// </summary>
  public void setNumDashes(int numberDashes) {
    TD_DbPINVOKE.OdDbLinetypeTableRecord_setNumDashes(swigCPtr, numberDashes);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// dashIndex is forwarded unchecked, for example -1 or a value past numDashes; any error the
  /// native side queues for it is rethrown by the pending-exception check.
  /// </summary>
  public double dashLengthAt(int dashIndex) {
    double ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_dashLengthAt(swigCPtr, dashIndex);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setDashLengthAt(int dashIndex, double dashLength) {
    TD_DbPINVOKE.OdDbLinetypeTableRecord_setDashLengthAt(swigCPtr, dashIndex, dashLength);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Wraps the returned native id in a new OdDbObjectId. With an active transaction, the owning
  /// copy (flag true) goes to the transaction and a non-owning copy is returned, the same as in
  /// cast; otherwise the returned copy owns it.
  /// </summary>
  public OdDbObjectId shapeStyleAt(int dashIndex) {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_shapeStyleAt(swigCPtr, dashIndex);
    OdDbObjectId result = null;
    if((object)mtr != null) {
        mtr.AddObject((IDisposable)new OdDbObjectId(ret, true));
        result = new OdDbObjectId(ret, false);
    }
    else {
        result = new OdDbObjectId(ret, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return result;
  }

  /// <summary>
  /// idTextStyle is converted with getCPtr, so a null id is sent as a zero pointer.
  /// </summary>
  public void setShapeStyleAt(int dashIndex, OdDbObjectId idTextStyle) {
    TD_DbPINVOKE.OdDbLinetypeTableRecord_setShapeStyleAt(swigCPtr, dashIndex, OdDbObjectId.getCPtr(idTextStyle));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public ushort shapeNumberAt(int dashIndex) {
    ushort ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_shapeNumberAt(swigCPtr, dashIndex);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setShapeNumberAt(int dashIndex, ushort shapeNumber) {
    TD_DbPINVOKE.OdDbLinetypeTableRecord_setShapeNumberAt(swigCPtr, dashIndex, shapeNumber);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public string textAt(int dashIndex) {
    string ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_textAt(swigCPtr, dashIndex);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setTextAt(int dashIndex, string textString) {
    TD_DbPINVOKE.OdDbLinetypeTableRecord_setTextAt(swigCPtr, dashIndex, textString);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The vector wrapper is created with ownership true and without consulting the
  /// MemoryTransaction, so the caller's wrapper owns the returned native vector, unlike the id
  /// returned by shapeStyleAt.
  /// </summary>
  public Teigha.Core.OdGeVector2d shapeOffsetAt(int dashIndex) {
    Teigha.Core.OdGeVector2d ret = new Teigha.Core.OdGeVector2d(TD_DbPINVOKE.OdDbLinetypeTableRecord_shapeOffsetAt(swigCPtr, dashIndex), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes the raw IntPtr from getCPtr(shapeOffset).Handle instead of the HandleRef itself; a null
  /// shapeOffset therefore arrives as IntPtr.Zero.
  /// </summary>
  public void setShapeOffsetAt(int dashIndex, Teigha.Core.OdGeVector2d shapeOffset) {
    TD_DbPINVOKE.OdDbLinetypeTableRecord_setShapeOffsetAt(swigCPtr, dashIndex, Teigha.Core.OdGeVector2d.getCPtr(shapeOffset).Handle);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public double shapeScaleAt(int dashIndex) {
    double ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_shapeScaleAt(swigCPtr, dashIndex);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setShapeScaleAt(int dashIndex, double shapeScale) {
    TD_DbPINVOKE.OdDbLinetypeTableRecord_setShapeScaleAt(swigCPtr, dashIndex, shapeScale);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public double shapeRotationAt(int dashIndex) {
    double ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_shapeRotationAt(swigCPtr, dashIndex);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setShapeRotationAt(int dashIndex, double shapeRotation) {
    TD_DbPINVOKE.OdDbLinetypeTableRecord_setShapeRotationAt(swigCPtr, dashIndex, shapeRotation);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool shapeIsUcsOrientedAt(int dashIndex) {
    bool ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_shapeIsUcsOrientedAt(swigCPtr, dashIndex);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setShapeIsUcsOrientedAt(int dashIndex, bool isUcsOriented) {
    TD_DbPINVOKE.OdDbLinetypeTableRecord_setShapeIsUcsOrientedAt(swigCPtr, dashIndex, isUcsOriented);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool shapeIsUprightAt(int dashIndex) {
    bool ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_shapeIsUprightAt(swigCPtr, dashIndex);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setShapeIsUprightAt(int dashIndex, bool isUpright) {
    TD_DbPINVOKE.OdDbLinetypeTableRecord_setShapeIsUprightAt(swigCPtr, dashIndex, isUpright);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The native call returns an int status that is cast directly to OdResult; pFiler goes through
  /// getCPtr, so a null filer reaches native code as a zero pointer.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Output methods return nothing, so a native failure here surfaces only through the
  /// pending-exception check.
  /// </summary>
  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbLinetypeTableRecord_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same int-to-OdResult pattern as dwgInFields, using a DXF filer.
  /// </summary>
  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbLinetypeTableRecord_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Calls a native entry point separate from dxfInFields, though the managed signature is
  /// identical.
  /// </summary>
  public override Teigha.Core.OdResult dxfInFields_R12(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_dxfInFields_R12(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields_R12(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbLinetypeTableRecord_dxfOutFields_R12(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// pClsid is a caller-supplied raw pointer forwarded unchanged; the int status is cast to
  /// OdResult.
  /// </summary>
  public virtual Teigha.Core.OdResult subGetClassID(IntPtr pClsid) {
    int ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_subGetClassID(swigCPtr, pClsid);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// The returned drawable is wrapped with ownership false.
  /// </summary>
  public override Teigha.Core.OdGiDrawable drawable() {
    Teigha.Core.OdGiDrawable ret = (Teigha.Core.OdGiDrawable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdGiDrawable), TD_DbPINVOKE.OdDbLinetypeTableRecord_drawable(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native uint result is returned as is, with no conversion to an enum.
  /// </summary>
  public override uint subSetAttributes(Teigha.Core.OdGiDrawableTraits pTraits) {
    uint ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_subSetAttributes(swigCPtr, Teigha.Core.OdGiDrawableTraits.getCPtr(pTraits));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// erasing is forwarded as given, and the native int status is cast to OdResult.
  /// </summary>
  public override Teigha.Core.OdResult subErase(bool erasing) {
    int ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_subErase(swigCPtr, erasing);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Static, and it takes a raw IntPtr, so it needs no wrapper instance to query the native class
  /// name.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbLinetypeTableRecord_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Forwards to the inherited drawableType without extra work.
  /// </summary>
  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() { return drawableType(); }

}

}
