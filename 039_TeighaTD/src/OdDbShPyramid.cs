/*
 * Wraps a native pyramid-shaped primitive built on OdDbShPrimitive. It adds getters and setters
 * for height, base radius, top radius and side count. Each accessor calls its own TD_DbPINVOKE
 * entry point with this class's pointer, then rethrows any recorded native exception. Setters
 * report the native outcome as an OdResult and never throw on rejected values. cast and
 * createObject follow the transaction-based ownership rule of the base wrapper.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdDbShPyramid : OdDbShPrimitive {
  /// <summary>
  /// This level's own native pointer, separate from the upcast copy held by OdDbShPrimitive.
  /// Pyramid entry points always receive this one.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// The pointer goes through OdDbShPyramid_SWIGUpcast for the base chain, which converts it again
  /// at each level up to OdDbShHistoryNode.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbShPyramid(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbShPyramid_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbShPyramid obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// When a transaction is active, the transaction receives an owning wrapper and the caller gets a
  /// non-owning one over the same pointer. Otherwise the caller's wrapper is created with ownership
  /// true.
  /// </summary>
  public static OdDbShPyramid cast(Teigha.Core.OdRxObject pObj) {
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr ptr = TD_DbPINVOKE.OdDbShPyramid_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
	OdDbShPyramid ret;
    if(mt != null)
	{
		mt.AddObject(((OdDbShPyramid)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShPyramid), ptr, true)));
		ret = ((OdDbShPyramid)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShPyramid), ptr, false));
	} else {
		ret = ((OdDbShPyramid)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShPyramid), ptr, true));
	}
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
}

  /// <summary>
  /// The descriptor wrapper is created with ownership false, matching isA.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
	Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbShPyramid_desc(), false));
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
}

  public override Teigha.Core.OdRxClass isA() {
	Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbShPyramid_isA(swigCPtr), false));
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
}

  /// <summary>
  /// The result is wrapped as OdRxObject with ownership false.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
	Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbShPyramid_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
}

  /// <summary>
  /// new hides OdDbShPrimitive.createObject, so calling it on this class returns a pyramid wrapper.
  /// </summary>
  public new static OdDbShPyramid createObject() {
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ptr = TD_DbPINVOKE.OdDbShPyramid_createObject();
    OdDbShPyramid ret;
    if(mt != null)
	{
		mt.AddObject(((OdDbShPyramid)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShPyramid), ptr, true)));
		ret = ((OdDbShPyramid)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShPyramid), ptr, false));
	} else {
		ret = ((OdDbShPyramid)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShPyramid), ptr, true));
	}
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
 }

  /// <summary>
  /// The int status from native DWG filing is cast to OdResult after the exception check.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbShPyramid_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbShPyramid_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// DXF reading follows the same status-and-exception order as the DWG overrides.
  /// </summary>
  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbShPyramid_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbShPyramid_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The height, radius, sides and topRadius getters each return the native value directly, with no
  /// caching on the managed side.
  /// </summary>
  public double height() {
    double ret = TD_DbPINVOKE.OdDbShPyramid_height(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double radius() {
    double ret = TD_DbPINVOKE.OdDbShPyramid_radius(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int sides() {
    int ret = TD_DbPINVOKE.OdDbShPyramid_sides(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double topRadius() {
    double ret = TD_DbPINVOKE.OdDbShPyramid_topRadius(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Values the native side refuses come back as a non-success OdResult rather than an exception.
  /// Callers must check the result to learn whether the side count changed.
  /// </summary>
  public Teigha.Core.OdResult setSides(int iSides) {
    int ret = TD_DbPINVOKE.OdDbShPyramid_setSides(swigCPtr, iSides);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public Teigha.Core.OdResult setHeight(double dHeight) {
    int ret = TD_DbPINVOKE.OdDbShPyramid_setHeight(swigCPtr, dHeight);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Top radius is set independently of the base radius; this wrapper checks no relation between
  /// them.
  /// </summary>
  public Teigha.Core.OdResult setTopRadius(double dTopRadius) {
    int ret = TD_DbPINVOKE.OdDbShPyramid_setTopRadius(swigCPtr, dTopRadius);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public Teigha.Core.OdResult setRadius(double dRadius) {
    int ret = TD_DbPINVOKE.OdDbShPyramid_setRadius(swigCPtr, dRadius);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Hides OdDbShPrimitive.getRealClassName so a raw pointer is resolved through the pyramid entry
  /// point.
  /// </summary>
  protected new static string getRealClassName(System.IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbShPyramid_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Forwards to height.
  /// </summary>
  public double vb_height() {
    return height();
  }

  /// <summary>
  /// new hides OdDbShPrimitive.vb_nodeId; both forward to the same inherited nodeId.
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
