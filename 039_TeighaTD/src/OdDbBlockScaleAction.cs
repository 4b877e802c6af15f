/*
 * Wraps a native block scale action so managed code can use it. Each method passes the native
 * pointer held in swigCPtr to its TD_DbPINVOKE entry point, then checks
 * TD_DbPINVOKE.SWIGPendingException and rethrows anything the native call recorded. Managed
 * instances come from cast or createObject, which consult the current MemoryTransaction to decide
 * which wrapper gets the ownership flag. The filer overrides read and write the action's fields in
 * DWG and DXF form, and the vb_ methods forward to inherited accessors.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdDbBlockScaleAction : OdDbBlockActionWithBasePt {
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public new static HandleRef getCPtr(OdDbBlockScaleAction obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The base class gets the pointer returned by OdDbBlockScaleAction_SWIGUpcast, while swigCPtr
  /// keeps the pointer as passed in. Each level therefore holds the pointer form its own entry
  /// points expect, and cMemoryOwn reaches the base unchanged.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbBlockScaleAction(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbBlockScaleAction_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

/// <summary>
/// When a transaction is open, two wrappers share the one native pointer. The wrapper built with
/// the flag true is handed to the transaction through AddObject, and the caller gets a second one
/// built with false. When no transaction is open, the caller's single wrapper is built with true.
/// </summary>
public static OdDbBlockScaleAction cast(Teigha.Core.OdRxObject pObj) { 
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr rValue = TD_DbPINVOKE.OdDbBlockScaleAction_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
	OdDbBlockScaleAction managedObject = null;
	if(mt != null)
	{
		mt.AddObject((OdDbBlockScaleAction)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockScaleAction), rValue, true));
		managedObject = (OdDbBlockScaleAction)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockScaleAction), rValue,false);
	}
	else
		managedObject = (OdDbBlockScaleAction)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockScaleAction), rValue,true);
		
	// The check runs only after the wrappers exist, so a failed native call may already have added
	// a wrapper to the transaction before the exception is thrown.
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	
	
 
	
	return managedObject;
}
  /// <summary>
  /// desc, isA and queryX all wrap their native result with the flag false and never register it
  /// with a transaction.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
	Teigha.Core.OdRxClass rValue = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass),TD_DbPINVOKE.OdDbBlockScaleAction_desc(), false);
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();



    return rValue; }

  public override Teigha.Core.OdRxClass isA() {
	Teigha.Core.OdRxClass rValue = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass),TD_DbPINVOKE.OdDbBlockScaleAction_isA(swigCPtr), false);
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();



    return rValue; }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
	Teigha.Core.OdRxObject rValue = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject),TD_DbPINVOKE.OdDbBlockScaleAction_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();



    return rValue; }

  /// <summary>
  /// Follows the same transaction rule as cast, applied to a newly created native object.
  /// </summary>
  public static OdDbBlockScaleAction createObject() {
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr rValue = TD_DbPINVOKE.OdDbBlockScaleAction_createObject();
	OdDbBlockScaleAction managedObject = null;
	if(mt != null)
	{
		mt.AddObject((OdDbBlockScaleAction)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockScaleAction), rValue, true));
		managedObject = (OdDbBlockScaleAction)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockScaleAction), rValue,false);
	}
	else
		managedObject = (OdDbBlockScaleAction)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockScaleAction), rValue,true);
		
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	
	
 
	
	return managedObject;
}

  /// <summary>
  /// The native status comes back as an int and is cast to OdResult unchecked, so a code with no
  /// enum member passes through as an unnamed value.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
	int rValue = TD_DbPINVOKE.OdDbBlockScaleAction_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();




	return (Teigha.Core.OdResult)rValue;
}

  /// <summary>
  /// The Out methods return nothing, so a native failure shows up only through the
  /// pending-exception check.
  /// </summary>
  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockScaleAction_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
	int rValue = TD_DbPINVOKE.OdDbBlockScaleAction_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();




	return (Teigha.Core.OdResult)rValue;
}

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockScaleAction_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Takes a raw pointer rather than a wrapper, so no managed object is needed to ask for the
  /// native class name.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbBlockScaleAction_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

	//DOM-IGNORE-BEGIN
	private HandleRef swigCPtr;
	private object locker = new object();
	//DOM-IGNORE-END
	
	public virtual string vb_name() { return name(); }
	/// <summary>
	/// Like vb_name, these return the inherited accessor's result unchanged. vb_nodeId is the only
	/// one that is not virtual, so subclasses cannot override it.
	/// </summary>
	public virtual OdDbBlockElement.HistoryCompression vb_historyCompression() { return historyCompression(); }
	public uint vb_nodeId() { return nodeId(); }
	public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() { return drawableType(); }
}

}
