/*
 * Exposes native drawing-database functions as static methods: field evaluation, linestyle
 * extended data on entities, dictionaries for linestyle components, named paths and motion paths,
 * visual style name constants, layout view and palette setup, expression evaluation and view
 * camera updates. Every method forwards its arguments to a TD_DbPINVOKE entry point, passing
 * wrapped objects as getCPtr handles and enums as int. Afterwards it rethrows any exception the
 * native call left pending. Methods returning a newly owned object ask MemoryManager for the
 * current MemoryTransaction, which decides who owns the native object.
 */
namespace Teigha.TD {
using System;
using Teigha.Core;

public partial class TD_Db {
  /// <summary>
  /// This is the fullest overload. nEvalFlag goes to the native side as an int, and the int result
  /// is cast back to OdResult, so a native code with no named OdResult member still arrives as a
  /// raw enum value.
  /// </summary>
  public static Teigha.Core.OdResult oddbEvaluateFields(OdDbDatabase pDb, int nContext, OdDbObjectIdArray objIds, OdDbObjectIdArray pFieldsToEvaluate, string pszEvaluatorId, OdFd.EvalFields nEvalFlag) {
    Teigha.Core.OdResult ret = (Teigha.Core.OdResult)TD_DbPINVOKE.oddbEvaluateFields__SWIG_2(OdDbDatabase.getCPtr(pDb), nContext, OdDbObjectIdArray.getCPtr(objIds), OdDbObjectIdArray.getCPtr(pFieldsToEvaluate), pszEvaluatorId, (int)nEvalFlag);
    // The native call has already finished when this check runs. If it left an exception pending,
    // that exception is thrown here and ret is dropped, so a caller gets either an exception or a
    // status code, never both.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Without nEvalFlag this calls a separate native entry point, so any flag used in that case is
  /// chosen natively, not here.
  /// </summary>
  public static Teigha.Core.OdResult oddbEvaluateFields(OdDbDatabase pDb, int nContext, OdDbObjectIdArray objIds, OdDbObjectIdArray pFieldsToEvaluate, string pszEvaluatorId) {
    Teigha.Core.OdResult ret = (Teigha.Core.OdResult)TD_DbPINVOKE.oddbEvaluateFields__SWIG_3(OdDbDatabase.getCPtr(pDb), nContext, OdDbObjectIdArray.getCPtr(objIds), OdDbObjectIdArray.getCPtr(pFieldsToEvaluate), pszEvaluatorId);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Without pszEvaluatorId this uses its own native entry point; no evaluator string is built or
  /// passed from managed code.
  /// </summary>
  public static Teigha.Core.OdResult oddbEvaluateFields(OdDbDatabase pDb, int nContext, OdDbObjectIdArray objIds, OdDbObjectIdArray pFieldsToEvaluate) {
    Teigha.Core.OdResult ret = (Teigha.Core.OdResult)TD_DbPINVOKE.oddbEvaluateFields__SWIG_4(OdDbDatabase.getCPtr(pDb), nContext, OdDbObjectIdArray.getCPtr(objIds), OdDbObjectIdArray.getCPtr(pFieldsToEvaluate));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Only the database, context and object id array go across; any fields-to-evaluate list is left
  /// to the native entry point.
  /// </summary>
  public static Teigha.Core.OdResult oddbEvaluateFields(OdDbDatabase pDb, int nContext, OdDbObjectIdArray objIds) {
    Teigha.Core.OdResult ret = (Teigha.Core.OdResult)TD_DbPINVOKE.oddbEvaluateFields__SWIG_5(OdDbDatabase.getCPtr(pDb), nContext, OdDbObjectIdArray.getCPtr(objIds));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This is the shortest overload: only the database handle and context number are passed.
  /// </summary>
  public static Teigha.Core.OdResult oddbEvaluateFields(OdDbDatabase pDb, int nContext) {
    Teigha.Core.OdResult ret = (Teigha.Core.OdResult)TD_DbPINVOKE.oddbEvaluateFields__SWIG_6(OdDbDatabase.getCPtr(pDb), nContext);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// It returns nothing, so any split result can reach the caller only through the native array
  /// behind aSubStrings, which must be a live wrapper.
  /// </summary>
  public static void odfdGetSubStrings(string sString, Teigha.Core.OdStringArray aSubStrings) {
    TD_DbPINVOKE.odfdGetSubStrings(sString, Teigha.Core.OdStringArray.getCPtr(aSubStrings));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The wrapper is built with ownership false, so disposing it never frees the native string.
  /// Unlike the kszVS properties below, a zero pointer is not turned into null here.
  /// </summary>
  public static SWIGTYPE_p_OdConstString oddbDgnLSGetEntityXDataName() {
    SWIGTYPE_p_OdConstString ret = new SWIGTYPE_p_OdConstString(TD_DbPINVOKE.oddbDgnLSGetEntityXDataName(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The result is the native bool as returned; the entity is passed by handle only, and nothing is
  /// copied back to managed state.
  /// </summary>
  public static bool oddbDgnLSCheckEntityXData(OdDbEntity pEntity) {
    bool ret = TD_DbPINVOKE.oddbDgnLSCheckEntityXData(OdDbEntity.getCPtr(pEntity));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// pScale is a double passed by value, so the native side cannot hand a scale back through it;
  /// any read result must come through pModifiers.
  /// </summary>
  public static bool oddbDgnLSReadEntityXData(OdDbEntity pEntity, Teigha.Core.OdGiDgLinetypeModifiers pModifiers, double pScale) {
    bool ret = TD_DbPINVOKE.oddbDgnLSReadEntityXData__SWIG_0(OdDbEntity.getCPtr(pEntity), Teigha.Core.OdGiDgLinetypeModifiers.getCPtr(pModifiers), pScale);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This is the same read without a scale argument and uses its own native entry point, so no
  /// managed default scale is supplied.
  /// </summary>
  public static bool oddbDgnLSReadEntityXData(OdDbEntity pEntity, Teigha.Core.OdGiDgLinetypeModifiers pModifiers) {
    bool ret = TD_DbPINVOKE.oddbDgnLSReadEntityXData__SWIG_1(OdDbEntity.getCPtr(pEntity), Teigha.Core.OdGiDgLinetypeModifiers.getCPtr(pModifiers));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// pTraits is passed by handle; the bool result comes straight from the native draw call.
  /// </summary>
  public static bool oddbDgnLSDrawEntityXData(OdDbEntity pEntity, Teigha.Core.OdGiSubEntityTraits pTraits) {
    bool ret = TD_DbPINVOKE.oddbDgnLSDrawEntityXData(OdDbEntity.getCPtr(pEntity), Teigha.Core.OdGiSubEntityTraits.getCPtr(pTraits));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This writes the modifiers and scale to the entity. As with the other xdata calls, false is
  /// returned as a value and does not raise an exception here.
  /// </summary>
  public static bool oddbDgnLSWriteEntityXData(OdDbEntity pEntity, Teigha.Core.OdGiDgLinetypeModifiers pModifiers, double pScale) {
    bool ret = TD_DbPINVOKE.oddbDgnLSWriteEntityXData(OdDbEntity.getCPtr(pEntity), Teigha.Core.OdGiDgLinetypeModifiers.getCPtr(pModifiers), pScale);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Only a pending native exception turns a failure into a throw; otherwise the bool is returned
  /// unchanged.
  /// </summary>
  public static bool oddbDgnLSRemoveEntityXData(OdDbEntity pEntity) {
    bool ret = TD_DbPINVOKE.oddbDgnLSRemoveEntityXData(OdDbEntity.getCPtr(pEntity));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The name comes back as a non-owning wrapper around a native constant string.
  /// </summary>
  public static SWIGTYPE_p_OdConstString oddbDgnLSGetComponentsDictionaryName() {
    SWIGTYPE_p_OdConstString ret = new SWIGTYPE_p_OdConstString(TD_DbPINVOKE.oddbDgnLSGetComponentsDictionaryName(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This wraps the native key name in the same non-owning way as the dictionary name above.
  /// </summary>
  public static SWIGTYPE_p_OdConstString oddbDgnLSGetDefinitionKeyName() {
    SWIGTYPE_p_OdConstString ret = new SWIGTYPE_p_OdConstString(TD_DbPINVOKE.oddbDgnLSGetDefinitionKeyName(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// With createIfNotFound the native side may add the dictionary; the id wrapper returned follows
  /// the transaction ownership rule traced below.
  /// </summary>
  public static OdDbObjectId oddbDgnLSGetComponentsDictionaryId(OdDbDatabase pDb, bool createIfNotFound) {
    // The transaction is read before the native call, so a transaction opened or closed after this
    // line does not change who owns the result.
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pRet = TD_DbPINVOKE.oddbDgnLSGetComponentsDictionaryId__SWIG_0(OdDbDatabase.getCPtr(pDb), createIfNotFound);
    OdDbObjectId ret = null;
    if (trans != null) {
      // Two wrappers share pRet. This owning one is handed to the transaction, which then holds
      // responsibility for the native object.
      trans.AddObject(new OdDbObjectId(pRet, true));
      // The caller's copy does not own pRet, so disposing it leaves the transaction's wrapper
      // valid; without a transaction the single wrapper on the else branch owns it.
      ret = new OdDbObjectId(pRet, false);
    } else ret = new OdDbObjectId(pRet, true);
    // This check comes after the wrapping, so when it throws, an owning wrapper already exists
    // and, under a transaction, is already registered.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This overload has no createIfNotFound and uses a separate native entry point, but handles
  /// ownership the same way as the overload above.
  /// </summary>
  public static OdDbObjectId oddbDgnLSGetComponentsDictionaryId(OdDbDatabase pDb) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pRet = TD_DbPINVOKE.oddbDgnLSGetComponentsDictionaryId__SWIG_1(OdDbDatabase.getCPtr(pDb));
    OdDbObjectId ret = null;
    if (trans != null) {
      trans.AddObject(new OdDbObjectId(pRet, true));
      ret = new OdDbObjectId(pRet, false);
    } else ret = new OdDbObjectId(pRet, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// mode is cast to int for the native call. The dictionary wrapper is made through
  /// odrxCreateObjectInternalUniversal with OdDbDictionary as the requested type, and the result is
  /// cast to it.
  /// </summary>
  public static OdDbDictionary oddbDgnLSGetComponentsDictionary(OdDbDatabase pDb, OpenMode mode, bool createIfNotFound) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pRet = TD_DbPINVOKE.oddbDgnLSGetComponentsDictionary__SWIG_0(OdDbDatabase.getCPtr(pDb), (int)mode, createIfNotFound);
    OdDbDictionary ret = null;
    if (trans != null) {
      // The owning dictionary wrapper goes to the transaction, and a second, non-owning wrapper of
      // the same pointer is returned.
      trans.AddObject((OdDbDictionary)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), pRet, true));
      ret = (OdDbDictionary)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), pRet, false);
    } else ret = (OdDbDictionary)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), pRet, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This omits createIfNotFound. The ownership split is the same: owning wrapper to the
  /// transaction if one exists, otherwise to the caller.
  /// </summary>
  public static OdDbDictionary oddbDgnLSGetComponentsDictionary(OdDbDatabase pDb, OpenMode mode) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pRet = TD_DbPINVOKE.oddbDgnLSGetComponentsDictionary__SWIG_1(OdDbDatabase.getCPtr(pDb), (int)mode);
    OdDbDictionary ret = null;
    if (trans != null) {
      trans.AddObject((OdDbDictionary)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), pRet, true));
      ret = (OdDbDictionary)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), pRet, false);
    } else ret = (OdDbDictionary)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), pRet, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// pUID passes through Helpers.MarshalbyteFixedArray before the call; whether native changes
  /// reach the managed array depends on that helper.
  /// </summary>
  public static void oddbDgnLSInitializeImportUID(byte[] pUID) {
    TD_DbPINVOKE.oddbDgnLSInitializeImportUID(Helpers.MarshalbyteFixedArray(pUID));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// This has the same marshalling as the UID initializer above. Any change the native side makes
  /// can only reach the caller through pUID, since the method returns nothing.
  /// </summary>
  public static void oddbDgnLSIncrementUID(byte[] pUID) {
    TD_DbPINVOKE.oddbDgnLSIncrementUID(Helpers.MarshalbyteFixedArray(pUID));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The value is read from native memory on every access, not cached. A zero pointer yields null,
  /// and any other pointer gives a non-owning wrapper that the caller must not free.
  /// </summary>
  public static SWIGTYPE_p_wchar_t kszVSShadesOfGray {
    get {
      IntPtr cPtr = TD_DbPINVOKE.kszVSShadesOfGray_get();
      SWIGTYPE_p_wchar_t ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_wchar_t(cPtr, false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// This follows the same null-or-non-owning rule as kszVSShadesOfGray.
  /// </summary>
  public static SWIGTYPE_p_wchar_t kszVSSketchy {
    get {
      IntPtr cPtr = TD_DbPINVOKE.kszVSSketchy_get();
      SWIGTYPE_p_wchar_t ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_wchar_t(cPtr, false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// The null check means callers must handle a null result rather than an empty wrapper.
  /// </summary>
  public static SWIGTYPE_p_wchar_t kszVSXRay {
    get {
      IntPtr cPtr = TD_DbPINVOKE.kszVSXRay_get();
      SWIGTYPE_p_wchar_t ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_wchar_t(cPtr, false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// The wrapper does not own the characters, so it stays valid only as long as the native string
  /// does.
  /// </summary>
  public static SWIGTYPE_p_wchar_t kszVSShadedWithEdges {
    get {
      IntPtr cPtr = TD_DbPINVOKE.kszVSShadedWithEdges_get();
      SWIGTYPE_p_wchar_t ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_wchar_t(cPtr, false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// This follows the same pattern: a fresh non-owning wrapper on every get, or null for a zero
  /// pointer.
  /// </summary>
  public static SWIGTYPE_p_wchar_t kszVSShaded {
    get {
      IntPtr cPtr = TD_DbPINVOKE.kszVSShaded_get();
      SWIGTYPE_p_wchar_t ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_wchar_t(cPtr, false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Two gets return two distinct wrapper objects over the same pointer, so compare their contents
  /// rather than their references.
  /// </summary>
  public static SWIGTYPE_p_wchar_t kszVSJitterOff {
    get {
      IntPtr cPtr = TD_DbPINVOKE.kszVSJitterOff_get();
      SWIGTYPE_p_wchar_t ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_wchar_t(cPtr, false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// The null check here is the same as for the other visual style name properties.
  /// </summary>
  public static SWIGTYPE_p_wchar_t kszVSOverhangOff {
    get {
      IntPtr cPtr = TD_DbPINVOKE.kszVSOverhangOff_get();
      SWIGTYPE_p_wchar_t ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_wchar_t(cPtr, false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// This is the last of the visual style name properties, with the same null and ownership
  /// handling.
  /// </summary>
  public static SWIGTYPE_p_wchar_t kszVSEdgeColorOff {
    get {
      IntPtr cPtr = TD_DbPINVOKE.kszVSEdgeColorOff_get();
      SWIGTYPE_p_wchar_t ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_wchar_t(cPtr, false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// This only passes the database handle; no managed state changes, and failures surface solely
  /// through the pending-exception check.
  /// </summary>
  public static void odDbPageObjects(OdDbDatabase pDb) {
    TD_DbPINVOKE.odDbPageObjects(OdDbDatabase.getCPtr(pDb));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The named path dictionary id is wrapped under the same transaction rule as the component
  /// dictionary id above.
  /// </summary>
  public static OdDbObjectId oddbGetNamedPathDictionaryId(OdDbDatabase pDb, bool createIfNotFound) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pRet = TD_DbPINVOKE.oddbGetNamedPathDictionaryId__SWIG_0(OdDbDatabase.getCPtr(pDb), createIfNotFound);
    OdDbObjectId ret = null;
    if (trans != null) {
      trans.AddObject(new OdDbObjectId(pRet, true));
      ret = new OdDbObjectId(pRet, false);
    } else ret = new OdDbObjectId(pRet, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This overload omits createIfNotFound and so calls a distinct native entry point; ownership
  /// handling is unchanged.
  /// </summary>
  public static OdDbObjectId oddbGetNamedPathDictionaryId(OdDbDatabase pDb) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pRet = TD_DbPINVOKE.oddbGetNamedPathDictionaryId__SWIG_1(OdDbDatabase.getCPtr(pDb));
    OdDbObjectId ret = null;
    if (trans != null) {
      trans.AddObject(new OdDbObjectId(pRet, true));
      ret = new OdDbObjectId(pRet, false);
    } else ret = new OdDbObjectId(pRet, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This returns the dictionary itself, opened in mode. When a transaction exists, the transaction
  /// owns it and the caller's wrapper does not.
  /// </summary>
  public static OdDbDictionary oddbGetNamedPathDictionary(OdDbDatabase pDb, OpenMode mode, bool createIfNotFound) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pRet = TD_DbPINVOKE.oddbGetNamedPathDictionary__SWIG_0(OdDbDatabase.getCPtr(pDb), (int)mode, createIfNotFound);
    OdDbDictionary ret = null;
    if (trans != null) {
      trans.AddObject((OdDbDictionary)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), pRet, true));
      ret = (OdDbDictionary)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), pRet, false);
    } else ret = (OdDbDictionary)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), pRet, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This is the two-argument form using a separate native entry point, with the same dictionary
  /// ownership split.
  /// </summary>
  public static OdDbDictionary oddbGetNamedPathDictionary(OdDbDatabase pDb, OpenMode mode) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pRet = TD_DbPINVOKE.oddbGetNamedPathDictionary__SWIG_1(OdDbDatabase.getCPtr(pDb), (int)mode);
    OdDbDictionary ret = null;
    if (trans != null) {
      trans.AddObject((OdDbDictionary)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), pRet, true));
      ret = (OdDbDictionary)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), pRet, false);
    } else ret = (OdDbDictionary)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), pRet, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This is read from the native side on every get and is not cached; there is no setter, so
  /// managed code cannot change it.
  /// </summary>
  public static double OdDbMPolygonCrossingFuzz {
    get {
      double ret = TD_DbPINVOKE.OdDbMPolygonCrossingFuzz_get();
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// The motion path dictionary id follows the same transaction-dependent ownership as the other
  /// dictionary ids in this class.
  /// </summary>
  public static OdDbObjectId oddbGetMotionPathDictionaryId(OdDbDatabase pDb, bool createIfNotFound) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pRet = TD_DbPINVOKE.oddbGetMotionPathDictionaryId__SWIG_0(OdDbDatabase.getCPtr(pDb), createIfNotFound);
    OdDbObjectId ret = null;
    if (trans != null) {
      trans.AddObject(new OdDbObjectId(pRet, true));
      ret = new OdDbObjectId(pRet, false);
    } else ret = new OdDbObjectId(pRet, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Without createIfNotFound this calls its own native entry point and wraps the result the same
  /// way.
  /// </summary>
  public static OdDbObjectId oddbGetMotionPathDictionaryId(OdDbDatabase pDb) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pRet = TD_DbPINVOKE.oddbGetMotionPathDictionaryId__SWIG_1(OdDbDatabase.getCPtr(pDb));
    OdDbObjectId ret = null;
    if (trans != null) {
      trans.AddObject(new OdDbObjectId(pRet, true));
      ret = new OdDbObjectId(pRet, false);
    } else ret = new OdDbObjectId(pRet, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Under a transaction the caller receives a non-owning dictionary wrapper, so the transaction's
  /// wrapper must outlive any use of it.
  /// </summary>
  public static OdDbDictionary oddbGetMotionPathDictionary(OdDbDatabase pDb, OpenMode mode, bool createIfNotFound) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pRet = TD_DbPINVOKE.oddbGetMotionPathDictionary__SWIG_0(OdDbDatabase.getCPtr(pDb), (int)mode, createIfNotFound);
    OdDbDictionary ret = null;
    if (trans != null) {
      trans.AddObject((OdDbDictionary)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), pRet, true));
      ret = (OdDbDictionary)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), pRet, false);
    } else ret = (OdDbDictionary)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), pRet, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This is the two-argument motion path dictionary getter, with the same ownership split as its
  /// three-argument form.
  /// </summary>
  public static OdDbDictionary oddbGetMotionPathDictionary(OdDbDatabase pDb, OpenMode mode) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pRet = TD_DbPINVOKE.oddbGetMotionPathDictionary__SWIG_1(OdDbDatabase.getCPtr(pDb), (int)mode);
    OdDbDictionary ret = null;
    if (trans != null) {
      trans.AddObject((OdDbDictionary)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), pRet, true));
      ret = (OdDbDictionary)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), pRet, false);
    } else ret = (OdDbDictionary)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), pRet, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The layout helper is wrapped as OdGsLayoutHelper. With a transaction, that owning wrapper goes
  /// to the transaction and the caller gets a non-owning one.
  /// </summary>
  public static OdGsLayoutHelper setupActiveLayoutViews(Teigha.Core.OdGsDevice pDevice, OdGiContextForDbDatabase pGiCtx) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pRet = TD_DbPINVOKE.setupActiveLayoutViews(Teigha.Core.OdGsDevice.getCPtr(pDevice), OdGiContextForDbDatabase.getCPtr(pGiCtx));
    OdGsLayoutHelper ret = null;
    if (trans != null) {
      // The transaction gets the owning helper wrapper; the returned one on the next line shares
      // the pointer without owning it.
      trans.AddObject((OdGsLayoutHelper)Helpers.odrxCreateObjectInternalUniversal(typeof(OdGsLayoutHelper), pRet, true));
      ret = (OdGsLayoutHelper)Helpers.odrxCreateObjectInternalUniversal(typeof(OdGsLayoutHelper), pRet, false);
    } else ret = (OdGsLayoutHelper)Helpers.odrxCreateObjectInternalUniversal(typeof(OdGsLayoutHelper), pRet, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This works like setupActiveLayoutViews but takes an explicit layout id passed by handle;
  /// ownership of the returned helper follows the same rule.
  /// </summary>
  public static OdGsLayoutHelper setupLayoutViews(OdDbObjectId layoutId, Teigha.Core.OdGsDevice pDevice, OdGiContextForDbDatabase pGiCtx) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pRet = TD_DbPINVOKE.setupLayoutViews(OdDbObjectId.getCPtr(layoutId), Teigha.Core.OdGsDevice.getCPtr(pDevice), OdGiContextForDbDatabase.getCPtr(pGiCtx));
    OdGsLayoutHelper ret = null;
    if (trans != null) {
      trans.AddObject((OdGsLayoutHelper)Helpers.odrxCreateObjectInternalUniversal(typeof(OdGsLayoutHelper), pRet, true));
      ret = (OdGsLayoutHelper)Helpers.odrxCreateObjectInternalUniversal(typeof(OdGsLayoutHelper), pRet, false);
    } else ret = (OdGsLayoutHelper)Helpers.odrxCreateObjectInternalUniversal(typeof(OdGsLayoutHelper), pRet, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// palBackground is passed unchanged as a uint; no colour conversion happens in managed code.
  /// </summary>
  public static void setupPalette(Teigha.Core.OdGsDevice device, OdGiContextForDbDatabase giContext, Teigha.Core.OdDbStub layoutId, uint palBackground) {
    TD_DbPINVOKE.setupPalette__SWIG_0(Teigha.Core.OdGsDevice.getCPtr(device), OdGiContextForDbDatabase.getCPtr(giContext), Teigha.Core.OdDbStub.getCPtr(layoutId), palBackground);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// This omits palBackground and calls a separate native entry point, so any background used then
  /// is picked natively.
  /// </summary>
  public static void setupPalette(Teigha.Core.OdGsDevice device, OdGiContextForDbDatabase giContext, Teigha.Core.OdDbStub layoutId) {
    TD_DbPINVOKE.setupPalette__SWIG_1(Teigha.Core.OdGsDevice.getCPtr(device), OdGiContextForDbDatabase.getCPtr(giContext), Teigha.Core.OdDbStub.getCPtr(layoutId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// This omits both layoutId and palBackground, with only the device and context handles passed.
  /// </summary>
  public static void setupPalette(Teigha.Core.OdGsDevice device, OdGiContextForDbDatabase giContext) {
    TD_DbPINVOKE.setupPalette__SWIG_2(Teigha.Core.OdGsDevice.getCPtr(device), OdGiContextForDbDatabase.getCPtr(giContext));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// out_ is passed as a raw character pointer with no length, so the buffer size the native side
  /// writes into is not checked here; the int result is returned as is.
  /// </summary>
  public static int OdDieselEvaluate(string in_, SWIGTYPE_p_OdChar out_, OdDieselService pDieselService) {
    int ret = TD_DbPINVOKE.OdDieselEvaluate__SWIG_0(@in_, SWIGTYPE_p_OdChar.getCPtr(out_), OdDieselService.getCPtr(pDieselService));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This is the same evaluation, but driven by a database instead of an OdDieselService; it calls
  /// a distinct native entry point.
  /// </summary>
  public static int OdDieselEvaluate(string in_, SWIGTYPE_p_OdChar out_, OdDbDatabase db) {
    int ret = TD_DbPINVOKE.OdDieselEvaluate__SWIG_1(@in_, SWIGTYPE_p_OdChar.getCPtr(out_), OdDbDatabase.getCPtr(db));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The collection is wrapped with ownership false and is not registered with any transaction, so
  /// disposing the wrapper does not free the native collection.
  /// </summary>
  public static OdDbDatabaseCollection oddbDatabaseCollection() {
    OdDbDatabaseCollection ret = (OdDbDatabaseCollection)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabaseCollection), TD_DbPINVOKE.oddbDatabaseCollection(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The record is passed by handle, and any camera change happens on the native object directly.
  /// </summary>
  public static void oddbUpdateViewTableRecordCamera(OdDbViewTableRecord pVTR) {
    TD_DbPINVOKE.oddbUpdateViewTableRecordCamera(OdDbViewTableRecord.getCPtr(pVTR));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// This is the database-wide counterpart of the single-record camera update; it returns nothing,
  /// so only a pending native exception reports failure.
  /// </summary>
  public static void oddbInitialUpdateViewTableRecordCameras(OdDbDatabase pDb) {
    TD_DbPINVOKE.oddbInitialUpdateViewTableRecordCameras(OdDbDatabase.getCPtr(pDb));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }
}

}
