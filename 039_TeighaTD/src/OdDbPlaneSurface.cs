/*
 * Wraps a native plane-surface object for .NET. Each instance method hands the native pointer in
 * swigCPtr, plus the pointers of any wrapper arguments, to a matching TD_DbPINVOKE entry point. It
 * then rethrows any exception the native call left pending, and casts integer results to OdResult.
 * createObject and cast consult the current MemoryTransaction, if there is one, to decide which
 * wrapper owns the native memory. The vb_ methods forward to accessors this class inherits.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

public class OdDbPlaneSurface : OdDbSurface {
  /// <summary>
  /// Hides the base class handle: this one keeps the pointer to this class's native object, while
  /// the base constructor receives the upcast pointer.
  /// </summary>
  private new HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// cMemoryOwn is passed on to the base class and tells whether this wrapper is responsible for
  /// the native object's lifetime.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public OdDbPlaneSurface(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbPlaneSurface_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr); 
  }

  /// <summary>
  /// A null wrapper maps to a HandleRef over IntPtr.Zero, so native calls receive a null pointer
  /// instead of the code throwing.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public new static HandleRef getCPtr(OdDbPlaneSurface obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// With an active transaction, the first wrapper is created as owner and added to the
  /// transaction, and the caller gets a second, non-owning wrapper over the same pointer. Without a
  /// transaction, the owning wrapper itself is returned.
  /// </summary>
  new public static OdDbPlaneSurface cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbPlaneSurface_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbPlaneSurface ret = mtr != null ? (OdDbPlaneSurface)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPlaneSurface), cPtr, true) : (OdDbPlaneSurface)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPlaneSurface), cPtr, true);    if (mtr != null)
        mtr.AddObject(ret);    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return mtr != null ? (OdDbPlaneSurface)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPlaneSurface), cPtr, false) : ret;
  }

  /// <summary>
  /// The class descriptor wrapper is created with ownership false, so it does not own the native
  /// descriptor.
  /// </summary>
  new public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbPlaneSurface_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unlike desc, this asks the native object itself, so the result reflects its runtime class.
  /// </summary>
  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbPlaneSurface_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The returned wrapper is typed as a plain OdRxObject and does not own the native object. A
  /// caller needing a specific protocol type casts it.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbPlaneSurface_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Follows the same ownership pattern as cast: under a transaction, the transaction holds the
  /// owning wrapper and the caller gets a non-owning one.
  /// </summary>
  public static OdDbPlaneSurface createObject() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbPlaneSurface_createObject();
    OdDbPlaneSurface ret = mtr != null ? (OdDbPlaneSurface)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPlaneSurface), cPtr, true) : (OdDbPlaneSurface)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPlaneSurface), cPtr, true);    if (mtr != null)
        mtr.AddObject(ret);    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return mtr != null ? (OdDbPlaneSurface)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPlaneSurface), cPtr, false) : ret;
  }

  /// <summary>
  /// The region is passed by its native pointer, and the native status code comes back as an
  /// OdResult.
  /// </summary>
  public virtual Teigha.Core.OdResult createFromRegion(OdDbRegion pRegion) {
    int ret = TD_DbPINVOKE.OdDbPlaneSurface_createFromRegion(swigCPtr, OdDbRegion.getCPtr(pRegion));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// The four filer methods pass the filer's native pointer through. The read methods return a
  /// status, while the write methods return nothing and report failure only through a pending
  /// exception.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbPlaneSurface_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbPlaneSurface_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbPlaneSurface_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbPlaneSurface_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult subGetClassID(IntPtr pClsid) {
    int ret = TD_DbPINVOKE.OdDbPlaneSurface_subGetClassID(swigCPtr, pClsid);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public virtual bool isDependent() {
    bool ret = TD_DbPINVOKE.OdDbPlaneSurface_isDependent(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdResult subExplode(Teigha.Core.OdRxObjectPtrArray entitySet) {
    int ret = TD_DbPINVOKE.OdDbPlaneSurface_subExplode(swigCPtr, Teigha.Core.OdRxObjectPtrArray.getCPtr(entitySet));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// planarity is written directly by the native call through the out parameter, and the supplied
  /// plane wrapper's native object is filled in place.
  /// </summary>
  public override Teigha.Core.OdResult getPlane(Teigha.Core.OdGePlane plane, out OdDbSurface.Planarity planarity) {
    int ret = TD_DbPINVOKE.OdDbPlaneSurface_getPlane(swigCPtr, Teigha.Core.OdGePlane.getCPtr(plane), out planarity);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Works on a raw pointer rather than an instance, so it can name the native class before any
  /// wrapper exists.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbPlaneSurface_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This and the following vb_ methods only forward to the inherited accessor of the same name,
  /// adding no logic.
  /// </summary>
  virtual public IntPtr vb_body(){
    return body();
  }

  public void vb_gripStatus(Teigha.Core.GripStat status) {
    gripStatus(status);
  }

  public OdDbEntity.Visibility vb_visibility(){
    return visibility();
  }

  public string vb_material(){
    return material();
  }

  virtual public OdDbEntity.CollisionType vb_collisionType(){
    return collisionType();
  }

  public string vb_linetype(){
    return linetype();
  }

  public Teigha.Core.LineWeight vb_lineWeight(){
    return lineWeight();
  }

  virtual public Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
    return drawableType();
  }


}

}
