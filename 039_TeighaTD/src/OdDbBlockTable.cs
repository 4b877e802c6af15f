/*
 * Wraps a native block table, a symbol table whose records are looked up by name or id, enumerated
 * with iterators and added with add. Each override calls its TD_DbPINVOKE entry point with
 * swigCPtr and then rethrows any pending native exception. Methods that return a record, iterator
 * or object id check the current MemoryTransaction: if one is open, a flagged wrapper is
 * registered with it and the caller gets an unflagged one; otherwise the caller's wrapper is
 * flagged. getModelSpaceId and getPaperSpaceId skip the transaction and always flag the returned
 * id. The rest covers class information, DWG/DXF filing, class id lookup and partial undo.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdDbBlockTable : OdDbSymbolTable {
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public new static HandleRef getCPtr(OdDbBlockTable obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// OdDbSymbolTable is built from the pointer converted by OdDbBlockTable_SWIGUpcast, while
  /// swigCPtr stores the pointer as given for this class's own entry points.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbBlockTable(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbBlockTable_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

/// <summary>
/// With a transaction open, the transaction keeps the wrapper built with true and the caller
/// receives a second wrapper over the same pointer built with false. Without one, the caller's
/// wrapper is built with true.
/// </summary>
public static OdDbBlockTable cast(Teigha.Core.OdRxObject pObj) { 
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr rValue = TD_DbPINVOKE.OdDbBlockTable_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
	OdDbBlockTable managedObject = null;
	if(mt != null)
	{
		mt.AddObject((OdDbBlockTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockTable), rValue, true));
		managedObject = (OdDbBlockTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockTable), rValue,false);
	}
	else
		managedObject = (OdDbBlockTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockTable), rValue,true);
		
	// The exception check comes after wrapping, so when the native cast failed, a wrapper may
	// already be held by the transaction before the throw.
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	
	
 
	
	return managedObject;
}
  /// <summary>
  /// desc, isA and queryX return wrappers built with the flag false, and none of them touches the
  /// current transaction.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
	Teigha.Core.OdRxClass rValue = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass),TD_DbPINVOKE.OdDbBlockTable_desc(), false);
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();



    return rValue; }

  public override Teigha.Core.OdRxClass isA() {
	Teigha.Core.OdRxClass rValue = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass),TD_DbPINVOKE.OdDbBlockTable_isA(swigCPtr), false);
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();



    return rValue; }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
	Teigha.Core.OdRxObject rValue = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject),TD_DbPINVOKE.OdDbBlockTable_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();



    return rValue; }

  /// <summary>
  /// createObject uses the same transaction rule as cast, applied to a new native table.
  /// </summary>
  public static OdDbBlockTable createObject() {
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr rValue = TD_DbPINVOKE.OdDbBlockTable_createObject();
	OdDbBlockTable managedObject = null;
	if(mt != null)
	{
		mt.AddObject((OdDbBlockTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockTable), rValue, true));
		managedObject = (OdDbBlockTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockTable), rValue,false);
	}
	else
		managedObject = (OdDbBlockTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockTable), rValue,true);
		
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	
	
 
	
	return managedObject;
}

  /// <summary>
  /// This overload passes getErasedRecord, so the native lookup can be asked to include erased
  /// records. openMode is sent as its int value. The returned record follows the transaction rule:
  /// the transaction holds a flagged wrapper and the caller gets an unflagged one, or the caller's
  /// wrapper is flagged when no transaction is open.
  /// </summary>
  public override OdDbSymbolTableRecord getAt(string recordName, OpenMode openMode, bool getErasedRecord) {
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr rValue = TD_DbPINVOKE.OdDbBlockTable_getAt__SWIG_0(swigCPtr, recordName, (int)openMode, getErasedRecord);
	OdDbSymbolTableRecord managedObject = null;
	if(mt != null)
	{
		mt.AddObject((OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), rValue, true));
		managedObject = (OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), rValue,false);
	}
	else
		managedObject = (OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), rValue,true);
		
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	
	
 
	
	return managedObject;
}

  /// <summary>
  /// Same as the overload above, without getErasedRecord; the native default decides whether erased
  /// records are found.
  /// </summary>
  public override OdDbSymbolTableRecord getAt(string recordName, OpenMode openMode) {
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr rValue = TD_DbPINVOKE.OdDbBlockTable_getAt__SWIG_1(swigCPtr, recordName, (int)openMode);
	OdDbSymbolTableRecord managedObject = null;
	if(mt != null)
	{
		mt.AddObject((OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), rValue, true));
		managedObject = (OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), rValue,false);
	}
	else
		managedObject = (OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), rValue,true);
		
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	
	
 
	
	return managedObject;
}

  /// <summary>
  /// Returns the record's id instead of an opened record. OdDbObjectId is built directly with its
  /// constructor, but the ownership split across the transaction is the same as for records.
  /// </summary>
  public override OdDbObjectId getAt(string recordName, bool getErasedRecord) {
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr rValue = TD_DbPINVOKE.OdDbBlockTable_getAt__SWIG_2(swigCPtr, recordName, getErasedRecord);
	OdDbObjectId managedObject = null;
	if(mt != null)
	{
		mt.AddObject(new OdDbObjectId(rValue, true));
		managedObject = new OdDbObjectId(rValue, false);
	}
	else
		managedObject = new OdDbObjectId(rValue, true);
		
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	
	
 
	
	return managedObject;
}

  /// <summary>
  /// The shortest lookup form: only the name is sent, and the id is wrapped under the same
  /// transaction rule.
  /// </summary>
  public override OdDbObjectId getAt(string recordName) {
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr rValue = TD_DbPINVOKE.OdDbBlockTable_getAt__SWIG_3(swigCPtr, recordName);
	OdDbObjectId managedObject = null;
	if(mt != null)
	{
		mt.AddObject(new OdDbObjectId(rValue, true));
		managedObject = new OdDbObjectId(rValue, false);
	}
	else
		managedObject = new OdDbObjectId(rValue, true);
		
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	
	
 
	
	return managedObject;
}

  /// <summary>
  /// Returns the native bool directly. Nothing is wrapped, so no transaction is consulted.
  /// </summary>
  public override bool has(string recordName) {
	bool rValue = TD_DbPINVOKE.OdDbBlockTable_has__SWIG_0(swigCPtr, recordName);
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();




	return rValue;
}

  /// <summary>
  /// The id is passed by its native handle, and a null id becomes IntPtr.Zero through
  /// OdDbObjectId.getCPtr.
  /// </summary>
  public override bool has(OdDbObjectId objectId) {
	bool rValue = TD_DbPINVOKE.OdDbBlockTable_has__SWIG_1(swigCPtr, OdDbObjectId.getCPtr(objectId));
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();




	return rValue;
}

  /// <summary>
  /// atBeginning and skipDeleted are passed through as given. The returned iterator is split across
  /// the transaction like the records from getAt.
  /// </summary>
  public override OdDbSymbolTableIterator newIterator(bool atBeginning, bool skipDeleted) {
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr rValue = TD_DbPINVOKE.OdDbBlockTable_newIterator__SWIG_0(swigCPtr, atBeginning, skipDeleted);
	OdDbSymbolTableIterator managedObject = null;
	if(mt != null)
	{
		mt.AddObject((OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), rValue, true));
		managedObject = (OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), rValue,false);
	}
	else
		managedObject = (OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), rValue,true);
		
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	
	
 
	
	return managedObject;
}

  /// <summary>
  /// Omits skipDeleted and leaves that choice to the native default.
  /// </summary>
  public override OdDbSymbolTableIterator newIterator(bool atBeginning) {
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr rValue = TD_DbPINVOKE.OdDbBlockTable_newIterator__SWIG_1(swigCPtr, atBeginning);
	OdDbSymbolTableIterator managedObject = null;
	if(mt != null)
	{
		mt.AddObject((OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), rValue, true));
		managedObject = (OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), rValue,false);
	}
	else
		managedObject = (OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), rValue,true);
		
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	
	
 
	
	return managedObject;
}

  /// <summary>
  /// With no arguments, both start position and deleted-record handling come from the native
  /// defaults.
  /// </summary>
  public override OdDbSymbolTableIterator newIterator() {
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr rValue = TD_DbPINVOKE.OdDbBlockTable_newIterator__SWIG_2(swigCPtr);
	OdDbSymbolTableIterator managedObject = null;
	if(mt != null)
	{
		mt.AddObject((OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), rValue, true));
		managedObject = (OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), rValue,false);
	}
	else
		managedObject = (OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), rValue,true);
		
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	
	
 
	
	return managedObject;
}

  /// <summary>
  /// The record is passed by pointer, and a null record becomes IntPtr.Zero. The id of the added
  /// record is wrapped under the transaction rule.
  /// </summary>
  public override OdDbObjectId add(OdDbSymbolTableRecord pRecord) {
	Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr rValue = TD_DbPINVOKE.OdDbBlockTable_add(swigCPtr, OdDbSymbolTableRecord.getCPtr(pRecord));
	OdDbObjectId managedObject = null;
	if(mt != null)
	{
		mt.AddObject(new OdDbObjectId(rValue, true));
		managedObject = new OdDbObjectId(rValue, false);
	}
	else
		managedObject = new OdDbObjectId(rValue, true);
		
	if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	
	
 
	
	return managedObject;
}

  public OdDbObjectId getModelSpaceId() {
	// Unlike getAt, this id is owned by the caller's wrapper and is never registered with a
	// transaction, whether or not one is open.
	OdDbObjectId rValue = new OdDbObjectId(TD_DbPINVOKE.OdDbBlockTable_getModelSpaceId(swigCPtr), true);
// The pending check follows construction here too, so the flagged id exists before any rethrow.
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();



    return rValue; }

  public OdDbObjectId getPaperSpaceId() {
	// This is owned the same way as the model space id.
	OdDbObjectId rValue = new OdDbObjectId(TD_DbPINVOKE.OdDbBlockTable_getPaperSpaceId(swigCPtr), true);
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();



    return rValue; }

  /// <summary>
  /// The native int status is cast to OdResult without checking it against defined members.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
	int rValue = TD_DbPINVOKE.OdDbBlockTable_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();




	return (Teigha.Core.OdResult)rValue;
}

  /// <summary>
  /// Returns nothing, so a write failure surfaces only through the pending-exception check.
  /// </summary>
  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockTable_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Overrides dxfIn rather than dxfInFields, unlike the block action wrappers. Its status is
  /// converted the same way as dwgInFields.
  /// </summary>
  public override Teigha.Core.OdResult dxfIn(OdDbDxfFiler pFiler) {
	int rValue = TD_DbPINVOKE.OdDbBlockTable_dxfIn(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();




	return (Teigha.Core.OdResult)rValue;
}

  /// <summary>
  /// pClsid is forwarded as a raw IntPtr without conversion, so the caller supplies and manages the
  /// memory it points to.
  /// </summary>
  public virtual Teigha.Core.OdResult subGetClassID(IntPtr pClsid) {
	int rValue = TD_DbPINVOKE.OdDbBlockTable_subGetClassID(swigCPtr, pClsid);
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();




	return (Teigha.Core.OdResult)rValue;
}

  /// <summary>
  /// Both the filer and the class are passed by native handle, and either one may be null and
  /// become IntPtr.Zero.
  /// </summary>
  public override void applyPartialUndo(OdDbDwgFiler pFiler, Teigha.Core.OdRxClass pClass) {
    TD_DbPINVOKE.OdDbBlockTable_applyPartialUndo(swigCPtr, OdDbDwgFiler.getCPtr(pFiler), Teigha.Core.OdRxClass.getCPtr(pClass));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Needs only a raw pointer, so the native class name can be read without a block table wrapper.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbBlockTable_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

	//DOM-IGNORE-BEGIN
	private HandleRef swigCPtr;
	/// <summary>
	/// vb_drawableType is the only vb_ forwarder in this class and returns the inherited
	/// drawableType result unchanged.
	/// </summary>
	private object locker = new object();
	//DOM-IGNORE-END
	
	public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() { return drawableType(); }
}

}
