/*
 * Wraps a native complex entity that accumulates arcs, circles and lines on two tracks, graphical
 * and logical, each fed through its own native entry point. Like the other wrappers, every call
 * passes the stored pointer to TD_DbPINVOKE and then rethrows any pending native exception.
 * Factory-style methods (cast, createObject, vportId) return wrappers whose ownership flag depends
 * on whether a memory transaction is active.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// A simple object that serves as a container for graphical entities.
/// </summary>
public class OdIdComplexEntity : OdDbEntity {
  /// <summary>
  /// Unconverted native pointer for this class; the OdDbEntity base keeps its own upcast copy.
  /// </summary>
  private HandleRef swigCPtr;
  private readonly Object locker = new Object();

  /// <summary>
  /// The base gets the pointer after OdIdComplexEntity_SWIGUpcast, while swigCPtr stores the raw
  /// value passed in; cMemoryOwn is forwarded unchanged.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdIdComplexEntity(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdIdComplexEntity_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Null maps to a zero-pointer handle, so callers can pass null without a check.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public new static HandleRef getCPtr(OdIdComplexEntity obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static OdIdComplexEntity cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdIdComplexEntity_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    Teigha.TD.OdIdComplexEntity ret = null;
    // When a transaction exists, a true-flagged wrapper is handed to it and a false-flagged
    // wrapper over the same pointer is returned. Disposing the returned object therefore leaves
    // the flagged wrapper to the transaction.
    if (mtr != null) {
      mtr.AddObject((System.IDisposable)((Teigha.TD.OdIdComplexEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.TD.OdIdComplexEntity), cPtr, true)));
      ret = (Teigha.TD.OdIdComplexEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.TD.OdIdComplexEntity), cPtr, false);
    }
    else {
      ret = (Teigha.TD.OdIdComplexEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.TD.OdIdComplexEntity), cPtr, true);
    }
    // Runs after wrapping, so a pending native exception is thrown even though a wrapper was
    // already created and, under a transaction, already registered.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static class descriptor, wrapped with the flag false and never registered with a transaction.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdIdComplexEntity_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Resolved from this instance's pointer, so it reports the object's runtime class rather than
  /// the static one from desc.
  /// </summary>
  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdIdComplexEntity_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdIdComplexEntity_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Allocates a new native entity and wraps it under the same transaction split as cast.
  /// </summary>
  public static OdIdComplexEntity createObject() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdIdComplexEntity_createObject();
    Teigha.TD.OdIdComplexEntity ret = null;
    if (mtr != null) {
      mtr.AddObject((System.IDisposable)((Teigha.TD.OdIdComplexEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.TD.OdIdComplexEntity), cPtr, true)));
      ret = (Teigha.TD.OdIdComplexEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.TD.OdIdComplexEntity), cPtr, false);
    }
    else {
      ret = (Teigha.TD.OdIdComplexEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.TD.OdIdComplexEntity), cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId vportId() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdIdComplexEntity_vportId(swigCPtr);
    Teigha.TD.OdDbObjectId ret = null;
    // The id is wrapped twice over one pointer, flagged for the transaction and unflagged for the
    // caller; with no transaction, the single returned id carries the flag.
    if (mtr != null) {
      mtr.AddObject(new Teigha.TD.OdDbObjectId(cPtr, true));
      ret = new Teigha.TD.OdDbObjectId(cPtr, false);
    }
    else {
      ret = new Teigha.TD.OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setVportId(OdDbObjectId id) {
    TD_DbPINVOKE.OdIdComplexEntity_setVportId(swigCPtr, OdDbObjectId.getCPtr(id));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The int status from the native read is cast directly to OdResult.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdIdComplexEntity_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdIdComplexEntity_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Arguments cross in the order given, each double following its vector. Point and vectors pass
  /// by pointer through their getCPtr, so a null one arrives as zero.
  /// </summary>
  public void addGraphicalArc(Teigha.Core.OdGePoint3d point, Teigha.Core.OdGeVector3d v1, double dbl1, Teigha.Core.OdGeVector3d v2, double dbl2) {
    TD_DbPINVOKE.OdIdComplexEntity_addGraphicalArc(swigCPtr, Teigha.Core.OdGePoint3d.getCPtr(point), Teigha.Core.OdGeVector3d.getCPtr(v1), dbl1, Teigha.Core.OdGeVector3d.getCPtr(v2), dbl2);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void addGraphicalCircle(Teigha.Core.OdGePoint3d point, Teigha.Core.OdGeVector3d v, double dbl) {
    TD_DbPINVOKE.OdIdComplexEntity_addGraphicalCircle(swigCPtr, Teigha.Core.OdGePoint3d.getCPtr(point), Teigha.Core.OdGeVector3d.getCPtr(v), dbl);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The line takes a single point; any earlier points it connects to are kept on the native side.
  /// </summary>
  public void addGraphicalLine(Teigha.Core.OdGePoint3d ppoint) {
    TD_DbPINVOKE.OdIdComplexEntity_addGraphicalLine(swigCPtr, Teigha.Core.OdGePoint3d.getCPtr(ppoint));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same argument layout as addGraphicalArc, but it goes to the logical entry point, so graphical
  /// and logical geometry are kept apart natively.
  /// </summary>
  public void addLogicalArc(Teigha.Core.OdGePoint3d arg0, Teigha.Core.OdGeVector3d v1, double dbl1, Teigha.Core.OdGeVector3d v2, double dbl2) {
    TD_DbPINVOKE.OdIdComplexEntity_addLogicalArc(swigCPtr, Teigha.Core.OdGePoint3d.getCPtr(arg0), Teigha.Core.OdGeVector3d.getCPtr(v1), dbl1, Teigha.Core.OdGeVector3d.getCPtr(v2), dbl2);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void addLogicalCircle(Teigha.Core.OdGePoint3d arg0, Teigha.Core.OdGeVector3d v, double dbl) {
    TD_DbPINVOKE.OdIdComplexEntity_addLogicalCircle(swigCPtr, Teigha.Core.OdGePoint3d.getCPtr(arg0), Teigha.Core.OdGeVector3d.getCPtr(v), dbl);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void addLogicalLine(Teigha.Core.OdGePoint3d ppoint) {
    TD_DbPINVOKE.OdIdComplexEntity_addLogicalLine(swigCPtr, Teigha.Core.OdGePoint3d.getCPtr(ppoint));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The native draw result is returned as is.
  /// </summary>
  public override bool subWorldDraw(Teigha.Core.OdGiWorldDraw pWd) {
    bool ret = TD_DbPINVOKE.OdIdComplexEntity_subWorldDraw(swigCPtr, Teigha.Core.OdGiWorldDraw.getCPtr(pWd));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Native explode writes into entitySet; the int status is cast to OdResult.
  /// </summary>
  public virtual Teigha.Core.OdResult subExplode(Teigha.Core.OdRxObjectPtrArray entitySet) {
    int ret = TD_DbPINVOKE.OdIdComplexEntity_subExplode(swigCPtr, Teigha.Core.OdRxObjectPtrArray.getCPtr(entitySet));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Looks up the native class name from a raw pointer without creating a wrapper.
  /// </summary>
  protected static new String getRealClassName(IntPtr ptr) {
    String ret = TD_DbPINVOKE.OdIdComplexEntity_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The vb_ methods below forward to inherited members of the same name with no added logic.
  /// </summary>
  public void vb_gripStatus(Teigha.Core.GripStat status)
  {
      gripStatus(status);
  }
  public Visibility vb_visibility()
  {
      return visibility();
  }
  public string vb_material()
  {
      return material();
  }
  public virtual CollisionType vb_collisionType()
  {
      return collisionType();
  }
  public string vb_linetype()
  {
      return linetype();
  }
  public Teigha.Core.LineWeight vb_lineWeight()
  {
      return lineWeight();
  }
  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType()
  {
      return drawableType();
  }
}
}
