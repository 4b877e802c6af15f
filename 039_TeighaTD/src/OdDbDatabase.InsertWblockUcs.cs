/*
 * Exposes native database operations to managed code, including undo and redo, block insert and
 * wblock, security parameters, manager objects, coordinate-system settings, line-weight checks,
 * material and viewport ids, graphics flushing, threading mode and annotation scale. Each call is
 * forwarded through TD_DbPINVOKE, and instance methods pass this object's swigCPtr handle. Every
 * method keeps the same order: call native, wrap any returned pointer, then check
 * SWIGPendingException and rethrow whatever the native side queued. Methods returning ids,
 * databases, dictionaries, scales or some managers consult the MemoryManager's current
 * MemoryTransaction. When one is active, an owning wrapper is registered with it and a non-owning
 * wrapper over the same pointer is returned; otherwise the caller gets the owning wrapper.
 */
using System;
using Teigha.Core;

namespace Teigha.TD {
using System;

public partial class OdDbDatabase : OdDbObject {
  /// <summary>
  /// Forwards to the native undo; a native error is not raised during the P/Invoke call itself but
  /// is picked up from SWIGPendingException and rethrown on the next line.
  /// </summary>
  public void undoBack() {
    TD_DbPINVOKE.OdDbDatabase_undoBack(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns the native integer as is; the managed side applies no range check to it.
  /// </summary>
  public int getUNDOMARKS() {
    int ret = TD_DbPINVOKE.OdDbDatabase_getUNDOMARKS(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Nothing on the managed side changes here; the whole effect lives in the native database.
  /// </summary>
  public void clearUndo() {
    TD_DbPINVOKE.OdDbDatabase_clearUndo(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Can be checked before calling redo; the two are separate native calls with no shared managed
  /// state, so the answer reflects the native state at the moment of the call.
  /// </summary>
  public bool hasRedo() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_hasRedo(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void redo() {
    TD_DbPINVOKE.OdDbDatabase_redo(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// pAuditInfo crosses by its native pointer from getCPtr, so the native audit works on the same
  /// native object that the caller's wrapper refers to.
  /// </summary>
  public void auditDatabase(OdDbAuditInfo pAuditInfo) {
    TD_DbPINVOKE.OdDbDatabase_auditDatabase(swigCPtr, OdDbAuditInfo.getCPtr(pAuditInfo));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Overrides the OdDbObject member; the filer, of the same type undoFiler returns, and the class
  /// object are both passed by native pointer.
  /// </summary>
  public override void applyPartialUndo(OdDbDwgFiler pUndoFiler, Core.OdRxClass pClassObj) {
    TD_DbPINVOKE.OdDbDatabase_applyPartialUndo(swigCPtr, OdDbDwgFiler.getCPtr(pUndoFiler), Core.OdRxClass.getCPtr(pClassObj));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public OdDbDwgFiler undoFiler() {
    // Built with false, so the returned filer wrapper does not own the native object and is never
    // registered with a MemoryTransaction, unlike the insert and wblock results.
    OdDbDwgFiler ret = (OdDbDwgFiler)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDwgFiler), TD_DbPINVOKE.OdDbDatabase_undoFiler(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret; 
  }

  /// <summary>
  /// Returns the id produced by the native insert; the overload without preserveSourceDatabase
  /// calls its own native entry point rather than passing a managed default.
  /// </summary>
  public OdDbObjectId insert(string destinationBlockName, OdDbDatabase pSource, bool preserveSourceDatabase) {
    // Fetched once before the native call, so the ownership choice below uses the transaction that
    // was current at entry.
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retIp = TD_DbPINVOKE.OdDbDatabase_insert__SWIG_0(swigCPtr, destinationBlockName, OdDbDatabase.getCPtr(pSource), preserveSourceDatabase);
    OdDbObjectId ret = null;
    // With an active transaction, two wrappers share retIp. The owning one is kept by the
    // transaction, so releasing the native value is left to it, and the caller receives the
    // non-owning one.
    if (trans != null) 
    {
      trans.AddObject(new OdDbObjectId(retIp, true));
      ret = new OdDbObjectId(retIp, false);
    } else
      ret = new OdDbObjectId(retIp, true);
    // The pending-exception check runs only after the wrappers are built and, if a transaction is
    // active, registered. On a native failure, the transaction already holds a wrapper for retIp
    // before the exception is thrown.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same transaction handling as the overload above, through the native entry point that takes no
  /// preserveSourceDatabase flag.
  /// </summary>
  public OdDbObjectId insert(string destinationBlockName, OdDbDatabase pSource) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retIp = TD_DbPINVOKE.OdDbDatabase_insert__SWIG_1(swigCPtr, destinationBlockName, OdDbDatabase.getCPtr(pSource));
    OdDbObjectId ret = null;
    if (trans != null) 
    {
      trans.AddObject(new OdDbObjectId(retIp, true));
      ret = new OdDbObjectId(retIp, false);
    } else
      ret = new OdDbObjectId(retIp, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Variant naming both a source block and a destination block; the returned id is wrapped exactly
  /// as in the other insert overloads.
  /// </summary>
  public OdDbObjectId insert(string sourceBlockName, string destinationBlockName, OdDbDatabase pSource, 
bool preserveSourceDatabase) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retIp = TD_DbPINVOKE.OdDbDatabase_insert__SWIG_2(swigCPtr, sourceBlockName, destinationBlockName, OdDbDatabase.getCPtr(pSource), preserveSourceDatabase);
    OdDbObjectId ret = null;
    if (trans != null) 
    {
      trans.AddObject(new OdDbObjectId(retIp, true));
      ret = new OdDbObjectId(retIp, false);
    } else
      ret = new OdDbObjectId(retIp, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Named-block insert without the preserve flag; id wrapping matches the overloads above.
  /// </summary>
  public OdDbObjectId insert(string sourceBlockName, string destinationBlockName, OdDbDatabase pSource) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retIp = TD_DbPINVOKE.OdDbDatabase_insert__SWIG_3(swigCPtr, sourceBlockName, destinationBlockName, OdDbDatabase.getCPtr(pSource));
    OdDbObjectId ret = null;
    if (trans != null) 
    {
      trans.AddObject(new OdDbObjectId(retIp, true));
      ret = new OdDbObjectId(retIp, false);
    } else
      ret = new OdDbObjectId(retIp, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Matrix-based insert returns nothing, so there is no transaction bookkeeping; xfm and pSource
  /// cross by native pointer.
  /// </summary>
  public void insert(Core.OdGeMatrix3d xfm, OdDbDatabase pSource, bool preserveSourceDatabase) {
    TD_DbPINVOKE.OdDbDatabase_insert__SWIG_4(swigCPtr, Core.OdGeMatrix3d.getCPtr(xfm), OdDbDatabase.getCPtr(pSource), preserveSourceDatabase);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same as the matrix insert above, via the native entry point without preserveSourceDatabase.
  /// </summary>
  public void insert(Core.OdGeMatrix3d xfm, OdDbDatabase pSource) {
    TD_DbPINVOKE.OdDbDatabase_insert__SWIG_5(swigCPtr, Core.OdGeMatrix3d.getCPtr(xfm), OdDbDatabase.getCPtr(pSource));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// outObjIds crosses by native pointer, so the native wblock works on the caller's array in
  /// place. The resulting database is wrapped through odrxCreateObjectInternalUniversal with
  /// typeof(OdDbDatabase).
  /// </summary>
  public OdDbDatabase wblock(OdDbObjectIdArray outObjIds, Core.OdGePoint3d basePoint) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retIp = TD_DbPINVOKE.OdDbDatabase_wblock__SWIG_0(swigCPtr, OdDbObjectIdArray.getCPtr(outObjIds), Core.OdGePoint3d.getCPtr(basePoint));
    OdDbDatabase ret = null;
    if (trans != null) 
    {
      // The owning database wrapper goes to the transaction, and a second, non-owning wrapper over
      // the same retIp is returned, mirroring the id-returning methods.
      trans.AddObject((OdDbDatabase)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), retIp, true));
      ret = (OdDbDatabase)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), retIp, false);
    } else
      ret = (OdDbDatabase)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), retIp, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Variant taking a single block id, passed by native pointer; result wrapping matches the wblock
  /// above.
  /// </summary>
  public OdDbDatabase wblock(OdDbObjectId blockId) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retIp = TD_DbPINVOKE.OdDbDatabase_wblock__SWIG_1(swigCPtr, OdDbObjectId.getCPtr(blockId));
    OdDbDatabase ret = null;
    if (trans != null) 
    {
      trans.AddObject((OdDbDatabase)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), retIp, true));
      ret = (OdDbDatabase)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), retIp, false);
    } else
      ret = (OdDbDatabase)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), retIp, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// No-argument variant with the same transaction-dependent wrapping of the returned database.
  /// </summary>
  public OdDbDatabase wblock() {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retIp = TD_DbPINVOKE.OdDbDatabase_wblock__SWIG_2(swigCPtr);
    OdDbDatabase ret = null;
    if (trans != null) 
    {
      trans.AddObject((OdDbDatabase)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), retIp, true));
      ret = (OdDbDatabase)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), retIp, false);
    } else
      ret = (OdDbDatabase)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), retIp, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The result is requested as typeof(OdDbObject) and cast to that type; ownership follows the
  /// same transaction rule as wblock.
  /// </summary>
  public OdDbObject subWblockClone(OdDbIdMapping ownerIdMap, OdDbObject arg1) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retIp = TD_DbPINVOKE.OdDbDatabase_subWblockClone__SWIG_0(swigCPtr, OdDbIdMapping.getCPtr(ownerIdMap), OdDbObject.getCPtr(arg1));
    OdDbObject ret = null;
    if (trans != null) 
    {
      trans.AddObject((OdDbObject)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbObject), retIp, true));
      ret = (OdDbObject)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbObject), retIp, false);
    } else
      ret = (OdDbObject)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbObject), retIp, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// setDbMod is forwarded unchanged; the overload below omits it and calls a separate native entry
  /// point instead of supplying a managed default.
  /// </summary>
  public void setSecurityParams(OdSecurityParams secParams, bool setDbMod) {
    TD_DbPINVOKE.OdDbDatabase_setSecurityParams__SWIG_0(swigCPtr, OdSecurityParams.getCPtr(secParams), setDbMod);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void setSecurityParams(OdSecurityParams secParams) {
    TD_DbPINVOKE.OdDbDatabase_setSecurityParams__SWIG_1(swigCPtr, OdSecurityParams.getCPtr(secParams));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// secParams crosses by native pointer, so the native side can write into the caller's object;
  /// the bool is the native result, returned unchanged.
  /// </summary>
  public bool securityParams(OdSecurityParams secParams) {
    bool ret = TD_DbPINVOKE.OdDbDatabase_securityParams(swigCPtr, OdSecurityParams.getCPtr(secParams));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This manager wrapper follows the transaction ownership rule, unlike getLayerStateManager and
  /// formatter, whose wrappers are always non-owning.
  /// </summary>
  public OdFileDependencyManager fileDependencyManager() {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retIp = TD_DbPINVOKE.OdDbDatabase_fileDependencyManager(swigCPtr);
    OdFileDependencyManager ret = null;
    if (trans != null) 
    {
      trans.AddObject((OdFileDependencyManager)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdFileDependencyManager), retIp, true));
      ret = (OdFileDependencyManager)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdFileDependencyManager), retIp, false);
    } else
      ret = (OdFileDependencyManager)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdFileDependencyManager), retIp, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same transaction-dependent wrapping as fileDependencyManager.
  /// </summary>
  public OdDbObjectContextManager objectContextManager() {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retIp = TD_DbPINVOKE.OdDbDatabase_objectContextManager(swigCPtr);
    OdDbObjectContextManager ret = null;
    if (trans != null) 
    {
      trans.AddObject((OdDbObjectContextManager)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbObjectContextManager), retIp, true));
      ret = (OdDbObjectContextManager)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbObjectContextManager), retIp, false);
    } else
      ret = (OdDbObjectContextManager)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbObjectContextManager), retIp, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Built with false and never registered with a transaction, whether one is active or not.
  /// </summary>
  public OdDbLayerStateManager getLayerStateManager() {
    OdDbLayerStateManager ret = (OdDbLayerStateManager)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLayerStateManager), TD_DbPINVOKE.OdDbDatabase_getLayerStateManager(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret; 
  }

  /// <summary>
  /// bExact is forwarded unchanged; the no-argument overload below uses its own native entry point.
  /// </summary>
  public void updateExt(bool bExact) {
    TD_DbPINVOKE.OdDbDatabase_updateExt__SWIG_0(swigCPtr, bExact);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void updateExt() {
    TD_DbPINVOKE.OdDbDatabase_updateExt__SWIG_1(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool isEMR() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_isEMR(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The id result is wrapped with the same transaction rule as insert.
  /// </summary>
  public OdDbObjectId xrefBlockId() {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retIp = TD_DbPINVOKE.OdDbDatabase_xrefBlockId(swigCPtr);
    OdDbObjectId ret = null;
    if (trans != null) 
    {
      trans.AddObject(new OdDbObjectId(retIp, true));
      ret = new OdDbObjectId(retIp, false);
    } else
      ret = new OdDbObjectId(retIp, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This and the two status queries below return the native bool directly, with no caching, so
  /// repeated calls reflect the native state at call time.
  /// </summary>
  public bool isPartiallyOpened() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_isPartiallyOpened(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool isDatabaseLoading() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_isDatabaseLoading(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool isDatabaseConverting() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_isDatabaseConverting(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbAuditInfo auditInfo() {
    // Unlike the other pointer-returning getters, this one tests for IntPtr.Zero and returns null
    // instead of wrapping an empty pointer.
    IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_auditInfo(swigCPtr);
    // Constructed directly with false, so the wrapper does not own the native audit object and
    // bypasses any active transaction.
    OdDbAuditInfo ret = (cPtr == IntPtr.Zero) ? null : new OdDbAuditInfo(cPtr, false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The enum is cast to int for the native call, so only its underlying value crosses the
  /// boundary.
  /// </summary>
  public void setCurrentUCS(Core.OrthographicView viewType) {
    TD_DbPINVOKE.OdDbDatabase_setCurrentUCS__SWIG_0(swigCPtr, (int)viewType);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Overload selecting the setting by object id, which is passed by native pointer.
  /// </summary>
  public void setCurrentUCS(OdDbObjectId ucsId) {
    TD_DbPINVOKE.OdDbDatabase_setCurrentUCS__SWIG_1(swigCPtr, OdDbObjectId.getCPtr(ucsId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Origin and both axes cross by native pointer; no managed check is made on the vectors before
  /// the call.
  /// </summary>
  public void setCurrentUCS(Core.OdGePoint3d origin, Core.OdGeVector3d xAxis, Core.OdGeVector3d yAxis) {
    TD_DbPINVOKE.OdDbDatabase_setCurrentUCS__SWIG_2(swigCPtr, Core.OdGePoint3d.getCPtr(origin), Core.OdGeVector3d.getCPtr(xAxis), Core.OdGeVector3d.getCPtr(yAxis));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public Core.OdGePoint3d getUCSBASEORG(Core.OrthographicView viewType) {
    // The returned point is wrapped with true, so the caller's OdGePoint3d owns it, and no
    // transaction is consulted.
    Core.OdGePoint3d ret = new Core.OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getUCSBASEORG(swigCPtr, (int)viewType), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// viewType crosses as int and origin by native pointer; getUCSBASEORG reads the value back for
  /// the same view type.
  /// </summary>
  public void setUCSBASEORG(Core.OrthographicView viewType, Core.OdGePoint3d origin) {
    TD_DbPINVOKE.OdDbDatabase_setUCSBASEORG(swigCPtr, (int)viewType, Core.OdGePoint3d.getCPtr(origin));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public Core.OdGePoint3d getPUCSBASEORG(Core.OrthographicView viewType) {
    // Same as getUCSBASEORG but for the PUCSBASEORG value, with identical ownership of the
    // returned point.
    Core.OdGePoint3d ret = new Core.OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getPUCSBASEORG(swigCPtr, (int)viewType), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setPUCSBASEORG(Core.OrthographicView viewType, Core.OdGePoint3d origin) {
    TD_DbPINVOKE.OdDbDatabase_setPUCSBASEORG(swigCPtr, (int)viewType, Core.OdGePoint3d.getCPtr(origin));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// This method and restoreForwardingXrefSymbols each take only the handle; they are independent
  /// native calls, and nothing here enforces an order between them.
  /// </summary>
  public void restoreOriginalXrefSymbols() {
    TD_DbPINVOKE.OdDbDatabase_restoreOriginalXrefSymbols(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void restoreForwardingXrefSymbols() {
    TD_DbPINVOKE.OdDbDatabase_restoreForwardingXrefSymbols(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Static and tied to no instance, so weight goes straight to the native check.
  /// </summary>
  public static bool isValidLineWeight(int weight)  {
    bool ret = TD_DbPINVOKE.OdDbDatabase_isValidLineWeight(weight);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static Core.LineWeight getNearestLineWeight(int weight) {
    int ret = TD_DbPINVOKE.OdDbDatabase_getNearestLineWeight(weight);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    // The native int is cast to Core.LineWeight without validation; in C#, a value outside the
    // enum's declared members still comes back typed as that enum.
    return (Core.LineWeight)ret;
  }

  /// <summary>
  /// This and the by-block, global material and active viewport id getters below wrap their ids
  /// with the same transaction rule as insert.
  /// </summary>
  public OdDbObjectId byLayerMaterialId() {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retIp = TD_DbPINVOKE.OdDbDatabase_byLayerMaterialId(swigCPtr);
    OdDbObjectId ret = null;
    if (trans != null) 
    {
      trans.AddObject(new OdDbObjectId(retIp, true));
      ret = new OdDbObjectId(retIp, false);
    } else
      ret = new OdDbObjectId(retIp, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId byBlockMaterialId() {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retIp = TD_DbPINVOKE.OdDbDatabase_byBlockMaterialId(swigCPtr);
    OdDbObjectId ret = null;
    if (trans != null) 
    {
      trans.AddObject(new OdDbObjectId(retIp, true));
      ret = new OdDbObjectId(retIp, false);
    } else
      ret = new OdDbObjectId(retIp, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId globalMaterialId() {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retIp = TD_DbPINVOKE.OdDbDatabase_globalMaterialId(swigCPtr);
    OdDbObjectId ret = null;
    if (trans != null) 
    {
      trans.AddObject(new OdDbObjectId(retIp, true));
      ret = new OdDbObjectId(retIp, false);
    } else
      ret = new OdDbObjectId(retIp, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDbObjectId activeViewportId() {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retIp = TD_DbPINVOKE.OdDbDatabase_activeViewportId(swigCPtr);
    OdDbObjectId ret = null;
    if (trans != null) 
    {
      trans.AddObject(new OdDbObjectId(retIp, true));
      ret = new OdDbObjectId(retIp, false);
    } else
      ret = new OdDbObjectId(retIp, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Virtual, so a derived class may replace it; the base wrapper is non-owning, like
  /// getLayerStateManager's.
  /// </summary>
  public virtual OdDbUnitsFormatter formatter() {
    OdDbUnitsFormatter ret = (OdDbUnitsFormatter)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbUnitsFormatter), TD_DbPINVOKE.OdDbDatabase_formatter(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret; 
  }

  /// <summary>
  /// The flag is forwarded as is; flushGraphics is a separate native call and is not triggered
  /// here.
  /// </summary>
  public void enableGraphicsFlush(bool bEnable) {
    TD_DbPINVOKE.OdDbDatabase_enableGraphicsFlush(swigCPtr, bEnable);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void flushGraphics() {
    TD_DbPINVOKE.OdDbDatabase_flushGraphics(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool isMultiThreadedMode() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_isMultiThreadedMode(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Core.MultiThreadedMode multiThreadedMode() {
    int ret = TD_DbPINVOKE.OdDbDatabase_multiThreadedMode(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    // The native int is cast back to Core.MultiThreadedMode, the inverse of the int cast in
    // setMultiThreadedMode.
    return (Core.MultiThreadedMode)ret;
  }

  /// <summary>
  /// Virtual setter; the enum value crosses the boundary as int.
  /// </summary>
  public virtual void setMultiThreadedMode(Core.MultiThreadedMode arg0) {
    TD_DbPINVOKE.OdDbDatabase_setMultiThreadedMode(swigCPtr, (int)arg0);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// val crosses by native pointer; cannoscale reads the value back as a wrapper subject to the
  /// transaction rule.
  /// </summary>
  public void setCannoscale(OdDbAnnotationScale val) {
    TD_DbPINVOKE.OdDbDatabase_setCannoscale(swigCPtr, OdDbAnnotationScale.getCPtr(val));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public OdDbAnnotationScale cannoscale() {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retIp = TD_DbPINVOKE.OdDbDatabase_cannoscale(swigCPtr);
    OdDbAnnotationScale ret = null;
    if (trans != null) 
    {
      trans.AddObject((OdDbAnnotationScale)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbAnnotationScale), retIp, true));
      ret = (OdDbAnnotationScale)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbAnnotationScale), retIp, false);
    } else
      ret = (OdDbAnnotationScale)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbAnnotationScale), retIp, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Id counterpart of dataLinkDictionary, wrapped with the same transaction rule.
  /// </summary>
  public OdDbObjectId dataLinkDictionaryId() {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retIp = TD_DbPINVOKE.OdDbDatabase_dataLinkDictionaryId(swigCPtr);
    OdDbObjectId ret = null;
    if (trans != null) 
    {
      trans.AddObject(new OdDbObjectId(retIp, true));
      ret = new OdDbObjectId(retIp, false);
    } else
      ret = new OdDbObjectId(retIp, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// mode is cast to int; the opened dictionary's owning wrapper goes to the transaction when one
  /// is active, and otherwise the caller gets it.
  /// </summary>
  public OdDbDictionary dataLinkDictionary(OpenMode mode) {
    MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retIp = TD_DbPINVOKE.OdDbDatabase_dataLinkDictionary(swigCPtr, (int)mode);
    OdDbDictionary ret = null;
    if (trans != null) 
    {
      trans.AddObject((OdDbDictionary)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), retIp, true));
      ret = (OdDbDictionary)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), retIp, false);
    } else
      ret = (OdDbDictionary)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDictionary), retIp, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Virtual query whose base implementation returns the native bool unchanged.
  /// </summary>
  public virtual bool usingCoreOnly() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_usingCoreOnly(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
