/*
 * Wraps a native drawing database so managed code can create it, initialize it, add objects to it
 * and fetch the ids of its tables and dictionaries, forwarding each call through TD_DbPINVOKE with
 * the native pointer kept in swigCPtr. Methods that return a new object or an object id decide who
 * owns the native result from the MemoryTransaction current at entry. With a transaction open, an
 * owning wrapper goes to the transaction and a non-owning wrapper over the same pointer goes to
 * the caller; with none, the caller's wrapper is the owner. The class descriptors, extension
 * objects and app services are wrapped without ownership and without consulting any transaction.
 * Every method except the constructor and getCPtr checks SWIGPendingException after the native
 * call and rethrows any exception the native side recorded.
 */
namespace Teigha.TD {
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Serves as the top-level container for all object data.
/// Corresponds to QUALENIX Platform class: OdDbDatabase
/// Supports SWIG cast operation.
/// </summary>
public partial class OdDbDatabase : OdDbObject {
  /// <summary>
  /// Pointer passed as the first argument of every OdDbDatabase_* call below. Wrapping it in a
  /// HandleRef keeps this managed wrapper reachable for the garbage collector until a native call
  /// that uses it has returned.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new Object();
  
  /// <summary>
  /// Builds a wrapper around an existing native pointer. The base class is given the pointer
  /// converted by OdDbDatabase_SWIGUpcast, together with cMemoryOwn. The factory methods below set
  /// cMemoryOwn to true only for the wrapper that is meant to own the native object.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbDatabase(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbDatabase_SWIGUpcast(cPtr), cMemoryOwn) {
    // The pointer is stored here as given, not upcast, and the calls specific to this class
    // receive this copy.
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Gives native calls the pointer for an OdDbDatabase argument. A null wrapper maps to a
  /// HandleRef over IntPtr.Zero, so a null argument reaches native code as a zero pointer instead
  /// of throwing here.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbDatabase obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Returns the class ID for this instance.
  /// Corresponds to C++: OdDbDatabase::subGetClassID
  /// </summary>
  /// <param name="pClsid">A pointer to a class ID.</param>
  /// <returns>Returns eOk if successful, or an appropriate error code if not.</returns>
  public virtual Teigha.Core.OdResult subGetClassID(IntPtr pClsid) {
    // The native result arrives as a plain int and is cast to OdResult without checking that the
    // value is defined in the enum. pClsid is passed through as a raw pointer, untouched on the
    // managed side.
    int ret = TD_DbPINVOKE.OdDbDatabase_subGetClassID(swigCPtr, pClsid);
    // The check comes before the return, so if the native side recorded an exception, it is thrown
    // here and the int result is discarded.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Converts any OdRxObject wrapper to an OdDbDatabase wrapper through the native cast. The
  /// ownership of the result follows the same transaction rule as createObject.
  /// </summary>
  public static new OdDbDatabase cast(Teigha.Core.OdRxObject pObj) {
    // The transaction is read before the native call, so it is the transaction current at entry
    // that decides ownership, not one opened later.
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbDatabase ret = null;
    if (tr != null) {
      // Under a transaction, two wrappers are built over the same pointer, and this owning one is
      // registered with the transaction. For example, a cast that yields native pointer P inside a
      // transaction produces wrapper A, which owns P and is held by tr, and wrapper B, which does
      // not own P and is returned. Disposing B therefore leaves the release of P to the
      // transaction.
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, true) as OdDbDatabase);
      ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, false) as OdDbDatabase;
    }
    else {
      // Without a transaction, the returned wrapper is the only one created and it is the owner,
      // so disposing it is what releases the native object.
      ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, true) as OdDbDatabase;
    }
    // The exception check runs after wrapping, so under a transaction the owning wrapper is
    // already registered with tr by the time a recorded exception is thrown.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the class descriptor of OdDbDatabase. The false ownership flag means the returned
  /// OdRxClass wrapper does not release the descriptor, and no transaction takes part.
  /// </summary>
  public static new Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbDatabase_desc(), false) as Teigha.Core.OdRxClass;
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Wraps the descriptor without ownership, as desc does, but the descriptor is requested through
  /// this instance's swigCPtr rather than through the static class entry.
  /// </summary>
  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbDatabase_isA(swigCPtr), false) as Teigha.Core.OdRxClass;
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Asks the native object for the extension object that matches protocolClass. The result is
  /// wrapped as a plain OdRxObject without ownership, so the caller casts it to a more specific
  /// type if needed.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbDatabase_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false) as Teigha.Core.OdRxObject;
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates a new native database and wraps the returned pointer. The transaction read first
  /// decides ownership: tr keeps the owning copy and the caller gets a non-owning one, or, with no
  /// transaction, the caller's wrapper owns it.
  /// </summary>
  public static new OdDbDatabase createObject() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_createObject();
    OdDbDatabase ret = null;
    if (tr != null) {
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, true) as OdDbDatabase);
      ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, false) as OdDbDatabase;
    }
    else {
      ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, true) as OdDbDatabase;
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbHostAppServices appServices() {
    // Wrapped with ownership false and without a transaction, so disposing the returned services
    // wrapper does not release the native services object.
    OdDbHostAppServices ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbHostAppServices), TD_DbPINVOKE.OdDbDatabase_appServices(swigCPtr), false) as OdDbHostAppServices;
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Initializes the database, creating all built-in objects and loading all standard metafiles.
  /// Corresponds to C++: OdDbDatabase::initialize
  /// </summary>
  /// <param name="measurement">Degree of measurement for this database.</param>
  public void initialize(Teigha.Core.MeasurementValue measurement) {
    // The MeasurementValue is sent to native code as its underlying int. No range check happens on
    // the managed side, so a value cast from an undefined number still reaches native code.
    TD_DbPINVOKE.OdDbDatabase_initialize__SWIG_0(swigCPtr, (int)measurement);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Initializes the database with the default degree of measurement.
  /// </summary>
  public void initialize() {
    // This overload calls its own native entry instead of forwarding to the overload above, so the
    // measurement used here is chosen on the native side, not in this code.
    TD_DbPINVOKE.OdDbDatabase_initialize__SWIG_1(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Adds the specified object to the database with the specified owner and handle.
  /// </summary>
  public OdDbObjectId addOdDbObject(OdDbObject pObject, OdDbObjectId ownerId, Teigha.Core.OdDbHandle handle) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // The object, the owner id and the handle go to native code as their raw pointers. The native
    // side returns a pointer to an object id, which is wrapped by the transaction rule below.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_addOdDbObject__SWIG_0(swigCPtr, OdDbObject.getCPtr(pObject), OdDbObjectId.getCPtr(ownerId), Teigha.Core.OdDbHandle.getCPtr(handle));
    OdDbObjectId ret = null;
    if (tr != null) {
      // Object ids are wrapped directly with new OdDbObjectId rather than through the helper used
      // for OdRx objects, but the split is the same: tr keeps the owning copy and the caller gets
      // the non-owning copy of the same native id.
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      // With no transaction, the id wrapper handed to the caller owns the returned native id.
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Adds the specified object to the database with the specified owner.
  /// </summary>
  public OdDbObjectId addOdDbObject(OdDbObject pObject, OdDbObjectId ownerId) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // Uses a native entry that takes no handle argument, so no handle value comes from managed
    // code for this call.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_addOdDbObject__SWIG_1(swigCPtr, OdDbObject.getCPtr(pObject), OdDbObjectId.getCPtr(ownerId));
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Adds the specified object to the database.
  /// </summary>
  public OdDbObjectId addOdDbObject(OdDbObject pObject) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // Only the object pointer is passed. Neither an owner nor a handle comes from managed code,
    // and the separate native entry receives nothing else.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_addOdDbObject__SWIG_2(swigCPtr, OdDbObject.getCPtr(pObject));
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool newRegApp(string regAppName) {
    // The bool from native code is returned as given, but only after the pending-exception check,
    // so a recorded failure surfaces as an exception rather than as a false result.
    bool ret = TD_DbPINVOKE.OdDbDatabase_newRegApp(swigCPtr, regAppName);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each table and dictionary id getter from here down reads the current transaction first, makes
  /// one native call, and then wraps the returned id pointer with the same owning and non-owning
  /// split as addOdDbObject.
  /// </summary>
  public OdDbObjectId getBlockTableId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getBlockTableId(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getLayerTableId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // Nothing is cached on the managed side: every call asks native code again and builds new
    // wrappers.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getLayerTableId(swigCPtr);
    OdDbObjectId ret = null;
    // Under a transaction, each call registers one more owning wrapper with tr. Ten calls inside
    // one transaction therefore leave ten owning id wrappers registered until the transaction
    // releases them.
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getTextStyleTableId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // Repeated calls return distinct wrapper objects, so reference equality between two returned
    // wrappers says nothing about whether they hold the same id.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getTextStyleTableId(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getLinetypeTableId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getLinetypeTableId(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      // Outside a transaction, each returned wrapper owns its own native id pointer, independently
      // of earlier calls.
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getViewTableId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getViewTableId(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    // As in the other getters, the exception check comes last, so any wrappers for cPtr already
    // exist when a recorded exception is thrown.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getUCSTableId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getUCSTableId(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getViewportTableId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // The native entry takes only this database's pointer, so the same id is requested whatever
    // transaction is current; the transaction affects only who owns the returned id wrapper.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getViewportTableId(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getRegAppTableId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getRegAppTableId(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getDimStyleTableId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getDimStyleTableId(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getMLStyleDictionaryId(bool createIfNotFound) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // The dictionary getters come in pairs. This overload passes createIfNotFound straight to
    // native code, and what comes back when the dictionary is absent is decided there.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getMLStyleDictionaryId__SWIG_0(swigCPtr, createIfNotFound);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getMLStyleDictionaryId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // The parameterless overload calls a separate native entry instead of forwarding a fixed flag
    // to the overload above. Any default for the create behaviour is therefore set natively, and
    // none is visible here.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getMLStyleDictionaryId__SWIG_1(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getGroupDictionaryId(bool createIfNotFound) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // The flag is marshalled as a bool with no managed-side check; both overloads wrap their
    // result identically.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getGroupDictionaryId__SWIG_0(swigCPtr, createIfNotFound);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getGroupDictionaryId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getGroupDictionaryId__SWIG_1(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getLayoutDictionaryId(bool createIfNotFound) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // Ownership is decided the same way whether or not createIfNotFound is true, so under a
    // transaction even an id obtained with the flag set ends up owned by tr, not by the caller.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getLayoutDictionaryId__SWIG_0(swigCPtr, createIfNotFound);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getLayoutDictionaryId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getLayoutDictionaryId__SWIG_1(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getPlotStyleNameDictionaryId(bool createIfNotFound) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // This overload and the parameterless one below differ only in their native entry; the
    // wrapping and exception steps are the same.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getPlotStyleNameDictionaryId__SWIG_0(swigCPtr, createIfNotFound);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getPlotStyleNameDictionaryId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getPlotStyleNameDictionaryId__SWIG_1(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getNamedObjectsDictionaryId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // Unlike the dictionary getters around it, this getter has only a parameterless form and no
    // create flag to pass.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getNamedObjectsDictionaryId(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getPlotSettingsDictionaryId(bool createIfNotFound) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // Same paired pattern: createIfNotFound is forwarded, and the returned id pointer is wrapped
    // under the current-transaction rule.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getPlotSettingsDictionaryId__SWIG_0(swigCPtr, createIfNotFound);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getPlotSettingsDictionaryId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getPlotSettingsDictionaryId__SWIG_1(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getColorDictionaryId(bool createIfNotFound) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // createIfNotFound goes to its own native entry, and the parameterless overload below uses
    // another.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getColorDictionaryId__SWIG_0(swigCPtr, createIfNotFound);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getColorDictionaryId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getColorDictionaryId__SWIG_1(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getMaterialDictionaryId(bool createIfNotFound) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // The returned id is wrapped twice under a transaction and once without one, as in every id
    // getter of this class.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getMaterialDictionaryId__SWIG_0(swigCPtr, createIfNotFound);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getMaterialDictionaryId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getMaterialDictionaryId__SWIG_1(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getVisualStyleDictionaryId(bool createIfNotFound) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // The flag is forwarded unchanged; no managed code checks whether the returned id is null
    // before it is wrapped.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getVisualStyleDictionaryId__SWIG_0(swigCPtr, createIfNotFound);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getVisualStyleDictionaryId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getVisualStyleDictionaryId__SWIG_1(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getTableStyleDictionaryId(bool createIfNotFound) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // Returns the id of the table-style dictionary. It is distinct from tablestyle at the end of
    // the class, which asks for the current table style through a different native entry.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getTableStyleDictionaryId__SWIG_0(swigCPtr, createIfNotFound);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getTableStyleDictionaryId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getTableStyleDictionaryId__SWIG_1(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getScaleListDictionaryId(bool createIfNotFound) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // Follows the same paired form as the other dictionary getters: the flag is forwarded, and the
    // result is wrapped by the transaction rule.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getScaleListDictionaryId__SWIG_0(swigCPtr, createIfNotFound);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId getScaleListDictionaryId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // The parameterless form has its own native entry; the wrapping and exception handling match
    // the overload above.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getScaleListDictionaryId__SWIG_1(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the object ID of the current table style.
  /// </summary>
  public OdDbObjectId tablestyle() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // Uses its own native entry, separate from getTableStyleDictionaryId, so the result is the
    // current style's id, not the dictionary's.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_tablestyle(swigCPtr);
    OdDbObjectId ret = null;
    if (tr != null) {
      // Under a transaction, the owning wrapper of the current-style id is kept by tr and the
      // caller receives a non-owning wrapper over the same pointer.
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    }
    else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}
}
