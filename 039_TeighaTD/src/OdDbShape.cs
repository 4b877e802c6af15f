/*
 * Wraps a native shape entity so managed code can create or cast one and get or set its position,
 * size, rotation, width factor, oblique, thickness, normal, shape number, name and style. It can
 * also query the shape's plane and coordinate system, draw, transform, and file it in DWG, DXF and
 * R12 DXF form. Every member forwards to a TD_DbPINVOKE entry point through swigCPtr and then
 * rethrows any error the native side left pending. Objects returned from native calls get an
 * ownership flag that is either fixed or, for cast, createObject and styleId, depends on whether a
 * MemoryTransaction is active.
 */
namespace Teigha.TD {
using System;
using System.Runtime.InteropServices;

public class OdDbShape : OdDbEntity {
  /// <summary>
  /// This class's own view of the native pointer. The OdDbEntity base gets an upcast pointer, so
  /// shape-specific calls must use this field.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// Keeps the original pointer for this class and hands the upcast pointer and the ownership flag
  /// unchanged to OdDbEntity.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbShape(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbShape_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbShape obj) {
    // A null wrapper maps to a zero handle, so it can be passed to native calls as a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Asks the native side to convert pObj to a shape and then wraps the returned pointer according
  /// to the transaction state.
  /// </summary>
  public static OdDbShape cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retPtr = TD_DbPINVOKE.OdDbShape_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbShape ret = null;
    // Under an active transaction the owning wrapper goes to tr.AddObject and a second, non-owning
    // wrapper over the same pointer is returned, so the transaction controls the native lifetime.
    // Without a transaction the returned wrapper owns it.
    if (tr != null) {
      tr.AddObject(((OdDbShape)((OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShape), retPtr, true))));
      ret = ((OdDbShape)((OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShape), retPtr, false)));
    } else {
      ret = ((OdDbShape)((OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShape), retPtr, true)));
    }
    // The pending-exception check comes after wrapping, so on a native error the built wrapper is
    // dropped and the stored exception is thrown instead.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// desc, isA and queryX wrap their results as non-owning, unlike the factory methods.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbShape_desc(), false));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbShape_isA(swigCPtr), false));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbShape_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Uses the same transaction-dependent ownership as cast, applied to a newly created native
  /// shape.
  /// </summary>
  public static OdDbShape createObject() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retPtr = TD_DbPINVOKE.OdDbShape_createObject();
    OdDbShape ret = null;
    if (tr != null) {
      tr.AddObject(((OdDbShape)((OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShape), retPtr, true))));
      ret = ((OdDbShape)((OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShape), retPtr, false)));
    } else {
      ret = ((OdDbShape)((OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShape), retPtr, true)));
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The point wrapper is created as owner of the native value it receives, and no transaction is
  /// consulted here, unlike in styleId.
  /// </summary>
  public Teigha.Core.OdGePoint3d position() {
    Teigha.Core.OdGePoint3d ret = new Teigha.Core.OdGePoint3d(TD_DbPINVOKE.OdDbShape_position(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unlike setNormal, this passes the Handle taken from the point's HandleRef rather than the
  /// HandleRef itself.
  /// </summary>
  public void setPosition(Teigha.Core.OdGePoint3d position) {
    TD_DbPINVOKE.OdDbShape_setPosition(swigCPtr, Teigha.Core.OdGePoint3d.getCPtr(position).Handle);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// This accessor and the other scalar ones below pass doubles straight through with no checks on
  /// the managed side. Their setters return nothing, so a native error shows only through the
  /// pending-exception check.
  /// </summary>
  public double size() {
    double ret = TD_DbPINVOKE.OdDbShape_size(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setSize(double size) {
    TD_DbPINVOKE.OdDbShape_setSize(swigCPtr, size);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The name comes back as a managed string. Unlike the scalar setters, setName returns a status,
  /// so a caller should check its OdResult to learn whether the name was accepted.
  /// </summary>
  public string name() {
    string ret = TD_DbPINVOKE.OdDbShape_name(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Teigha.Core.OdResult setName(string name) {
    int ret = TD_DbPINVOKE.OdDbShape_setName(swigCPtr, name);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public double rotation() {
    double ret = TD_DbPINVOKE.OdDbShape_rotation(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setRotation(double rotation) {
    TD_DbPINVOKE.OdDbShape_setRotation(swigCPtr, rotation);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public double widthFactor() {
    double ret = TD_DbPINVOKE.OdDbShape_widthFactor(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setWidthFactor(double widthFactor) {
    TD_DbPINVOKE.OdDbShape_setWidthFactor(swigCPtr, widthFactor);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public double oblique() {
    double ret = TD_DbPINVOKE.OdDbShape_oblique(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setOblique(double oblique) {
    TD_DbPINVOKE.OdDbShape_setOblique(swigCPtr, oblique);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public double thickness() {
    double ret = TD_DbPINVOKE.OdDbShape_thickness(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setThickness(double thickness) {
    TD_DbPINVOKE.OdDbShape_setThickness(swigCPtr, thickness);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The vector wrapper owns the native value it is built from, as with position and getEcs.
  /// </summary>
  public Teigha.Core.OdGeVector3d normal() {
    Teigha.Core.OdGeVector3d ret = new Teigha.Core.OdGeVector3d(TD_DbPINVOKE.OdDbShape_normal(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setNormal(Teigha.Core.OdGeVector3d normal) {
    TD_DbPINVOKE.OdDbShape_setNormal(swigCPtr, Teigha.Core.OdGeVector3d.getCPtr(normal));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// isPlanar and getPlane override OdDbEntity so that plane queries on a shape reach the native
  /// shape code.
  /// </summary>
  public override bool isPlanar() {
    bool ret = TD_DbPINVOKE.OdDbShape_isPlanar(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native call fills planarity directly through the out parameter and receives the supplied
  /// plane by pointer; its status is returned as OdResult.
  /// </summary>
  public override Teigha.Core.OdResult getPlane(Teigha.Core.OdGePlane plane, out OdDbEntity.Planarity planarity) {
    int ret = TD_DbPINVOKE.OdDbShape_getPlane(swigCPtr, Teigha.Core.OdGePlane.getCPtr(plane), out planarity);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// The shape number stays a short on both sides, so this wrapper does no narrowing or widening.
  /// </summary>
  public short shapeNumber() {
    short ret = TD_DbPINVOKE.OdDbShape_shapeNumber(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setShapeNumber(short shapeNumber) {
    TD_DbPINVOKE.OdDbShape_setShapeNumber(swigCPtr, shapeNumber);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Follows the same transaction rule as cast: the transaction owns the id when one is active,
  /// otherwise the returned OdDbObjectId does. The id is built with its own constructor rather than
  /// the generic object factory.
  /// </summary>
  public OdDbObjectId styleId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retPtr = TD_DbPINVOKE.OdDbShape_styleId(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(((OdDbObjectId)new OdDbObjectId(retPtr, true)));
      ret = new OdDbObjectId(retPtr, false);
    } else {
      ret = new OdDbObjectId(retPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unlike most setters here, this one returns the native status, so a rejected id shows up in the
  /// OdResult rather than as an exception.
  /// </summary>
  public Teigha.Core.OdResult setStyleId(OdDbObjectId styleId) {
    int ret = TD_DbPINVOKE.OdDbShape_setStyleId(swigCPtr, OdDbObjectId.getCPtr(styleId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Drawing happens natively against the given world-draw context; the bool is the native result,
  /// returned unchanged.
  /// </summary>
  public override bool subWorldDraw(Teigha.Core.OdGiWorldDraw pWd) {
    bool ret = TD_DbPINVOKE.OdDbShape_subWorldDraw(swigCPtr, Teigha.Core.OdGiWorldDraw.getCPtr(pWd));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each filer override below hands the filer's pointer to the matching native routine. The
  /// reading ones return a status, while the writing ones return nothing and report failure only
  /// through the pending-exception check.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbShape_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbShape_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbShape_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbShape_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// dxfOut is overridden alongside dxfOutFields, and the R12 pair below gives separate read and
  /// write entry points for that DXF form.
  /// </summary>
  public override void dxfOut(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbShape_dxfOut(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields_R12(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbShape_dxfInFields_R12(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields_R12(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbShape_dxfOutFields_R12(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// pClsid is a raw pointer forwarded untouched to the native side; only the status comes back.
  /// </summary>
  public override Teigha.Core.OdResult subGetClassID(System.IntPtr pClsid) {
    int ret = TD_DbPINVOKE.OdDbShape_subGetClassID(swigCPtr, pClsid);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Forwards the matrix to the native transform and returns its status; being virtual, it can be
  /// overridden further down.
  /// </summary>
  public virtual Teigha.Core.OdResult subTransformBy(Teigha.Core.OdGeMatrix3d xfm) {
    int ret = TD_DbPINVOKE.OdDbShape_subTransformBy(swigCPtr, Teigha.Core.OdGeMatrix3d.getCPtr(xfm));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// The matrix wrapper owns the native value it is built from, as with position and normal.
  /// </summary>
  public override Teigha.Core.OdGeMatrix3d getEcs() {
    Teigha.Core.OdGeMatrix3d ret = new Teigha.Core.OdGeMatrix3d(TD_DbPINVOKE.OdDbShape_getEcs(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static and taking a raw pointer, so the native class name can be looked up before any wrapper
  /// is built for that pointer.
  /// </summary>
  protected static string getRealClassName(System.IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbShape_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The vb_ members forward to methods of this class or ones inherited from OdDbEntity, exposing
  /// them under alternative names with the same results.
  /// </summary>
  public string vb_name() {
     return name();
  }

  public Teigha.Core.OdGePoint3d vb_position() {
     return position();
  }

  /// <summary>
  /// Passes the grip status through to the inherited gripStatus and returns nothing.
  /// </summary>
  public void vb_gripStatus(Teigha.Core.GripStat status) {
     gripStatus(status);
  }

  public Visibility vb_visibility() {
     return visibility();
  }

  public double vb_rotation() {
     return rotation();
  }

  public string vb_material() {
     return material();
  }

  /// <summary>
  /// vb_collisionType and vb_drawableType are virtual, so subclasses can change what they return,
  /// unlike the other vb_ forwarders.
  /// </summary>
  public virtual OdDbEntity.CollisionType vb_collisionType() {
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
