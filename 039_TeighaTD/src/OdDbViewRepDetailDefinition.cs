/*
 * Extends the cut definition wrapper with detail-view settings: whether a connection line and the
 * full boundary are shown, jagged edges, the edge style, the boundary's fence shape, and DWG and
 * DXF filing. Each getter and setter is a single native call followed by the pending-exception
 * check. The two enum settings cross the boundary as plain ints. cast and createObject use the
 * same transaction-based ownership split as the base class, and this class keeps its own native
 * pointer next to the base class's upcast one.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdDbViewRepDetailDefinition : OdDbViewRepCutDefinition {
  /// <summary>
  /// This field is separate from the base class's private pointer of the same name, and the calls
  /// declared in this class use it.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbViewRepDetailDefinition(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbViewRepDetailDefinition_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbViewRepDetailDefinition obj) {
    // A null wrapper becomes a zero pointer for native calls.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static OdDbViewRepDetailDefinition cast(Teigha.Core.OdRxObject pObj) {
    global::Teigha.Core.MemoryTransaction memoryTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // pObj is converted to its native pointer before the native cast runs.
    IntPtr cPtr = TD_DbPINVOKE.OdDbViewRepDetailDefinition_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbViewRepDetailDefinition ret;
    // An open transaction takes the owning wrapper and the caller gets a non-owning one. With no
    // transaction, the caller's wrapper owns the object.
    if (memoryTransaction != null)
    {
      memoryTransaction.AddObject((IDisposable)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepDetailDefinition), cPtr, true));
      ret = (OdDbViewRepDetailDefinition)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepDetailDefinition), cPtr, false);
    }
    else
      ret = (OdDbViewRepDetailDefinition)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepDetailDefinition), cPtr, true);
    // Rethrows an error the native cast left pending, before the wrapper reaches the caller.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public new static Teigha.Core.OdRxClass desc() {
    // The descriptor wrapper does not own the native class object.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewRepDetailDefinition_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewRepDetailDefinition_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // Looks up the protocol extension for protocolClass on the native object. The resulting
    // wrapper is created non-owning.
    Teigha.Core.OdRxObject ret = (Teigha.Core.OdRxObject)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbViewRepDetailDefinition_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public new static OdDbViewRepDetailDefinition createObject() {
    global::Teigha.Core.MemoryTransaction memoryTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // Creates a new native object and applies the same ownership split as cast.
    IntPtr cPtr = TD_DbPINVOKE.OdDbViewRepDetailDefinition_createObject();
    OdDbViewRepDetailDefinition ret;
    if (memoryTransaction != null)
    {
      memoryTransaction.AddObject((IDisposable)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepDetailDefinition), cPtr, true));
      ret = (OdDbViewRepDetailDefinition)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepDetailDefinition), cPtr, false);
    }
    else
      ret = (OdDbViewRepDetailDefinition)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepDetailDefinition), cPtr, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Numbering starts at 1: FT_RECTANGULAR is 1 and FT_CIRCULAR is 2, so no member has the value 0.
  /// </summary>
  public enum FenceType {
    FT_RECTANGULAR = 1,
    FT_CIRCULAR = FT_RECTANGULAR + 1
  }

  /// <summary>
  /// ET_SMOOTH, ET_JAGGED and ET_SMOOTH_WITH_BORDER are 0, 1 and 2. ET_SMOOTH_WITH_CONNECTION_LINE
  /// is 2 + 4 = 6, which leaves 3 to 5 without a name.
  /// </summary>
  public enum EdgeType {
    ET_SMOOTH,
    ET_JAGGED,
    ET_SMOOTH_WITH_BORDER,
    ET_SMOOTH_WITH_CONNECTION_LINE = ET_SMOOTH_WITH_BORDER + 4
  }

  public void setDisplayConnectLine(bool arg0) {
    TD_DbPINVOKE.OdDbViewRepDetailDefinition_setDisplayConnectLine(swigCPtr, arg0);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool displayConnectLine() {
    bool ret = TD_DbPINVOKE.OdDbViewRepDetailDefinition_displayConnectLine(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setDisplayFullBoundary(bool arg0) {
    TD_DbPINVOKE.OdDbViewRepDetailDefinition_setDisplayFullBoundary(swigCPtr, arg0);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool displayFullBoundary() {
    bool ret = TD_DbPINVOKE.OdDbViewRepDetailDefinition_displayFullBoundary(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setJagged(bool arg0) {
    TD_DbPINVOKE.OdDbViewRepDetailDefinition_setJagged(swigCPtr, arg0);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool jagged() {
    bool ret = TD_DbPINVOKE.OdDbViewRepDetailDefinition_jagged(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setEdgeType(EdgeType arg0) {
    // The enum is passed as its int value; for example, ET_SMOOTH_WITH_CONNECTION_LINE is sent as
    // 6.
    TD_DbPINVOKE.OdDbViewRepDetailDefinition_setEdgeType(swigCPtr, (int)arg0);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public EdgeType edgeType() {
    int ret = TD_DbPINVOKE.OdDbViewRepDetailDefinition_edgeType(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    // The int from native code is cast without a check, so a value such as 4 still becomes an
    // EdgeType that matches no named member.
    return (EdgeType)ret;
  }

  public void setBoundaryType(FenceType arg0) {
    // The fence type is sent as an int; for example, FT_CIRCULAR is sent as 2.
    TD_DbPINVOKE.OdDbViewRepDetailDefinition_setBoundaryType(swigCPtr, (int)arg0);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public FenceType boundaryType() {
    int ret = TD_DbPINVOKE.OdDbViewRepDetailDefinition_boundaryType(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    // This cast is also unchecked, so a native 0 yields a FenceType with no named member.
    return (FenceType)ret;
  }

  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    // Reads this object's fields from a DWG filer and returns the native status code as an
    // OdResult.
    int ret = TD_DbPINVOKE.OdDbViewRepDetailDefinition_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    // Writes this object's fields to a DWG filer. No status is returned, so a failure shows only
    // through the pending exception.
    TD_DbPINVOKE.OdDbViewRepDetailDefinition_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    // Reads fields from a DXF filer and converts the native int status to an OdResult.
    int ret = TD_DbPINVOKE.OdDbViewRepDetailDefinition_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    // Writes fields to a DXF filer and reports errors only through the pending-exception check.
    TD_DbPINVOKE.OdDbViewRepDetailDefinition_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  protected new static string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbViewRepDetailDefinition_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Plain forwarder to boundaryType, with the same unchecked enum result.
  /// </summary>
  public FenceType vb_boundaryType() {
    return boundaryType();
  }

  /// <summary>
  /// Plain forwarder to edgeType.
  /// </summary>
  public EdgeType vb_edgeType() {
    return edgeType();
  }

  /// <summary>
  /// Exposes the inherited drawableType through a virtual member.
  /// </summary>
  public virtual global::Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
    return drawableType();
  }

}

}
