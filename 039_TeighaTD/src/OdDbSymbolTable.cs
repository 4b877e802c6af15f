/*
 * Wraps a native drawing-database symbol table so managed code can call it through TD_DbPINVOKE.
 * Each method passes the held native pointer to a matching native entry point, then checks
 * SWIGPendingException and rethrows any error the native side recorded. Methods that return native
 * objects wrap the returned pointer according to the current MemoryTransaction. If a transaction
 * is active, an owning wrapper is registered with it and the caller receives a non-owning one.
 * Otherwise the caller receives the owning wrapper. The class covers name and id lookup,
 * membership tests, iteration, adding records, and the DWG/DXF filing overrides.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// <para>
/// Represents a table of symbols in a drawing database. For example, layers are managed in the layer symbol table.
/// </para>
/// <para>
/// OdDbSymbolTable encapsulates the table as a whole. It does not contain symbol table <b>records</b>, which are instances of OdDbSymbolTableRecord.
/// Table records are directly contained in the table in the database.
/// </para>
/// </summary>
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public class OdDbSymbolTable : OdDbObject {
  /// <summary>
  /// Native pointer for this table, wrapped in a HandleRef so the managed wrapper stays reachable
  /// until each P/Invoke call that uses it has returned.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  ///  This function should not be used explicitly. This is an implementation detail that is required to make wrappers work.
  /// </summary>
  /// <param name="cPtr">The pointer to c++ object.</param>
  /// <param name="cMemoryOwn"> The 'true' value means that object has ownership of corresponding c++ object.</param>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbSymbolTable(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbSymbolTable_SWIGUpcast(cPtr), cMemoryOwn) {
    // Stores the pointer exactly as passed in, for this class's own native calls. The base class
    // instead receives the pointer converted by OdDbSymbolTable_SWIGUpcast.
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Used by other wrappers to get this table's native handle when passing it as an argument.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbSymbolTable obj) {
    // A null wrapper maps to a HandleRef holding IntPtr.Zero, so native calls receive a null
    // pointer instead of the managed side throwing NullReferenceException.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
  /// <summary>
  /// Passes pObj's native pointer to the native cast and wraps the result as an OdDbSymbolTable. It
  /// follows the same transaction-dependent ownership as createObject.
  /// </summary>
  public static new OdDbSymbolTable cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr ret = TD_DbPINVOKE.OdDbSymbolTable_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbSymbolTable rr = null;
    // The transaction is looked up before the native call, so the ownership choice reflects
    // whichever transaction was current when the call started.
    if (mt != null)
    {
      // Two wrappers share one native pointer. The one built with true owns the object and is
      // handed to the transaction as an IDisposable. The returned one is built with false, so the
      // caller's wrapper does not own the native object.
      mt.AddObject((global::System.IDisposable)((OdDbSymbolTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTable), ret, true)));
      rr = (OdDbSymbolTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTable), ret, false);
    }
    else
      rr = (OdDbSymbolTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTable), ret, true);
    // This check runs only after wrapping. If the native call failed, the wrappers already exist
    // and, under a transaction, one is already registered.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return rr;
  }

  /// <summary>
  /// Returns the class descriptor for this type as a non-owning wrapper that is not registered with
  /// any transaction. It is static, unlike isA, which asks a specific instance.
  /// </summary>
  public static new Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbSymbolTable_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Asks the native object for its runtime class. The descriptor is wrapped as non-owning.
  /// </summary>
  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbSymbolTable_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Looks up a protocol-extension object for protocolClass on the native side. The result is
  /// wrapped as a plain OdRxObject without ownership.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbSymbolTable_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates a new native symbol table. Ownership of the wrapper follows the transaction rule
  /// described for cast.
  /// </summary>
  public static new OdDbSymbolTable createObject() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr ret = TD_DbPINVOKE.OdDbSymbolTable_createObject();
    OdDbSymbolTable rr = null;
    if (mt != null)
    {
      mt.AddObject((global::System.IDisposable)((OdDbSymbolTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTable), ret, true)));
      rr = (OdDbSymbolTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTable), ret, false);
    }
    else
      rr = (OdDbSymbolTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTable), ret, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return rr;
  }

  /// <summary>
  /// Opens the record with the given name. openMode is converted to its integer value for the
  /// native call, and getErasedRecord is passed through unchanged. The returned record wrapper
  /// follows the transaction ownership rule.
  /// </summary>
  public virtual OdDbSymbolTableRecord getAt(string sName, OpenMode openMode, bool getErasedRecord) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr ret = TD_DbPINVOKE.OdDbSymbolTable_getAt__SWIG_0(swigCPtr, sName, (int)openMode, getErasedRecord);
    OdDbSymbolTableRecord rr = null;
    if (mt != null)
    {
      mt.AddObject((global::System.IDisposable)((OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), ret, true)));
      rr = (OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), ret, false);
    }
    else
      rr = (OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), ret, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return rr;
  }

  /// <summary>
  /// Same as the three-argument lookup, except the erased-record flag is not sent and is left to
  /// the native overload.
  /// </summary>
  public virtual OdDbSymbolTableRecord getAt(string sName, OpenMode openMode) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr ret = TD_DbPINVOKE.OdDbSymbolTable_getAt__SWIG_1(swigCPtr, sName, (int)openMode);
    OdDbSymbolTableRecord rr = null;
    if (mt != null)
    {
      mt.AddObject((global::System.IDisposable)((OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), ret, true)));
      rr = (OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), ret, false);
    }
    else
      rr = (OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), ret, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return rr;
  }

  /// <summary>
  /// Returns the record's object id instead of an opened record. The OdDbObjectId wrappers are
  /// constructed directly with new rather than through the factory helper, but the
  /// owning/non-owning split is the same.
  /// </summary>
  public virtual OdDbObjectId getAt(string sName, bool getErasedRecord) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr ret = TD_DbPINVOKE.OdDbSymbolTable_getAt__SWIG_2(swigCPtr, sName, getErasedRecord);
    OdDbObjectId rr = null;
    if (mt != null)
    {
      mt.AddObject((global::System.IDisposable)new OdDbObjectId(ret, true));
      rr = new OdDbObjectId(ret, false);
    }
    else
      rr = new OdDbObjectId(ret, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return rr;
  }

  /// <summary>
  /// Name-only id lookup; no erased-record flag is sent to the native side.
  /// </summary>
  public virtual OdDbObjectId getAt(string sName) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr ret = TD_DbPINVOKE.OdDbSymbolTable_getAt__SWIG_3(swigCPtr, sName);
    OdDbObjectId rr = null;
    if (mt != null)
    {
      mt.AddObject((global::System.IDisposable)new OdDbObjectId(ret, true));
      rr = new OdDbObjectId(ret, false);
    }
    else
      rr = new OdDbObjectId(ret, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return rr;
  }

  /// <summary>
  /// Returns a plain bool, so nothing is wrapped and the current transaction plays no part.
  /// </summary>
  public virtual bool has(string sName) {
    bool ret = TD_DbPINVOKE.OdDbSymbolTable_has__SWIG_0(swigCPtr, sName);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Membership test by id. The id's native handle comes from OdDbObjectId.getCPtr.
  /// </summary>
  public virtual bool has(OdDbObjectId objectId) {
    bool ret = TD_DbPINVOKE.OdDbSymbolTable_has__SWIG_1(swigCPtr, OdDbObjectId.getCPtr(objectId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates a native iterator over the table's records. Both flags are passed through unchanged,
  /// and the iterator wrapper follows the transaction ownership rule.
  /// </summary>
  public virtual OdDbSymbolTableIterator newIterator(bool atBeginning, bool skipDeleted) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr ret = TD_DbPINVOKE.OdDbSymbolTable_newIterator__SWIG_0(swigCPtr, atBeginning, skipDeleted);
    OdDbSymbolTableIterator rr = null;
    if (mt != null)
    {
      mt.AddObject((global::System.IDisposable)((OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), ret, true)));
      rr = (OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), ret, false);
    }
    else
      rr = (OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), ret, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return rr;
  }

  /// <summary>
  /// Sends only atBeginning; the skip-deleted behaviour is left to the native overload.
  /// </summary>
  public virtual OdDbSymbolTableIterator newIterator(bool atBeginning) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr ret = TD_DbPINVOKE.OdDbSymbolTable_newIterator__SWIG_1(swigCPtr, atBeginning);
    OdDbSymbolTableIterator rr = null;
    if (mt != null)
    {
      mt.AddObject((global::System.IDisposable)((OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), ret, true)));
      rr = (OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), ret, false);
    }
    else
      rr = (OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), ret, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return rr;
  }

  /// <summary>
  /// Sends no flags, so both starting position and deleted-record handling come from the native
  /// overload.
  /// </summary>
  public virtual OdDbSymbolTableIterator newIterator() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr ret = TD_DbPINVOKE.OdDbSymbolTable_newIterator__SWIG_2(swigCPtr);
    OdDbSymbolTableIterator rr = null;
    if (mt != null)
    {
      mt.AddObject((global::System.IDisposable)((OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), ret, true)));
      rr = (OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), ret, false);
    }
    else
      rr = (OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), ret, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return rr;
  }

  /// <summary>
  /// Passes the record's native pointer to the table and wraps the returned object id. Under a
  /// transaction, the owning id wrapper goes to the transaction and the caller gets a non-owning
  /// copy.
  /// </summary>
  public virtual OdDbObjectId add(OdDbSymbolTableRecord pRecord) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr ret = TD_DbPINVOKE.OdDbSymbolTable_add(swigCPtr, OdDbSymbolTableRecord.getCPtr(pRecord));
    OdDbObjectId rr = null;
    if (mt != null)
    {
      mt.AddObject((global::System.IDisposable)new OdDbObjectId(ret, true));
      rr = new OdDbObjectId(ret, false);
    }
    else
      rr = new OdDbObjectId(ret, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return rr;
  }


  /// <summary>
  /// Reads this table's fields from a DWG filer. The native integer status is cast to OdResult
  /// without any range check.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbSymbolTable_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Writes fields to a DWG filer. There is no return value, so the pending-exception check is the
  /// only way a native failure reaches the caller.
  /// </summary>
  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbSymbolTable_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Reads fields from a DXF filer and converts the integer result to OdResult, like the DWG
  /// reader.
  /// </summary>
  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbSymbolTable_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbSymbolTable_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Whole-object DXF read, as distinct from the field-level dxfInFields above. It uses a separate
  /// native entry point.
  /// </summary>
  public override Teigha.Core.OdResult dxfIn(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbSymbolTable_dxfIn(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Whole-object DXF write. Native errors surface only through the pending-exception check.
  /// </summary>
  public override void dxfOut(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbSymbolTable_dxfOut(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// R12 variants of the DXF field read and write, each forwarded to its own native entry point.
  /// </summary>
  public override Teigha.Core.OdResult dxfInFields_R12(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbSymbolTable_dxfInFields_R12(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields_R12(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbSymbolTable_dxfOutFields_R12(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Static, so it works from a raw pointer without a wrapper and asks the native side for the
  /// object's class name. The new modifier hides the base class's method of the same name.
  /// </summary>
  protected static new string getRealClassName(global::System.IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbSymbolTable_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Exposes drawableType under a different member name by delegating to it directly; no native
  /// call is made here.
  /// </summary>
  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() { return drawableType(); }
}

}
