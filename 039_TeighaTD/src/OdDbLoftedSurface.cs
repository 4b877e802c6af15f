/*
 * Wraps a native lofted-surface entity for managed code by forwarding calls to TD_DbPINVOKE entry
 * points with the stored native pointer. After each native call it checks SWIGPendingException and
 * rethrows any exception the native side queued. Calls that return an object wrap the pointer
 * through odrxCreateObjectInternalUniversal, and who owns the native object depends on whether a
 * memory transaction is current. Integer status codes come back as OdResult, while the vb_ members
 * call inherited members directly without any native call of their own.
 */
namespace Teigha.TD {
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

public class OdDbLoftedSurface : OdDbSurface {
  /// <summary>
  /// Native pointer typed as the lofted surface itself, used for this class's own calls; the base
  /// class gets the upcast pointer through the constructor. HandleRef keeps this wrapper from being
  /// collected while a P/Invoke call using it is still running.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  [EditorBrowsable(EditorBrowsableState.Never)]
  public OdDbLoftedSurface(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbLoftedSurface_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbLoftedSurface obj) {
    // A null wrapper becomes a zero handle, so the native side receives a null pointer instead of
    // the managed code throwing.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Asks the native side to cast pObj to a lofted surface and wraps whatever pointer comes back,
  /// using the same ownership scheme as createObject.
  /// </summary>
  public static OdDbLoftedSurface cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction MemoryTransaction_T0 = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbLoftedSurface_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbLoftedSurface ret = null;
    // With a transaction open, two wrappers are made over the same pointer: the owning one goes to
    // the transaction, which keeps the native object alive until it ends, and the returned one
    // does not own, so disposing it releases nothing. Without a transaction, the returned wrapper
    // owns the object.
    if (MemoryTransaction_T0 != null) {
      MemoryTransaction_T0.AddObject((OdDbLoftedSurface)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLoftedSurface), cPtr, true));
      ret = (OdDbLoftedSurface)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLoftedSurface), cPtr, false);
    } else {
      ret = (OdDbLoftedSurface)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLoftedSurface), cPtr, true);
    }
    // The pending check runs only after wrapping, so the wrappers already exist, and may already
    // be registered with the transaction, when a native exception is rethrown.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static Teigha.Core.OdRxClass desc() {
    // Returns the class descriptor for the type, not for an instance; the wrapper is created with
    // ownership false, so it never releases the descriptor.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbLoftedSurface_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    // Unlike desc, this asks the native instance behind swigCPtr for its runtime class, so a
    // derived native object reports its own class.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbLoftedSurface_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // The protocol-extension object is wrapped as a plain OdRxObject without ownership; callers
    // needing a specific type must cast it themselves.
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbLoftedSurface_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The new modifier hides the base class's createObject, so calling it through an OdDbSurface
  /// reference runs the base version instead of this one.
  /// </summary>
  public static new OdDbLoftedSurface createObject() {
    Teigha.Core.MemoryTransaction MemoryTransaction_T0 = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbLoftedSurface_createObject();
    OdDbLoftedSurface ret = null;
    if (MemoryTransaction_T0 != null) {
      MemoryTransaction_T0.AddObject((OdDbLoftedSurface)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLoftedSurface), cPtr, true));
      ret = (OdDbLoftedSurface)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLoftedSurface), cPtr, false);
    } else {
      ret = (OdDbLoftedSurface)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLoftedSurface), cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Builds the surface from section curves, guide curves and a path entity; pSat is an extra
  /// stream passed through to the native call. Failures in the build come back as an OdResult code,
  /// not as an exception.
  /// </summary>
  public virtual Teigha.Core.OdResult createLoftedSurface(OdDbEntityPtrArray crossSectionCurves, OdDbEntityPtrArray guideCurves, OdDbEntity pPathCurve, OdDbLoftOptions loftOptions, Teigha.Core.OdStreamBuf pSat) {
    int ret = TD_DbPINVOKE.OdDbLoftedSurface_createLoftedSurface__SWIG_0(swigCPtr, OdDbEntityPtrArray.getCPtr(crossSectionCurves), OdDbEntityPtrArray.getCPtr(guideCurves), OdDbEntity.getCPtr(pPathCurve), OdDbLoftOptions.getCPtr(loftOptions), Teigha.Core.OdStreamBuf.getCPtr(pSat));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Same as the overload above but calls the native variant that takes no stream argument.
  /// </summary>
  public virtual Teigha.Core.OdResult createLoftedSurface(OdDbEntityPtrArray crossSectionCurves, OdDbEntityPtrArray guideCurves, OdDbEntity pPathCurve, OdDbLoftOptions loftOptions) {
    int ret = TD_DbPINVOKE.OdDbLoftedSurface_createLoftedSurface__SWIG_1(swigCPtr, OdDbEntityPtrArray.getCPtr(crossSectionCurves), OdDbEntityPtrArray.getCPtr(guideCurves), OdDbEntity.getCPtr(pPathCurve), OdDbLoftOptions.getCPtr(loftOptions));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Builds a blend surface from the given edges; the result is a status code, and an exception is
  /// thrown only when the native side left one pending.
  /// </summary>
  public virtual Teigha.Core.OdResult createBlendSurface(OdDbEntityPtrArray blendedEdges, OdDbBlendOptions loftOptions, Teigha.Core.OdStreamBuf pSat) {
    int ret = TD_DbPINVOKE.OdDbLoftedSurface_createBlendSurface__SWIG_0(swigCPtr, OdDbEntityPtrArray.getCPtr(blendedEdges), OdDbBlendOptions.getCPtr(loftOptions), Teigha.Core.OdStreamBuf.getCPtr(pSat));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Stream-free variant of the blend overload above.
  /// </summary>
  public virtual Teigha.Core.OdResult createBlendSurface(OdDbEntityPtrArray blendedEdges, OdDbBlendOptions loftOptions) {
    int ret = TD_DbPINVOKE.OdDbLoftedSurface_createBlendSurface__SWIG_1(swigCPtr, OdDbEntityPtrArray.getCPtr(blendedEdges), OdDbBlendOptions.getCPtr(loftOptions));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Count of cross-section entities; getCrossSection takes an index, and this count is the only
  /// size information the class exposes.
  /// </summary>
  public int numCrossSections() {
    int ret = TD_DbPINVOKE.OdDbLoftedSurface_numCrossSections(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// idx is passed to the native side with no check on the managed side; the returned entity
  /// follows the same transaction-based ownership as createObject.
  /// </summary>
  public OdDbEntity getCrossSection(int idx) {
    Teigha.Core.MemoryTransaction MemoryTransaction_T0 = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbLoftedSurface_getCrossSection(swigCPtr, idx);
    OdDbEntity ret = null;
    if (MemoryTransaction_T0 != null) {
      MemoryTransaction_T0.AddObject((OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), cPtr, true));
      ret = (OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), cPtr, false);
    } else {
      ret = (OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Count of guide curves, the only size information available to a caller indexing getGuideCurve.
  /// </summary>
  public int numGuideCurves() {
    int ret = TD_DbPINVOKE.OdDbLoftedSurface_numGuideCurves(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same pattern as getCrossSection: the index goes unchecked to native code, and ownership
  /// depends on the current transaction.
  /// </summary>
  public OdDbEntity getGuideCurve(int idx) {
    Teigha.Core.MemoryTransaction MemoryTransaction_T0 = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbLoftedSurface_getGuideCurve(swigCPtr, idx);
    OdDbEntity ret = null;
    if (MemoryTransaction_T0 != null) {
      MemoryTransaction_T0.AddObject((OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), cPtr, true));
      ret = (OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), cPtr, false);
    } else {
      ret = (OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the path entity wrapped as a general OdDbEntity, with ownership chosen as in
  /// createObject.
  /// </summary>
  public OdDbEntity getPathEntity() {
    Teigha.Core.MemoryTransaction MemoryTransaction_T0 = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbLoftedSurface_getPathEntity(swigCPtr);
    OdDbEntity ret = null;
    if (MemoryTransaction_T0 != null) {
      MemoryTransaction_T0.AddObject((OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), cPtr, true));
      ret = (OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), cPtr, false);
    } else {
      ret = (OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Writes into a caller-supplied options object instead of returning a new one, so the caller
  /// must create it first; no status is returned.
  /// </summary>
  public void getLoftOptions(OdDbLoftOptions loftOptions) {
    TD_DbPINVOKE.OdDbLoftedSurface_getLoftOptions(swigCPtr, OdDbLoftOptions.getCPtr(loftOptions));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Reports the outcome as an OdResult, so rejected options show up as a code, not as an
  /// exception.
  /// </summary>
  public Teigha.Core.OdResult setLoftOptions(OdDbLoftOptions loftOptions) {
    int ret = TD_DbPINVOKE.OdDbLoftedSurface_setLoftOptions(swigCPtr, OdDbLoftOptions.getCPtr(loftOptions));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Applies the matrix through the native override; the result is returned as a status code.
  /// </summary>
  public override Teigha.Core.OdResult subTransformBy(Teigha.Core.OdGeMatrix3d xfm) {
    int ret = TD_DbPINVOKE.OdDbLoftedSurface_subTransformBy(swigCPtr, Teigha.Core.OdGeMatrix3d.getCPtr(xfm));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// DWG read returns a status, while the matching write below returns nothing, so only the read
  /// can report a failure code.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbLoftedSurface_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbLoftedSurface_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// DXF read mirrors dwgInFields: a status comes back here, and the write below is void.
  /// </summary>
  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbLoftedSurface_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbLoftedSurface_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// pClsid is a raw pointer handed to native code unchanged; the caller owns the memory it points
  /// to.
  /// </summary>
  public override Teigha.Core.OdResult subGetClassID(System.IntPtr pClsid) {
    int ret = TD_DbPINVOKE.OdDbLoftedSurface_subGetClassID(swigCPtr, pClsid);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public virtual bool isDependent() {
    bool ret = TD_DbPINVOKE.OdDbLoftedSurface_isDependent(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Works on a raw pointer instead of a wrapper, so it can name the native class before any
  /// wrapper exists; new hides the base version.
  /// </summary>
  protected static new string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbLoftedSurface_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The vb_ members only call inherited members and add no native call and no pending-exception
  /// check of their own.
  /// </summary>
  public virtual IntPtr vb_body() {
    IntPtr ret = this.body();
    return ret;
  }

  public void vb_gripStatus(Teigha.Core.GripStat status) {
    this.gripStatus(status);
  }

  public Visibility vb_visibility() {
    var ret = this.visibility();
    return ret;
  }

  public string vb_material() {
    string ret = this.material();
    return ret;
  }

  public virtual CollisionType vb_collisionType() {
    var ret = this.collisionType();
    return ret;
  }

  public string vb_linetype() {
    string ret = this.linetype();
    return ret;
  }

  public Teigha.Core.LineWeight vb_lineWeight() {
    var ret = this.lineWeight();
    return ret;
  }

  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
    var ret = this.drawableType();
    return ret;
  }

}

}
