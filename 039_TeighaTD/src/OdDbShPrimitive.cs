/*
 * Exposes a native history-node primitive through a managed wrapper. Each method passes the stored
 * native pointer to a matching TD_DbPINVOKE entry point, then rethrows any exception the native
 * call recorded through TD_DbPINVOKE.SWIGPendingException. The constructor gives OdDbShHistoryNode
 * an upcast pointer and keeps its own pointer for the calls declared here. cast and createObject
 * decide wrapper ownership from the current Teigha.Core.MemoryTransaction.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdDbShPrimitive : OdDbShHistoryNode {
  /// <summary>
  /// Pointer to the native object as this class's entry points expect it. HandleRef keeps this
  /// wrapper reachable until a P/Invoke call that uses it returns.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// The pointer goes through OdDbShPrimitive_SWIGUpcast before it reaches the base constructor, so
  /// the base class holds a pointer in its own type. cMemoryOwn is passed through unchanged.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbShPrimitive(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbShPrimitive_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper yields a HandleRef around IntPtr.Zero, so passing null on to a native call
  /// sends a null pointer instead of failing in managed code.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbShPrimitive obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// With an active transaction, two wrappers are built over the same pointer: the one registered
  /// with the transaction gets ownership flag true, and the returned one gets false. Without a
  /// transaction, the returned wrapper gets true. The pending-exception check runs only after the
  /// wrappers exist.
  /// </summary>
  public static OdDbShPrimitive cast(Teigha.Core.OdRxObject pObj) {
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr ptr = TD_DbPINVOKE.OdDbShPrimitive_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
	OdDbShPrimitive ret;
    if(mt != null)
	{
		mt.AddObject(((OdDbShPrimitive)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShPrimitive), ptr, true)));
		ret = ((OdDbShPrimitive)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShPrimitive), ptr, false));
	} else {
		ret = ((OdDbShPrimitive)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShPrimitive), ptr, true));
	}
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
}

  /// <summary>
  /// The class descriptor is wrapped with ownership flag false.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
	Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbShPrimitive_desc(), false));
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
}

  public override Teigha.Core.OdRxClass isA() {
	Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbShPrimitive_isA(swigCPtr), false));
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
}

  /// <summary>
  /// The result is wrapped as a plain OdRxObject with ownership false, so callers cast it to the
  /// protocol type they asked for.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
	Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbShPrimitive_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
}

  /// <summary>
  /// Uses the same transaction-dependent ownership as cast. new hides the inherited factory, so
  /// calling it on this class yields this type.
  /// </summary>
  public new static OdDbShPrimitive createObject() {
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ptr = TD_DbPINVOKE.OdDbShPrimitive_createObject();
    OdDbShPrimitive ret;
    if(mt != null)
	{
		mt.AddObject(((OdDbShPrimitive)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShPrimitive), ptr, true)));
		ret = ((OdDbShPrimitive)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShPrimitive), ptr, false));
	} else {
		ret = ((OdDbShPrimitive)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShPrimitive), ptr, true));
	}
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
 }

  /// <summary>
  /// The native status arrives as an int and is cast to OdResult. A recorded native exception is
  /// thrown before any status is returned.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbShPrimitive_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbShPrimitive_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbShPrimitive_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbShPrimitive_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool subWorldDraw(Teigha.Core.OdGiWorldDraw pWd) {
    bool ret = TD_DbPINVOKE.OdDbShPrimitive_subWorldDraw(swigCPtr, Teigha.Core.OdGiWorldDraw.getCPtr(pWd));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Hides the base lookup, so a raw pointer is resolved through this class's own entry point.
  /// </summary>
  protected new static string getRealClassName(System.IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbShPrimitive_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Forwards to the inherited nodeId.
  /// </summary>
  public uint vb_nodeId() {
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
