/*
 * Exposes a native drawing database to C# through thin wrappers. Each method passes the object's
 * native handle swigCPtr, plus its arguments, to a matching TD_DbPINVOKE entry point. It then
 * checks SWIGPendingException.Pending and rethrows any exception the native side queued, so a
 * native failure surfaces as a managed throw right after the call. Integer results are cast to
 * managed enums such as DwgVersion, SaveType and OdResult. Methods that hand back an object id or
 * result buffer first look up the current MemoryTransaction: when one is active, an owning wrapper
 * goes to it and the caller gets a non-owning one; otherwise the caller's wrapper owns the native
 * object.
 */
namespace Teigha.TD {
using System;

public partial class OdDbDatabase : OdDbObject {

/// <summary>
/// The version comes back as a native int cast to DwgVersion, and pMaintReleaseVer is filled
/// through the out parameter by the native call. The parameterless overload below uses a separate
/// entry point and yields only the version.
/// </summary>
public Teigha.Core.DwgVersion version(out Teigha.Core.MaintReleaseVer pMaintReleaseVer) {
    int ret = TD_DbPINVOKE.OdDbDatabase_version__SWIG_0(swigCPtr, out pMaintReleaseVer);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.DwgVersion)ret;
  }

  public Teigha.Core.DwgVersion version() {
    int ret = TD_DbPINVOKE.OdDbDatabase_version__SWIG_1(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.DwgVersion)ret;
  }

  /// <summary>
  /// Nothing is cached on the managed side, so each call asks the native database again.
  /// </summary>
  public int numberOfSaves() {
    int ret = TD_DbPINVOKE.OdDbDatabase_numberOfSaves(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The int-to-DwgVersion cast has no range check, so a native value with no named enum member
  /// still comes back as that raw number in enum form.
  /// </summary>
  public Teigha.Core.DwgVersion lastSavedAsVersion(out Teigha.Core.MaintReleaseVer pMaintReleaseVer) {
    int ret = TD_DbPINVOKE.OdDbDatabase_lastSavedAsVersion__SWIG_0(swigCPtr, out pMaintReleaseVer);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.DwgVersion)ret;
  }

  public Teigha.Core.DwgVersion lastSavedAsVersion() {
    int ret = TD_DbPINVOKE.OdDbDatabase_lastSavedAsVersion__SWIG_1(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.DwgVersion)ret;
  }

  /// <summary>
  /// Cast from the native int with no validation, as with the DwgVersion getters.
  /// </summary>
  public SaveType originalFileType() {
    int ret = TD_DbPINVOKE.OdDbDatabase_originalFileType(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (SaveType)ret;
  }

  /// <summary>
  /// Same out-parameter and overload pairing as version; the no-argument form below calls its own
  /// native entry point.
  /// </summary>
  public Teigha.Core.DwgVersion originalFileVersion(out Teigha.Core.MaintReleaseVer pMaintReleaseVer) {
    int ret = TD_DbPINVOKE.OdDbDatabase_originalFileVersion__SWIG_0(swigCPtr, out pMaintReleaseVer);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.DwgVersion)ret;
  }

  public Teigha.Core.DwgVersion originalFileVersion() {
    int ret = TD_DbPINVOKE.OdDbDatabase_originalFileVersion__SWIG_1(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.DwgVersion)ret;
  }

  /// <summary>
  /// Follows the same pattern: the out overload also fills pMaintReleaseVer, and the overload
  /// without it calls a separate entry point.
  /// </summary>
  public Teigha.Core.DwgVersion originalFileSavedByVersion(out Teigha.Core.MaintReleaseVer pMaintReleaseVer) {
    int ret = TD_DbPINVOKE.OdDbDatabase_originalFileSavedByVersion__SWIG_0(swigCPtr, out pMaintReleaseVer);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.DwgVersion)ret;
  }

  public Teigha.Core.DwgVersion originalFileSavedByVersion() {
    int ret = TD_DbPINVOKE.OdDbDatabase_originalFileSavedByVersion__SWIG_1(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.DwgVersion)ret;
  }

  /// <summary>
  /// Only the native pointer from getCPtr crosses the boundary; this wrapper keeps no managed
  /// reference to the reactor object.
  /// </summary>
  public void addReactor(OdDbDatabaseReactor pReactor) {
    TD_DbPINVOKE.OdDbDatabase_addReactor(swigCPtr, OdDbDatabaseReactor.getCPtr(pReactor));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Removal is matched by the native pointer from getCPtr, the same kind of value addReactor
  /// forwarded.
  /// </summary>
  public void removeReactor(OdDbDatabaseReactor pReactor) {
    TD_DbPINVOKE.OdDbDatabase_removeReactor(swigCPtr, OdDbDatabaseReactor.getCPtr(pReactor));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public int dimfit() {
    int ret = TD_DbPINVOKE.OdDbDatabase_dimfit(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int dimunit() {
    int ret = TD_DbPINVOKE.OdDbDatabase_dimunit(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The int goes to the native side unchanged; no range check happens in C#.
  /// </summary>
  public void setDimfit(int val) {
    TD_DbPINVOKE.OdDbDatabase_setDimfit(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void setDimunit(int val) {
    TD_DbPINVOKE.OdDbDatabase_setDimunit(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Every reference argument crosses as the getCPtr of its wrapper, and deferXlation as a plain
  /// bool. The three-argument overload below omits that flag and calls its own entry point, so its
  /// value there is decided natively.
  /// </summary>
  public void deepCloneObjects(OdDbObjectIdArray objectIds, OdDbObjectId ownerId, OdDbIdMapping idMap, bool deferXlation) {
    TD_DbPINVOKE.OdDbDatabase_deepCloneObjects__SWIG_0(swigCPtr, OdDbObjectIdArray.getCPtr(objectIds), OdDbObjectId.getCPtr(ownerId), OdDbIdMapping.getCPtr(idMap), deferXlation);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void deepCloneObjects(OdDbObjectIdArray objectIds, OdDbObjectId ownerId, OdDbIdMapping idMap) {
    TD_DbPINVOKE.OdDbDatabase_deepCloneObjects__SWIG_1(swigCPtr, OdDbObjectIdArray.getCPtr(objectIds), OdDbObjectId.getCPtr(ownerId), OdDbIdMapping.getCPtr(idMap));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// DuplicateRecordCloning is cast to int for the call, so any value of the enum type, named or
  /// not, is passed through as is.
  /// </summary>
  public void wblockCloneObjects(OdDbObjectIdArray objectIds, OdDbObjectId ownerId, OdDbIdMapping idMap, DuplicateRecordCloning duplicateRecordCloning, bool deferXlation) {
    TD_DbPINVOKE.OdDbDatabase_wblockCloneObjects__SWIG_0(swigCPtr, OdDbObjectIdArray.getCPtr(objectIds), OdDbObjectId.getCPtr(ownerId), OdDbIdMapping.getCPtr(idMap), (int)duplicateRecordCloning, deferXlation);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void wblockCloneObjects(OdDbObjectIdArray objectIds, OdDbObjectId ownerId, OdDbIdMapping idMap, DuplicateRecordCloning duplicateRecordCloning) {
    TD_DbPINVOKE.OdDbDatabase_wblockCloneObjects__SWIG_1(swigCPtr, OdDbObjectIdArray.getCPtr(objectIds), OdDbObjectId.getCPtr(ownerId), OdDbIdMapping.getCPtr(idMap), (int)duplicateRecordCloning);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Takes the same kind of OdDbIdMapping as the clone methods above; that mapping object is the
  /// only link between them in this wrapper.
  /// </summary>
  public void abortDeepClone(OdDbIdMapping idMap) {
    TD_DbPINVOKE.OdDbDatabase_abortDeepClone(swigCPtr, OdDbIdMapping.getCPtr(idMap));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Overrides the OdDbObject version and forwards to the database-specific native entry point
  /// rather than the base one.
  /// </summary>
  public override void audit(OdDbAuditInfo pAuditInfo) {
    TD_DbPINVOKE.OdDbDatabase_audit(swigCPtr, OdDbAuditInfo.getCPtr(pAuditInfo));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Virtual, like the other transaction members, so a subclass can replace it. The wrapper keeps
  /// no transaction count of its own; numActiveTransactions reads it from the native database on
  /// each call.
  /// </summary>
  public virtual void startTransaction() {
    TD_DbPINVOKE.OdDbDatabase_startTransaction(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A pending native exception is thrown before ret is returned, so a failure reported that way
  /// never shows up as a false result.
  /// </summary>
  public virtual bool flushAllTransactedChanges() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_flushAllTransactedChanges(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void endTransaction() {
    TD_DbPINVOKE.OdDbDatabase_endTransaction(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void abortTransaction() {
    TD_DbPINVOKE.OdDbDatabase_abortTransaction(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual int numActiveTransactions() {
    int ret = TD_DbPINVOKE.OdDbDatabase_numActiveTransactions(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// As with addReactor, only the native pointer of the reactor is forwarded.
  /// </summary>
  public virtual void addTransactionReactor(OdDbTransactionReactor reactor) {
    TD_DbPINVOKE.OdDbDatabase_addTransactionReactor(swigCPtr, OdDbTransactionReactor.getCPtr(reactor));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void removeTransactionReactor(OdDbTransactionReactor reactor) {
    TD_DbPINVOKE.OdDbDatabase_removeTransactionReactor(swigCPtr, OdDbTransactionReactor.getCPtr(reactor));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns a raw native pointer and sets dataLength to the byte count. No managed copy is made,
  /// so a caller wanting a byte array copies it out itself, e.g. Marshal.Copy(ptr, buffer, 0,
  /// (int)dataLength) into a buffer of that length.
  /// </summary>
  public IntPtr thumbnailBitmap(out uint dataLength) {
    IntPtr ret = TD_DbPINVOKE.OdDbDatabase_thumbnailBitmap(swigCPtr, out dataLength);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The pointer and length are forwarded as given; the length is not checked against the buffer on
  /// the C# side.
  /// </summary>
  public void setThumbnailBitmap(IntPtr pBMPData, uint dataLength) {
    TD_DbPINVOKE.OdDbDatabase_setThumbnailBitmap(swigCPtr, pBMPData, dataLength);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool retainOriginalThumbnailBitmap() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_retainOriginalThumbnailBitmap(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The flag is forwarded unchanged and can be read back through retainOriginalThumbnailBitmap.
  /// </summary>
  public void setRetainOriginalThumbnailBitmap(bool retain) {
    TD_DbPINVOKE.OdDbDatabase_setRetainOriginalThumbnailBitmap(swigCPtr, retain);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Overrides the base filer output and hands the filer's native pointer to the database-level
  /// entry point.
  /// </summary>
  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbDatabase_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The native result int is cast to OdResult, so the caller checks the returned status as well as
  /// catching thrown exceptions.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbDatabase_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public bool getDIMANNO() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_getDIMANNO(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Wraps the returned pointer with the owning flag set and without consulting the
  /// MemoryTransaction, so this OdDbDate owns its native object in every case; getTDUPDATE below
  /// does the same.
  /// </summary>
  public OdDbDate getTDCREATE() {
    OdDbDate ret = new OdDbDate(TD_DbPINVOKE.OdDbDatabase_getTDCREATE(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbDate getTDUPDATE() {
    OdDbDate ret = new OdDbDate(TD_DbPINVOKE.OdDbDatabase_getTDUPDATE(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The string is marshalled by the P/Invoke layer and returned without further handling.
  /// </summary>
  public string getCGEOCS() {
    string ret = TD_DbPINVOKE.OdDbDatabase_getCGEOCS(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void resetTimes() {
    TD_DbPINVOKE.OdDbDatabase_resetTimes(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Builds the OdResBuf through odrxCreateObjectInternalUniversal rather than a direct
  /// constructor. With an active MemoryTransaction, two wrappers are created over the same cPtr:
  /// the owning one is added to the transaction and the non-owning one is returned. Without a
  /// transaction, the returned wrapper owns cPtr.
  /// </summary>
  public OdResBuf getSysVar(string name) {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getSysVar(swigCPtr, name);
    OdResBuf ret = null;
    if (mtr != null)
    {
    mtr.AddObject((OdResBuf)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdResBuf), cPtr, true));
    ret = (OdResBuf)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdResBuf), cPtr, false);
    }
    else
    {
    ret = (OdResBuf)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdResBuf), cPtr, true);
    }
    // This check runs only after the wrappers over cPtr are built, so they already exist if a
    // native exception is thrown here.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// pValue crosses as its native pointer via getCPtr; the name string is marshalled as is.
  /// </summary>
  public void setSysVar(string name, OdResBuf pValue) {
    TD_DbPINVOKE.OdDbDatabase_setSysVar(swigCPtr, name, OdResBuf.getCPtr(pValue));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The handle wrapper is created owning its native object, with no MemoryTransaction involved.
  /// </summary>
  public Teigha.Core.OdDbHandle handseed() {
    Teigha.Core.OdDbHandle ret = new Teigha.Core.OdDbHandle(TD_DbPINVOKE.OdDbDatabase_handseed(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The result is written into the caller's pDestination through its native pointer rather than
  /// returned, so the caller supplies the record.
  /// </summary>
  public void getDimstyleData(OdDbDimStyleTableRecord pDestination) {
    TD_DbPINVOKE.OdDbDatabase_getDimstyleData(swigCPtr, OdDbDimStyleTableRecord.getCPtr(pDestination));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Writes into pRec like getDimstyleData, but reports status as an OdResult cast from the native
  /// int instead of returning nothing.
  /// </summary>
  public Teigha.Core.OdResult getDimstyleChildData(Teigha.Core.OdRxClass pDimClass, OdDbDimStyleTableRecord pRec, OdDbObjectId style) {
    int ret = TD_DbPINVOKE.OdDbDatabase_getDimstyleChildData(swigCPtr, Teigha.Core.OdRxClass.getCPtr(pDimClass), OdDbDimStyleTableRecord.getCPtr(pRec), OdDbObjectId.getCPtr(style));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Uses the transaction-aware id pattern: an owning OdDbObjectId is added to the current
  /// MemoryTransaction and a non-owning one over the same cPtr is returned. With no transaction,
  /// the returned id owns cPtr.
  /// </summary>
  public OdDbObjectId getDimstyleChildId(Teigha.Core.OdRxClass pDimClass, OdDbObjectId parentStyle) {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getDimstyleChildId(swigCPtr, Teigha.Core.OdRxClass.getCPtr(pDimClass), OdDbObjectId.getCPtr(parentStyle));
    OdDbObjectId ret = null;
    if (mtr != null)
    {
    mtr.AddObject(new OdDbObjectId(cPtr, true));
    ret = new OdDbObjectId(cPtr, false);
    }
    else
    {
    ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same ownership handling as getDimstyleChildId, taking the child style id as its only input.
  /// </summary>
  public OdDbObjectId getDimstyleParentId(OdDbObjectId childStyle) {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getDimstyleParentId(swigCPtr, OdDbObjectId.getCPtr(childStyle));
    OdDbObjectId ret = null;
    if (mtr != null)
    {
    mtr.AddObject(new OdDbObjectId(cPtr, true));
    ret = new OdDbObjectId(cPtr, false);
    }
    else
    {
    ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Two overloads: this one takes a record object, the next an object id, and each calls a
  /// different native entry point.
  /// </summary>
  public void setDimstyleData(OdDbDimStyleTableRecord pSource) {
    TD_DbPINVOKE.OdDbDatabase_setDimstyleData__SWIG_0(swigCPtr, OdDbDimStyleTableRecord.getCPtr(pSource));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void setDimstyleData(OdDbObjectId objectId) {
    TD_DbPINVOKE.OdDbDatabase_setDimstyleData__SWIG_1(swigCPtr, OdDbObjectId.getCPtr(objectId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// dlt and encode are cast to int for the call. The two shorter overloads below use their own
  /// entry points, so the omitted arguments are chosen natively, not by C# defaults.
  /// </summary>
  public void loadLineTypeFile(string ltName, string filename, DuplicateLinetypeLoading dlt, TextFileEncoding encode) {
    TD_DbPINVOKE.OdDbDatabase_loadLineTypeFile__SWIG_0(swigCPtr, ltName, filename, (int)dlt, (int)encode);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void loadLineTypeFile(string ltName, string filename, DuplicateLinetypeLoading dlt) {
    TD_DbPINVOKE.OdDbDatabase_loadLineTypeFile__SWIG_1(swigCPtr, ltName, filename, (int)dlt);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void loadLineTypeFile(string ltName, string filename) {
    TD_DbPINVOKE.OdDbDatabase_loadLineTypeFile__SWIG_2(swigCPtr, ltName, filename);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Virtual string getters and setter; values pass through the P/Invoke string marshalling with no
  /// checks here.
  /// </summary>
  public virtual string originalFilename() {
    string ret = TD_DbPINVOKE.OdDbDatabase_originalFilename(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string getFilename() {
    string ret = TD_DbPINVOKE.OdDbDatabase_getFilename(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setFilename(string fileName) {
    TD_DbPINVOKE.OdDbDatabase_setFilename(swigCPtr, fileName);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Two overloads take either a flat id array or an id graph; each goes to its own native entry
  /// point.
  /// </summary>
  public virtual void purge(OdDbObjectIdArray objectIds) {
    TD_DbPINVOKE.OdDbDatabase_purge__SWIG_0(swigCPtr, OdDbObjectIdArray.getCPtr(objectIds));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void purge(OdDbObjectIdGraph objectIds) {
    TD_DbPINVOKE.OdDbDatabase_purge__SWIG_1(swigCPtr, OdDbObjectIdGraph.getCPtr(objectIds));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// counts is passed as the Handle of its getCPtr result, while objectIds passes its getCPtr
  /// result directly.
  /// </summary>
  public virtual void countHardReferences(OdDbObjectIdArray objectIds, Teigha.Core.OdUInt32Array counts) {
    TD_DbPINVOKE.OdDbDatabase_countHardReferences(swigCPtr, OdDbObjectIdArray.getCPtr(objectIds), Teigha.Core.OdUInt32Array.getCPtr(counts).Handle);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same MemoryTransaction ownership split as getDimstyleChildId.
  /// </summary>
  public OdDbObjectId currentLayoutId() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_currentLayoutId(swigCPtr);
    OdDbObjectId ret = null;
    if (mtr != null)
    {
    mtr.AddObject(new OdDbObjectId(cPtr, true));
    ret = new OdDbObjectId(cPtr, false);
    }
    else
    {
    ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Selects the layout by name here and by object id in the next overload, each through its own
  /// entry point.
  /// </summary>
  public virtual void setCurrentLayout(string layoutName) {
    TD_DbPINVOKE.OdDbDatabase_setCurrentLayout__SWIG_0(swigCPtr, layoutName);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void setCurrentLayout(OdDbObjectId layoutId) {
    TD_DbPINVOKE.OdDbDatabase_setCurrentLayout__SWIG_1(swigCPtr, OdDbObjectId.getCPtr(layoutId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// allowModel is forwarded as a plain bool and the layout name comes back as a string.
  /// </summary>
  public virtual string findActiveLayout(bool allowModel) {
    string ret = TD_DbPINVOKE.OdDbDatabase_findActiveLayout(swigCPtr, allowModel);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns an id under the same MemoryTransaction ownership rule as currentLayoutId.
  /// </summary>
  public virtual OdDbObjectId getActiveLayoutBTRId() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getActiveLayoutBTRId(swigCPtr);
    OdDbObjectId ret = null;
    if (mtr != null)
    {
    mtr.AddObject(new OdDbObjectId(cPtr, true));
    ret = new OdDbObjectId(cPtr, false);
    }
    else
    {
    ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Looks up by name and wraps the returned id with the shared transaction-aware ownership logic.
  /// </summary>
  public virtual OdDbObjectId findLayoutNamed(string layoutName) {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_findLayoutNamed(swigCPtr, layoutName);
    OdDbObjectId ret = null;
    if (mtr != null)
    {
    mtr.AddObject(new OdDbObjectId(cPtr, true));
    ret = new OdDbObjectId(cPtr, false);
    }
    else
    {
    ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Identifies the layout only by name; no id overload exists here.
  /// </summary>
  public virtual void deleteLayout(string layoutName) {
    TD_DbPINVOKE.OdDbDatabase_deleteLayout(swigCPtr, layoutName);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The block table record id goes in as its native pointer, and the new layout's id comes back
  /// under the MemoryTransaction ownership rule.
  /// </summary>
  public virtual OdDbObjectId createLayout(string layoutName, OdDbObjectId pBlockTableRecId) {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_createLayout__SWIG_0(swigCPtr, layoutName, OdDbObjectId.getCPtr(pBlockTableRecId));
    OdDbObjectId ret = null;
    if (mtr != null)
    {
    mtr.AddObject(new OdDbObjectId(cPtr, true));
    ret = new OdDbObjectId(cPtr, false);
    }
    else
    {
    ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same as the overload above without a block table record id; the native entry point decides
  /// what to use instead.
  /// </summary>
  public virtual OdDbObjectId createLayout(string layoutName) {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_createLayout__SWIG_1(swigCPtr, layoutName);
    OdDbObjectId ret = null;
    if (mtr != null)
    {
    mtr.AddObject(new OdDbObjectId(cPtr, true));
    ret = new OdDbObjectId(cPtr, false);
    }
    else
    {
    ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The count comes straight from the native database on each call.
  /// </summary>
  public virtual int countLayouts() {
    int ret = TD_DbPINVOKE.OdDbDatabase_countLayouts(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Both names are passed as strings, with no check in C# that they differ or that oldName exists.
  /// </summary>
  public virtual void renameLayout(string oldName, string newName) {
    TD_DbPINVOKE.OdDbDatabase_renameLayout(swigCPtr, oldName, newName);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The undo members keep no state on the managed side; each call goes straight to the native
  /// database.
  /// </summary>
  public void startUndoRecord() {
    TD_DbPINVOKE.OdDbDatabase_startUndoRecord(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool hasUndo() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_hasUndo(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void undo() {
    TD_DbPINVOKE.OdDbDatabase_undo(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// bBegin is forwarded as given; isUndoBlockStarted reads the resulting state back from the
  /// native side.
  /// </summary>
  public void blockUndoRecording(bool bBegin) {
    TD_DbPINVOKE.OdDbDatabase_blockUndoRecording(swigCPtr, bBegin);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool isUndoBlockStarted() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_isUndoBlockStarted(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// hasUndoMark below reads whether a mark is set, again with no managed-side tracking.
  /// </summary>
  public void setUndoMark() {
    TD_DbPINVOKE.OdDbDatabase_setUndoMark(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool hasUndoMark() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_hasUndoMark(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
