/*
 * Wraps a native revolve primitive built on OdDbShPrimitive. It adds an axis point, an axis
 * direction, start and revolve angles, revolve options and a sweep entity. Each call passes this
 * class's pointer, plus pointers for any wrapped arguments, to a TD_DbPINVOKE entry point. After
 * every call it rethrows any recorded native exception. setRevolve sets axis, direction, angle and
 * options in one call, while the single setters change one value each. Returned entities follow
 * the transaction ownership rule used by cast; returned points and vectors always own their native
 * copy.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdDbShRevolve : OdDbShPrimitive {
  /// <summary>
  /// This level's native pointer. Every revolve-specific entry point receives it, never the base
  /// class's upcast copy.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// The pointer goes through OdDbShRevolve_SWIGUpcast before the base constructor, so
  /// OdDbShPrimitive holds a pointer in its own type.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbShRevolve(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbShRevolve_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbShRevolve obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// With an active transaction, the returned wrapper has ownership false and a twin with ownership
  /// true is registered with the transaction. Without one, the returned wrapper has ownership true.
  /// </summary>
  public static OdDbShRevolve cast(Teigha.Core.OdRxObject pObj) {
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr ptr = TD_DbPINVOKE.OdDbShRevolve_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
	OdDbShRevolve ret;
    if(mt != null)
	{
		mt.AddObject(((OdDbShRevolve)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShRevolve), ptr, true)));
		ret = ((OdDbShRevolve)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShRevolve), ptr, false));
	} else {
		ret = ((OdDbShRevolve)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShRevolve), ptr, true));
	}
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
}

  /// <summary>
  /// The descriptor is wrapped with ownership false.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
	Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbShRevolve_desc(), false));
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
}

  public override Teigha.Core.OdRxClass isA() {
	Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbShRevolve_isA(swigCPtr), false));
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
}

  /// <summary>
  /// The protocol object is wrapped as a plain OdRxObject with ownership false.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
	Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbShRevolve_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
}

  /// <summary>
  /// new hides the inherited factory, so calling it on this class yields a revolve wrapper, owned
  /// as in cast.
  /// </summary>
  public new static OdDbShRevolve createObject() {
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ptr = TD_DbPINVOKE.OdDbShRevolve_createObject();
    OdDbShRevolve ret;
    if(mt != null)
	{
		mt.AddObject(((OdDbShRevolve)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShRevolve), ptr, true)));
		ret = ((OdDbShRevolve)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShRevolve), ptr, false));
	} else {
		ret = ((OdDbShRevolve)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShRevolve), ptr, true));
	}
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
 }

  /// <summary>
  /// Native DWG read status is cast to OdResult only after the exception check passes.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbShRevolve_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbShRevolve_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// DXF reading returns its status with the same ordering as the DWG methods.
  /// </summary>
  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbShRevolve_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbShRevolve_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The returned point is constructed with ownership flag true whether or not a memory transaction
  /// is active, unlike cast and sweepEntity.
  /// </summary>
  public Teigha.Core.OdGePoint3d axisPoint() {
    Teigha.Core.OdGePoint3d ret = new Teigha.Core.OdGePoint3d(TD_DbPINVOKE.OdDbShRevolve_axisPoint(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The vector is also wrapped with ownership true, independent of any transaction.
  /// </summary>
  public Teigha.Core.OdGeVector3d direction() {
    Teigha.Core.OdGeVector3d ret = new Teigha.Core.OdGeVector3d(TD_DbPINVOKE.OdDbShRevolve_direction(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native side receives a pointer to the caller's OdDbRevolveOptions object; the method
  /// itself returns only a status.
  /// </summary>
  public Teigha.Core.OdResult getRevolveOptions(OdDbRevolveOptions revOpt) {
    int ret = TD_DbPINVOKE.OdDbShRevolve_getRevolveOptions(swigCPtr, OdDbRevolveOptions.getCPtr(revOpt));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// The angle is returned as a plain double straight from the native call.
  /// </summary>
  public double revolveAngle() {
    double ret = TD_DbPINVOKE.OdDbShRevolve_revolveAngle(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The point is passed by pointer; a null point reaches native code as IntPtr.Zero through
  /// getCPtr.
  /// </summary>
  public Teigha.Core.OdResult setAxisPoint(Teigha.Core.OdGePoint3d pt) {
    int ret = TD_DbPINVOKE.OdDbShRevolve_setAxisPoint(swigCPtr, Teigha.Core.OdGePoint3d.getCPtr(pt));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public Teigha.Core.OdResult setDirection(Teigha.Core.OdGeVector3d pdir) {
    int ret = TD_DbPINVOKE.OdDbShRevolve_setDirection(swigCPtr, Teigha.Core.OdGeVector3d.getCPtr(pdir));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Sets all four revolve inputs in a single native call. A null point, vector or options object
  /// reaches native code as a zero pointer.
  /// </summary>
  public Teigha.Core.OdResult setRevolve(Teigha.Core.OdGePoint3d pt, Teigha.Core.OdGeVector3d pdir, double dRevAng, OdDbRevolveOptions revOpt) {
    int ret = TD_DbPINVOKE.OdDbShRevolve_setRevolve(swigCPtr, Teigha.Core.OdGePoint3d.getCPtr(pt), Teigha.Core.OdGeVector3d.getCPtr(pdir), dRevAng, OdDbRevolveOptions.getCPtr(revOpt));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// The result of changing the angle is reported only through the returned OdResult.
  /// </summary>
  public Teigha.Core.OdResult setRevolveAngle(double val) {
    int ret = TD_DbPINVOKE.OdDbShRevolve_setRevolveAngle(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// The options object is passed by pointer; failure is reported through OdResult, not an
  /// exception.
  /// </summary>
  public Teigha.Core.OdResult setRevolveOptions(OdDbRevolveOptions revOpt) {
    int ret = TD_DbPINVOKE.OdDbShRevolve_setRevolveOptions(swigCPtr, OdDbRevolveOptions.getCPtr(revOpt));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// The start angle is set independently of the revolve angle; no relation between them is checked
  /// here.
  /// </summary>
  public Teigha.Core.OdResult setStartAngle(double arg0) {
    int ret = TD_DbPINVOKE.OdDbShRevolve_setStartAngle(swigCPtr, arg0);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public double startAngle() {
    double ret = TD_DbPINVOKE.OdDbShRevolve_startAngle(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// With an active transaction, the transaction holds an owning entity wrapper and a non-owning
  /// one is returned. Otherwise the returned wrapper owns the entity.
  /// </summary>
  public OdDbEntity sweepEntity() {
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr ptr = TD_DbPINVOKE.OdDbShRevolve_sweepEntity(swigCPtr);
	OdDbEntity ret;
    if(mt != null)
	{
		mt.AddObject(((OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), ptr, true)));
		ret = ((OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), ptr, false));
	} else {
		ret = ((OdDbEntity)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), ptr, true));
	}
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The entity is passed by pointer; a null entity becomes IntPtr.Zero.
  /// </summary>
  public Teigha.Core.OdResult setSweepEntity(OdDbEntity pSweepEnt) {
    int ret = TD_DbPINVOKE.OdDbShRevolve_setSweepEntity(swigCPtr, OdDbEntity.getCPtr(pSweepEnt));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Hides the base lookup so a raw pointer is resolved through the revolve entry point.
  /// </summary>
  protected new static string getRealClassName(System.IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbShRevolve_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
  /// <summary>
  /// Forwards to direction, so it also returns an owning vector.
  /// </summary>
  public Teigha.Core.OdGeVector3d vb_direction() {
    return direction();
  }

  /// <summary>
  /// new hides OdDbShPrimitive.vb_nodeId; both return the inherited nodeId.
  /// </summary>
  public new uint vb_nodeId() {
    return nodeId();
  }

  /// <summary>
  /// Forwards to the inherited drawableType.
  /// </summary>
  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
    return drawableType();
  }
}
}
