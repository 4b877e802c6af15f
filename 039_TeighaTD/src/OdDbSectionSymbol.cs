/*
 * Wraps a native section-symbol object in a managed class, and each member forwards to a
 * TD_DbPINVOKE entry point that receives the stored native pointer. Every call follows the same
 * pattern: call the native function, rethrow any exception the native side left pending, then
 * convert the raw result (an int becomes an OdResult, a pointer becomes a managed wrapper). The
 * factories cast and createObject ask the memory manager for its current transaction to decide
 * which wrapper owns the native object. Section points, their bulges and their label offsets are
 * addressed by an integer index, and the indexed members return the native OdResult status.
 */
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {

public class OdDbSectionSymbol : OdDbViewSymbol {
  /// <summary>
  /// Native pointer as seen through this class, kept separately from the upcast pointer handed to
  /// the base. HandleRef keeps this wrapper reachable while a P/Invoke call is using the pointer.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbSectionSymbol(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbSectionSymbol_SWIGUpcast(cPtr), cMemoryOwn) {
    // The base class receives the pointer converted by OdDbSectionSymbol_SWIGUpcast, while this
    // field keeps the unconverted cPtr that this class's own native calls expect. Ownership is
    // decided only by cMemoryOwn, which is passed to the base.
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbSectionSymbol obj) {
    // A null wrapper maps to a zero handle, so native calls receive a null pointer instead of the
    // caller hitting a NullReferenceException.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static OdDbSectionSymbol cast(Teigha.Core.OdRxObject pObj) {
    // The transaction must be looked up before wrapping because it decides which wrapper owns the
    // native object.
    var currentTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbSectionSymbol_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    var deleteObject = default(OdDbSectionSymbol);
    // With an active transaction, two wrappers share cPtr. The owning one (true) goes to the
    // transaction, and the caller gets a non-owning one (false), so the caller's wrapper does not
    // free the object. Without a transaction, the returned wrapper owns it.
    if (currentTransaction != null)
    {
      currentTransaction.AddObject((OdDbSectionSymbol)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSectionSymbol), cPtr, true)); // DeleteObject
      deleteObject = (OdDbSectionSymbol)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSectionSymbol), cPtr, false); // KeepObject
    }
    else
      deleteObject = (OdDbSectionSymbol)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSectionSymbol), cPtr, true); // DeleteObject
    // The pending-exception check runs only after wrapping, so a native failure surfaces here as a
    // managed exception.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return deleteObject;
  }

  public static Teigha.Core.OdRxClass desc() {
    // The class descriptor is wrapped with ownership false, so releasing the returned OdRxClass
    // does not delete the native descriptor.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbSectionSymbol_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    // Returns the runtime class of this instance, which may differ from desc() when the native
    // object is of a derived class.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbSectionSymbol_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // The protocol result is wrapped as a plain OdRxObject without ownership. The caller has to
    // cast it to the expected type.
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbSectionSymbol_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Hides the base createObject so that the result is typed as OdDbSectionSymbol. It uses the same
  /// transaction-based ownership split as cast.
  /// </summary>
  public new static OdDbSectionSymbol createObject() {
    var currentTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbSectionSymbol_createObject();
    var deleteObject = default(OdDbSectionSymbol);
    if (currentTransaction != null)
    {
      currentTransaction.AddObject((OdDbSectionSymbol)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSectionSymbol), cPtr, true)); // DeleteObject
      deleteObject = (OdDbSectionSymbol)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSectionSymbol), cPtr, false); // KeepObject
    }
    else
      deleteObject = (OdDbSectionSymbol)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSectionSymbol), cPtr, true); // DeleteObject
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return deleteObject;
  }

  /// <summary>
  /// Number of section points held by the native object. The idx arguments of the accessors below
  /// select among these points.
  /// </summary>
  public int sectionPointsCount() {
    int ret = TD_DbPINVOKE.OdDbSectionSymbol_sectionPointsCount(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Fills the array that the caller supplies, so pts must already be allocated. Its native pointer
  /// is what gets written.
  /// </summary>
  public void getSectionPoints(Teigha.Core.OdGePoint3dArray pts) {
    TD_DbPINVOKE.OdDbSectionSymbol_getSectionPoints(swigCPtr, Teigha.Core.OdGePoint3dArray.getCPtr(pts));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Like getSectionPoints, this writes into the array the caller passes in rather than returning a
  /// new one.
  /// </summary>
  public void getLabelOffsets(Teigha.Core.OdGeVector3dArray offsets) {
    TD_DbPINVOKE.OdDbSectionSymbol_getLabelOffsets(swigCPtr, Teigha.Core.OdGeVector3dArray.getCPtr(offsets));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public Teigha.Core.OdResult getSectionPointAt(int idx, Teigha.Core.OdGePoint3d pt) {
    // pt serves as the output: native code writes through its pointer, and the OdResult reports
    // whether idx could be read.
    int ret = TD_DbPINVOKE.OdDbSectionSymbol_getSectionPointAt(swigCPtr, idx, Teigha.Core.OdGePoint3d.getCPtr(pt));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public Teigha.Core.OdResult getBulgeAt(int idx, out double bulge) {
    // bulge is marshalled as a plain out double, so it always has a value on return. It is
    // meaningful only when the OdResult reports success.
    int ret = TD_DbPINVOKE.OdDbSectionSymbol_getBulgeAt(swigCPtr, idx, out bulge);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public Teigha.Core.OdResult getLabelOffsetAt(int idx, Teigha.Core.OdGeVector3d offset) {
    // offset is written in place through its native pointer, in the same way pt is in
    // getSectionPointAt.
    int ret = TD_DbPINVOKE.OdDbSectionSymbol_getLabelOffsetAt(swigCPtr, idx, Teigha.Core.OdGeVector3d.getCPtr(offset));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public bool isViewDirectionLeft() {
    bool ret = TD_DbPINVOKE.OdDbSectionSymbol_isViewDirectionLeft(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setViewDirectionLeft(bool bLeft) {
    TD_DbPINVOKE.OdDbSectionSymbol_setViewDirectionLeft(swigCPtr, bLeft);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool isHalfSection() {
    bool ret = TD_DbPINVOKE.OdDbSectionSymbol_isHalfSection(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setIsHalfSection(bool bHalf) {
    TD_DbPINVOKE.OdDbSectionSymbol_setIsHalfSection(swigCPtr, bHalf);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public Teigha.Core.OdResult addSectionPoint(Teigha.Core.OdGePoint3d pt, double bulge) {
    // The two addSectionPoint overloads map to separate native entry points. This one passes an
    // explicit bulge.
    int ret = TD_DbPINVOKE.OdDbSectionSymbol_addSectionPoint__SWIG_0(swigCPtr, Teigha.Core.OdGePoint3d.getCPtr(pt), bulge);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public Teigha.Core.OdResult addSectionPoint(Teigha.Core.OdGePoint3d pt) {
    // With no bulge argument, the bulge is whatever the native overload uses by default.
    int ret = TD_DbPINVOKE.OdDbSectionSymbol_addSectionPoint__SWIG_1(swigCPtr, Teigha.Core.OdGePoint3d.getCPtr(pt));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public Teigha.Core.OdResult setSectionPointAt(int idx, Teigha.Core.OdGePoint3d pt, double bulge) {
    // Replaces the point at idx together with its bulge. The overload below sets the point alone.
    int ret = TD_DbPINVOKE.OdDbSectionSymbol_setSectionPointAt__SWIG_0(swigCPtr, idx, Teigha.Core.OdGePoint3d.getCPtr(pt), bulge);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public Teigha.Core.OdResult setSectionPointAt(int idx, Teigha.Core.OdGePoint3d pt) {
    int ret = TD_DbPINVOKE.OdDbSectionSymbol_setSectionPointAt__SWIG_1(swigCPtr, idx, Teigha.Core.OdGePoint3d.getCPtr(pt));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public Teigha.Core.OdResult setLabelNameAt(int idx, string name) {
    // name is marshalled from a managed string to the native side by the PInvoke layer.
    int ret = TD_DbPINVOKE.OdDbSectionSymbol_setLabelNameAt(swigCPtr, idx, name);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public Teigha.Core.OdResult setLabelOffsetAt(int idx, Teigha.Core.OdGeVector3d offset) {
    int ret = TD_DbPINVOKE.OdDbSectionSymbol_setLabelOffsetAt(swigCPtr, idx, Teigha.Core.OdGeVector3d.getCPtr(offset));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  protected static string getRealClassName(IntPtr ptr) {
    // Static and takes a raw pointer, so the native class name can be read before any wrapper
    // exists for that pointer.
    string ret = TD_DbPINVOKE.OdDbSectionSymbol_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The vb_ members forward to inherited members under distinct names, giving callers an
  /// alternative entry point for each one.
  /// </summary>
  public void vb_gripStatus(Teigha.Core.GripStat status) { gripStatus(status); }
  public Visibility vb_visibility() { return visibility(); }
  public string vb_material() { return material(); }
  /// <summary>
  /// Kept virtual so that subclasses can override collisionType through this entry point as well.
  /// </summary>
  public virtual CollisionType vb_collisionType() { return collisionType(); }
  public string vb_linetype() { return linetype(); }
  public Teigha.Core.LineWeight vb_lineWeight() { return lineWeight(); }
  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() { return drawableType(); }

}

}
