/*
 * Wraps a native block stretch action, which derives from OdDbBlockAction directly rather than
 * from the base-point variant. Every method forwards through TD_DbPINVOKE using swigCPtr and then
 * rethrows any exception left pending by the native call. cast and createObject check the current
 * MemoryTransaction: if one is open, it receives the flagged wrapper and the caller gets an
 * unflagged one. The remaining members expose class information and DWG/DXF field filing, and the
 * vb_ methods forward to inherited accessors.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdDbBlockStretchAction : OdDbBlockAction {
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public new static HandleRef getCPtr(OdDbBlockStretchAction obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The upcast pointer goes to OdDbBlockAction, while this class keeps the unconverted pointer for
  /// its own OdDbBlockStretchAction_ calls.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbBlockStretchAction(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbBlockStretchAction_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

/// <summary>
/// For example, with a transaction open, one native pointer ends up in two wrappers: one built with
/// true is held by the transaction, and the one returned to the caller is built with false. Without
/// a transaction, only one wrapper is made, with true, and it is returned.
/// </summary>
public static OdDbBlockStretchAction cast(Teigha.Core.OdRxObject pObj) { 
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr rValue = TD_DbPINVOKE.OdDbBlockStretchAction_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
	OdDbBlockStretchAction managedObject = null;
	if(mt != null)
	{
		mt.AddObject((OdDbBlockStretchAction)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockStretchAction), rValue, true));
		managedObject = (OdDbBlockStretchAction)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockStretchAction), rValue,false);
	}
	else
		managedObject = (OdDbBlockStretchAction)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockStretchAction), rValue,true);
		
	// Checked only after wrapping, so a wrapper may already be registered with the transaction
	// when a pending native exception is rethrown.
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	
	
 
	
	return managedObject;
}
  /// <summary>
  /// The class descriptor is wrapped with the flag false and bypasses any open transaction, as are
  /// isA and queryX below.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
	Teigha.Core.OdRxClass rValue = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass),TD_DbPINVOKE.OdDbBlockStretchAction_desc(), false);
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();



    return rValue; }

  public override Teigha.Core.OdRxClass isA() {
	Teigha.Core.OdRxClass rValue = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass),TD_DbPINVOKE.OdDbBlockStretchAction_isA(swigCPtr), false);
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();



    return rValue; }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
	Teigha.Core.OdRxObject rValue = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject),TD_DbPINVOKE.OdDbBlockStretchAction_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();



    return rValue; }

  /// <summary>
  /// Uses the same two-wrapper scheme as cast when a transaction is open, and a single flagged
  /// wrapper otherwise.
  /// </summary>
  public static OdDbBlockStretchAction createObject() {
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr rValue = TD_DbPINVOKE.OdDbBlockStretchAction_createObject();
	OdDbBlockStretchAction managedObject = null;
	if(mt != null)
	{
		mt.AddObject((OdDbBlockStretchAction)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockStretchAction), rValue, true));
		managedObject = (OdDbBlockStretchAction)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockStretchAction), rValue,false);
	}
	else
		managedObject = (OdDbBlockStretchAction)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockStretchAction), rValue,true);
		
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	
	
 
	
	return managedObject;
}

  /// <summary>
  /// The int status from the native reader is cast straight to OdResult, with no check that it
  /// names a defined value.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
	int rValue = TD_DbPINVOKE.OdDbBlockStretchAction_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();




	return (Teigha.Core.OdResult)rValue;
}

  /// <summary>
  /// A void result means errors can only arrive as a rethrown pending exception.
  /// </summary>
  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockStretchAction_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
	int rValue = TD_DbPINVOKE.OdDbBlockStretchAction_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();




	return (Teigha.Core.OdResult)rValue;
}

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockStretchAction_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Works on a bare IntPtr, so it can report the native class name without any wrapper instance.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbBlockStretchAction_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

	//DOM-IGNORE-BEGIN
	private HandleRef swigCPtr;
	private object locker = new object();
	//DOM-IGNORE-END
	
	public virtual string vb_name() { return name(); }
	/// <summary>
	/// These forward to name, historyCompression, nodeId and drawableType. vb_nodeId is the one
	/// non-virtual member here.
	/// </summary>
	public virtual OdDbBlockElement.HistoryCompression vb_historyCompression() { return historyCompression(); }
	public uint vb_nodeId() { return nodeId(); }
	public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() { return drawableType(); }
}

}
