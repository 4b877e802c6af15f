/*
 * Wraps a native dictionary object so managed code can look up, add, rename and remove named
 * entries, iterate over them, and drive filing, merge-style and notification behaviour. Each
 * method forwards to a TD_DbPINVOKE entry point, passing the native pointer held in swigCPtr.
 * After the call it rethrows any exception the native side left pending. Methods that hand back a
 * fresh native object or id first ask the MemoryManager for the current transaction. When one
 * exists, an owning wrapper is registered with that transaction and a non-owning wrapper is
 * returned to the caller. Otherwise the returned wrapper owns the native object itself.
 */
namespace Teigha.TD {
using System;
using System.Runtime.InteropServices;

public class OdDbDictionary : OdDbObject {
  /// <summary>
  /// Native pointer to this dictionary, bound to this wrapper through HandleRef so the wrapper
  /// stays reachable until any native call receiving it returns; every instance method passes it as
  /// the first argument.
  /// </summary>
  private HandleRef swigCPtr;
  public const int kMaxSuggestNameSize = 2049;
  private object locker = new object();

  /// <summary>
  /// The base class receives the pointer after OdDbDictionary_SWIGUpcast converts it, while this
  /// class keeps the unconverted cPtr for its own calls; cMemoryOwn tells the wrapper whether it
  /// owns the native object.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbDictionary(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbDictionary_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null argument yields a HandleRef holding IntPtr.Zero, so callers can pass a null dictionary
  /// to a native function without a managed null dereference.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbDictionary obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Hands the native side the pointer of pObj and wraps whatever smart pointer comes back as an
  /// OdDbDictionary under the transaction ownership rule.
  /// </summary>
  public static OdDbDictionary cast(Teigha.Core.OdRxObject pObj) { 
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr smartPtr = TD_DbPINVOKE.OdDbDictionary_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbDictionary ret = null;
    // With a transaction active, two wrappers share the same smartPtr: the one given to AddObject
    // is created with ownership true, and ret is created with false. Release is then left to the
    // transaction's wrapper; with no transaction, ret owns it alone.
    if (mt != null) { mt.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), smartPtr, true) as OdDbDictionary); ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), smartPtr, false) as OdDbDictionary; }
    else { ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), smartPtr, true) as OdDbDictionary; }
    // The native call may have recorded an error instead of throwing across the boundary; this
    // check turns it into a managed exception after the wrapping above, so ret is never returned
    // in that case.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret; 
  }

  public static Teigha.Core.OdRxClass desc() { 
    // The class descriptor is wrapped with ownership false and is not registered with any
    // transaction, so dropping this wrapper leaves the native descriptor alone.
    Teigha.Core.OdRxClass ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbDictionary_desc(), false) as Teigha.Core.OdRxClass;
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret; 
  }

  public override Teigha.Core.OdRxClass isA() { 
    Teigha.Core.OdRxClass ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbDictionary_isA(swigCPtr), false) as Teigha.Core.OdRxClass;
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret; 
  }

  /// <summary>
  /// The protocol class is passed by its native pointer, and the result is wrapped without
  /// ownership, like desc and isA.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbDictionary_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false) as Teigha.Core.OdRxObject;
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates a new native dictionary and returns it under the same transaction ownership rule as
  /// cast.
  /// </summary>
  public static OdDbDictionary createObject() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr smartPtr = TD_DbPINVOKE.OdDbDictionary_createObject();
    OdDbDictionary ret = null;
    if (mt != null) { mt.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), smartPtr, true) as OdDbDictionary); ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), smartPtr, false) as OdDbDictionary; }
    else { ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), smartPtr, true) as OdDbDictionary; }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret; 
  }

  /// <summary>
  /// Opens the entry stored under name. The OpenMode enum is passed as its underlying int, and the
  /// opened object is wrapped with the transaction ownership rule.
  /// </summary>
  public OdDbObject getAt(string name, OpenMode mode) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr smartPtr = TD_DbPINVOKE.OdDbDictionary_getAt__SWIG_0(swigCPtr, name, (int)mode);
    OdDbObject ret = null;
    if (mt != null) { mt.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbObject), smartPtr, true) as OdDbObject); ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbObject), smartPtr, false) as OdDbObject; }
    else { ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbObject), smartPtr, true) as OdDbObject; }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns only the id of the entry, with the native status written straight into pStatus; the id
  /// wrapper follows the transaction ownership rule.
  /// </summary>
  public OdDbObjectId getAt(string name, out Teigha.Core.OdResult pStatus) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr smartPtr = TD_DbPINVOKE.OdDbDictionary_getAt__SWIG_1(swigCPtr, name, out pStatus);
    OdDbObjectId ret = null;
    // Object ids are wrapped by calling the OdDbObjectId constructor directly, not the helper, but
    // the ownership split is the same: owning copy to the transaction, non-owning copy returned.
    if (mt != null) { mt.AddObject(new OdDbObjectId(smartPtr, true)); ret = new OdDbObjectId(smartPtr, false); }
    else { ret = new OdDbObjectId(smartPtr, true); }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret; 
  }

  public OdDbObjectId getAt(string name) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // Same lookup as the overload above, but through a native entry point that reports no status
    // to the caller.
    IntPtr smartPtr = TD_DbPINVOKE.OdDbDictionary_getAt__SWIG_2(swigCPtr, name);
    OdDbObjectId ret = null;
    if (mt != null) { mt.AddObject(new OdDbObjectId(smartPtr, true)); ret = new OdDbObjectId(smartPtr, false); }
    else { ret = new OdDbObjectId(smartPtr, true); }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The id is passed by its native pointer, and a null id becomes IntPtr.Zero through getCPtr; the
  /// name string comes back already marshaled.
  /// </summary>
  public string nameAt(OdDbObjectId objectId) {
    string ret = TD_DbPINVOKE.OdDbDictionary_nameAt(swigCPtr, OdDbObjectId.getCPtr(objectId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool has(string name) {
    bool ret = TD_DbPINVOKE.OdDbDictionary_has__SWIG_0(swigCPtr, name);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Checks by object id instead of by name; each overload calls its own native entry point.
  /// </summary>
  public bool has(OdDbObjectId objectId) {
    bool ret = TD_DbPINVOKE.OdDbDictionary_has__SWIG_1(swigCPtr, OdDbObjectId.getCPtr(objectId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint numEntries() {
    // The native count is returned as an unsigned value, so it is never negative.
    uint ret = TD_DbPINVOKE.OdDbDictionary_numEntries(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Removes the entry stored under name and returns the id the native call reports, wrapped under
  /// the transaction ownership rule.
  /// </summary>
  public OdDbObjectId remove(string name) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr smartPtr = TD_DbPINVOKE.OdDbDictionary_remove__SWIG_0(swigCPtr, name);
    OdDbObjectId ret = null;
    if (mt != null) { mt.AddObject(new OdDbObjectId(smartPtr, true)); ret = new OdDbObjectId(smartPtr, false); }
    else { ret = new OdDbObjectId(smartPtr, true); }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unlike the name overload, removing by id returns nothing, so the only sign of failure is a
  /// pending exception.
  /// </summary>
  public void remove(OdDbObjectId objectId) {
    TD_DbPINVOKE.OdDbDictionary_remove__SWIG_1(swigCPtr, OdDbObjectId.getCPtr(objectId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The bool comes straight from the native rename; the caller sees only whether it succeeded,
  /// with no status code.
  /// </summary>
  public bool setName(string oldName, string newName) {
    bool ret = TD_DbPINVOKE.OdDbDictionary_setName(swigCPtr, oldName, newName);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Stores newValue under name. The object is passed by its native pointer, so a null value
  /// arrives as IntPtr.Zero, and the returned id follows the transaction ownership rule.
  /// </summary>
  public OdDbObjectId setAt(string name, OdDbObject newValue) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr smartPtr = TD_DbPINVOKE.OdDbDictionary_setAt(swigCPtr, name, OdDbObject.getCPtr(newValue));
    OdDbObjectId ret = null;
    if (mt != null) { mt.AddObject(new OdDbObjectId(smartPtr, true)); ret = new OdDbObjectId(smartPtr, false); }
    else { ret = new OdDbObjectId(smartPtr, true); }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool isTreatElementsAsHard() {
    bool ret = TD_DbPINVOKE.OdDbDictionary_isTreatElementsAsHard(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Writes the flag that isTreatElementsAsHard reads back.
  /// </summary>
  public void setTreatElementsAsHard(bool doIt) {
    TD_DbPINVOKE.OdDbDictionary_setTreatElementsAsHard(swigCPtr, doIt);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The iteration type is passed as its underlying int; the iterator wrapper follows the
  /// transaction ownership rule.
  /// </summary>
  public OdDbDictionaryIterator newIterator(Teigha.Core.DictIterType iterType) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr smartPtr = TD_DbPINVOKE.OdDbDictionary_newIterator__SWIG_0(swigCPtr, (int)iterType);
    OdDbDictionaryIterator ret = null;
    if (mt != null) { mt.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionaryIterator), smartPtr, true) as OdDbDictionaryIterator); ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionaryIterator), smartPtr, false) as OdDbDictionaryIterator; }
    else { ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionaryIterator), smartPtr, true) as OdDbDictionaryIterator; }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Calls a separate native entry point that takes no iteration type.
  /// </summary>
  public OdDbDictionaryIterator newIterator() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr smartPtr = TD_DbPINVOKE.OdDbDictionary_newIterator__SWIG_1(swigCPtr);
    OdDbDictionaryIterator ret = null;
    if (mt != null) { mt.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionaryIterator), smartPtr, true) as OdDbDictionaryIterator); ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionaryIterator), smartPtr, false) as OdDbDictionaryIterator; }
    else { ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionaryIterator), smartPtr, true) as OdDbDictionaryIterator; }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Asks the native side for a name derived from strFilePath, with nMaxLength passed through
  /// unchanged.
  /// </summary>
  public string suggestName(string strFilePath, int nMaxLength) {
    string ret = TD_DbPINVOKE.OdDbDictionary_suggestName__SWIG_0(swigCPtr, strFilePath, nMaxLength);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same as the overload above but through a native entry point without a length argument.
  /// </summary>
  public string suggestName(string strFilePath) {
    string ret = TD_DbPINVOKE.OdDbDictionary_suggestName__SWIG_1(swigCPtr, strFilePath);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native status arrives as an int and is cast to OdResult. A C# enum cast does not fail on
  /// an unnamed value, so any integer is passed through.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbDictionary_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbDictionary_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Reads the dictionary's DXF fields through the filer's native pointer and returns the native
  /// int status cast to OdResult.
  /// </summary>
  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbDictionary_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbDictionary_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The native int is cast to DuplicateRecordCloning without range checking; setMergeStyle sends
  /// the same enum back as an int.
  /// </summary>
  public override DuplicateRecordCloning mergeStyle() {
    int ret = TD_DbPINVOKE.OdDbDictionary_mergeStyle(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (DuplicateRecordCloning)ret;
  }

  public virtual void setMergeStyle(DuplicateRecordCloning mergeStyle) {
    TD_DbPINVOKE.OdDbDictionary_setMergeStyle(swigCPtr, (int)mergeStyle);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Forwards the notification with the object's native pointer; a null object arrives as
  /// IntPtr.Zero.
  /// </summary>
  public override void goodbye(OdDbObject pObject) {
    TD_DbPINVOKE.OdDbDictionary_goodbye(swigCPtr, OdDbObject.getCPtr(pObject));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The erasing flag is forwarded as given; the one-argument overload below calls a separate
  /// native entry point.
  /// </summary>
  public override void erased(OdDbObject pObject, bool erasing) {
    TD_DbPINVOKE.OdDbDictionary_erased__SWIG_0(swigCPtr, OdDbObject.getCPtr(pObject), erasing);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void erased(OdDbObject pObject) {
    TD_DbPINVOKE.OdDbDictionary_erased__SWIG_1(swigCPtr, OdDbObject.getCPtr(pObject));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// pClsid is a raw pointer passed through without marshaling, and the native int result is cast
  /// to OdResult.
  /// </summary>
  public virtual Teigha.Core.OdResult subGetClassID(System.IntPtr pClsid) {
    int ret = TD_DbPINVOKE.OdDbDictionary_subGetClassID(swigCPtr, pClsid);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Both the filer and the class are passed by their native pointers through getCPtr.
  /// </summary>
  public override void applyPartialUndo(OdDbDwgFiler pFiler, Teigha.Core.OdRxClass pClass) {
    TD_DbPINVOKE.OdDbDictionary_applyPartialUndo(swigCPtr, OdDbDwgFiler.getCPtr(pFiler), Teigha.Core.OdRxClass.getCPtr(pClass));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Forwards close handling to the native dictionary with no managed state change.
  /// </summary>
  public override void subClose() {
    TD_DbPINVOKE.OdDbDictionary_subClose(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Works on a raw native pointer rather than swigCPtr, so it needs no instance.
  /// </summary>
  protected static string getRealClassName(System.IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbDictionary_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  // Help for .NET
  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
    // Forwards to the inherited drawableType with no native call of its own.
    return drawableType();
  }
}
}
