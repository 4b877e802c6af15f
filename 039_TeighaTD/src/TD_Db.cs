/*
 * Exposes static database helpers to managed code by forwarding each call to a native entry point
 * in TD_DbPINVOKE. The helpers cover lookups that turn a symbol name and a database into an
 * OdDbObjectId, getters and predicates for reserved symbol names, field copying, and block index
 * management. Every method runs in the same order: call the native function, wrap any returned
 * pointer, then check SWIGPendingException and rethrow an error raised on the native side. Most
 * methods that return wrappers consult the current Core.MemoryManager transaction. When one is
 * open, an owning wrapper goes to the transaction and the caller gets a non-owning wrapper, so the
 * native memory lives as long as the transaction, not the caller's object.
 */
using System;

namespace Teigha.TD {
public partial class TD_Db
 {
    /// <summary>
    /// Passes the native pointer of objId and returns the name produced natively as a managed
    /// string; no wrapper or transaction is involved because the result is a plain string.
    /// </summary>
    public static string getSymbolName(OdDbObjectId objId) {
      string ret = TD_DbPINVOKE.getSymbolName(OdDbObjectId.getCPtr(objId));
      // Native code cannot throw across the interop boundary, so an error is parked in
      // SWIGPendingException; checking Pending right after the call turns it into a managed
      // exception and discards ret.
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Looks up a viewport by name in pDb. Like the other name lookups here, it wraps the returned
    /// pointer according to whether a memory transaction is currently open.
    /// </summary>
    public static OdDbObjectId getViewportId(string name, OdDbDatabase pDb) {
      // Read before the native call so that the wrapping branch below decides ownership against
      // the transaction that was current when the lookup ran.
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.getViewportId(name, OdDbDatabase.getCPtr(pDb));
      OdDbObjectId ret = null;
      if (memoryTransaction != null)
      {
        // The true flag makes this wrapper the owner of the native id; registering it with the
        // transaction ties the release of native memory to the end of that transaction.
        memoryTransaction.AddObject(new OdDbObjectId(retCPtr, true));
        // The caller's wrapper is built on the same pointer with false, so disposing or collecting
        // it leaves the native object alone; it is only usable while the transaction keeps its
        // owning twin alive.
        ret = new OdDbObjectId(retCPtr, false);
      }
      else
      {
        // With no open transaction the caller's wrapper is the only one on this pointer and owns
        // the native memory itself.
        ret = new OdDbObjectId(retCPtr, true);
      }
      // The check runs after wrapping, so if the native side reported an error while a transaction
      // was open, the owning wrapper has already been added to it before the exception propagates.
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Looks up a block by name in pDb; ownership of the returned id follows the same transaction
    /// rule as getViewportId.
    /// </summary>
    public static OdDbObjectId getBlockId(string name, OdDbDatabase pDb) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.getBlockId(name, OdDbDatabase.getCPtr(pDb));
      OdDbObjectId ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject(new OdDbObjectId(retCPtr, true));
        ret = new OdDbObjectId(retCPtr, false);
      }
      else
      {
        ret = new OdDbObjectId(retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Looks up a dimension style by name, with the same call, wrap and check sequence as the other
    /// lookups.
    /// </summary>
    public static OdDbObjectId getDimStyleId(string name, OdDbDatabase pDb) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.getDimStyleId(name, OdDbDatabase.getCPtr(pDb));
      OdDbObjectId ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject(new OdDbObjectId(retCPtr, true));
        ret = new OdDbObjectId(retCPtr, false);
      }
      else
      {
        ret = new OdDbObjectId(retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Name-first overload, routed to the native entry getLayerId__SWIG_0; the database-first
    /// overload further down calls a different entry point.
    /// </summary>
    public static OdDbObjectId getLayerId(string name, OdDbDatabase pDb) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.getLayerId__SWIG_0(name, OdDbDatabase.getCPtr(pDb));
      OdDbObjectId ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject(new OdDbObjectId(retCPtr, true));
        ret = new OdDbObjectId(retCPtr, false);
      }
      else
      {
        ret = new OdDbObjectId(retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Looks up a linetype by name in pDb and returns an id wrapped under the transaction rule.
    /// </summary>
    public static OdDbObjectId getLinetypeId(string name, OdDbDatabase pDb) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.getLinetypeId(name, OdDbDatabase.getCPtr(pDb));
      OdDbObjectId ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject(new OdDbObjectId(retCPtr, true));
        ret = new OdDbObjectId(retCPtr, false);
      }
      else
      {
        ret = new OdDbObjectId(retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Looks up a registered application entry by name; the native pointer is wrapped in the same
    /// two-way way as the other lookups.
    /// </summary>
    public static OdDbObjectId getRegAppId(string name, OdDbDatabase pDb) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.getRegAppId(name, OdDbDatabase.getCPtr(pDb));
      OdDbObjectId ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject(new OdDbObjectId(retCPtr, true));
        ret = new OdDbObjectId(retCPtr, false);
      }
      else
      {
        ret = new OdDbObjectId(retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Looks up a text style by name in pDb.
    /// </summary>
    public static OdDbObjectId getTextStyleId(string name, OdDbDatabase pDb) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.getTextStyleId(name, OdDbDatabase.getCPtr(pDb));
      OdDbObjectId ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject(new OdDbObjectId(retCPtr, true));
        ret = new OdDbObjectId(retCPtr, false);
      }
      else
      {
        ret = new OdDbObjectId(retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Looks up a UCS entry by name; the id returned is owned either by the open transaction or by
    /// the caller.
    /// </summary>
    public static OdDbObjectId getUCSId(string name, OdDbDatabase pDb) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.getUCSId(name, OdDbDatabase.getCPtr(pDb));
      OdDbObjectId ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject(new OdDbObjectId(retCPtr, true));
        ret = new OdDbObjectId(retCPtr, false);
      }
      else
      {
        ret = new OdDbObjectId(retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Looks up a view by name in pDb, using the same pattern as the lookups above.
    /// </summary>
    public static OdDbObjectId getViewId(string name, OdDbDatabase pDb) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.getViewId(name, OdDbDatabase.getCPtr(pDb));
      OdDbObjectId ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject(new OdDbObjectId(retCPtr, true));
        ret = new OdDbObjectId(retCPtr, false);
      }
      else
      {
        ret = new OdDbObjectId(retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Looks up a plot style by name; the native call receives the name and the database pointer in
    /// that order.
    /// </summary>
    public static OdDbObjectId getPlotstyleId(string name, OdDbDatabase pDb) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.getPlotstyleId(name, OdDbDatabase.getCPtr(pDb));
      OdDbObjectId ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject(new OdDbObjectId(retCPtr, true));
        ret = new OdDbObjectId(retCPtr, false);
      }
      else
      {
        ret = new OdDbObjectId(retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Looks up a multiline style by name in pDb.
    /// </summary>
    public static OdDbObjectId getMLStyleId(string name, OdDbDatabase pDb) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.getMLStyleId(name, OdDbDatabase.getCPtr(pDb));
      OdDbObjectId ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject(new OdDbObjectId(retCPtr, true));
        ret = new OdDbObjectId(retCPtr, false);
      }
      else
      {
        ret = new OdDbObjectId(retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Looks up a table style by name with the shared wrapping and error-check sequence.
    /// </summary>
    public static OdDbObjectId getTableStyleId(string name, OdDbDatabase pDb) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.getTableStyleId(name, OdDbDatabase.getCPtr(pDb));
      OdDbObjectId ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject(new OdDbObjectId(retCPtr, true));
        ret = new OdDbObjectId(retCPtr, false);
      }
      else
      {
        ret = new OdDbObjectId(retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Looks up a multileader style by name in pDb.
    /// </summary>
    public static OdDbObjectId getMLeaderStyleId(string name, OdDbDatabase pDb) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.getMLeaderStyleId(name, OdDbDatabase.getCPtr(pDb));
      OdDbObjectId ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject(new OdDbObjectId(retCPtr, true));
        ret = new OdDbObjectId(retCPtr, false);
      }
      else
      {
        ret = new OdDbObjectId(retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Looks up a visual style by name, the last of the name-plus-database lookups that share this
    /// pattern.
    /// </summary>
    public static OdDbObjectId getVisualStyleId(string name, OdDbDatabase pDb) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.getVisualStyleId(name, OdDbDatabase.getCPtr(pDb));
      OdDbObjectId ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject(new OdDbObjectId(retCPtr, true));
        ret = new OdDbObjectId(retCPtr, false);
      }
      else
      {
        ret = new OdDbObjectId(retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Returns the reserved linetype name from native code; the paired is-predicate below compares
    /// a given name against it on the native side.
    /// </summary>
    public static string linetypeByLayerName() {
      string ret = TD_DbPINVOKE.linetypeByLayerName();
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// The comparison is done entirely in native code; the managed side only forwards name and
    /// relays the bool and any pending error.
    /// </summary>
    public static bool isLinetypeByLayerName(string name) {
      bool ret = TD_DbPINVOKE.isLinetypeByLayerName(name);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Getter for the by-block linetype name, paired with isLinetypeByBlockName.
    /// </summary>
    public static string linetypeByBlockName() {
      string ret = TD_DbPINVOKE.linetypeByBlockName();
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    public static bool isLinetypeByBlockName(string name) {
      bool ret = TD_DbPINVOKE.isLinetypeByBlockName(name);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Getter for the continuous linetype name; no database is needed because the name does not
    /// depend on one.
    /// </summary>
    public static string linetypeContinuousName() {
      string ret = TD_DbPINVOKE.linetypeContinuousName();
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    public static bool isLinetypeContinuousName(string name) {
      bool ret = TD_DbPINVOKE.isLinetypeContinuousName(name);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Returns the reserved name of layer zero as produced natively.
    /// </summary>
    public static string layerZeroName() {
      string ret = TD_DbPINVOKE.layerZeroName();
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    public static bool isLayerZeroName(string name) {
      bool ret = TD_DbPINVOKE.isLayerZeroName(name);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Returns the reserved defpoints layer name, paired with isLayerDefpointsName.
    /// </summary>
    public static string layerDefpointsName() {
      string ret = TD_DbPINVOKE.layerDefpointsName();
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    public static bool isLayerDefpointsName(string name) {
      bool ret = TD_DbPINVOKE.isLayerDefpointsName(name);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Standard text style name; its predicate, isTextStyleStandardName, sits further down after
    /// the viewport helpers.
    /// </summary>
    public static string textStyleStandardName() {
      string ret = TD_DbPINVOKE.textStyleStandardName();
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Standard multiline style name; the predicate that follows is named isMLineStandardName.
    /// </summary>
    public static string MLineStyleStandardName() {
      string ret = TD_DbPINVOKE.MLineStyleStandardName();
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    public static bool isMLineStandardName(string name) {
      bool ret = TD_DbPINVOKE.isMLineStandardName(name);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// The measurement enum is cast to its int value for the native call, so the enum values must
    /// match what the native side expects.
    /// </summary>
    public static string dimStyleStandardName(Core.MeasurementValue measurement) {
      string ret = TD_DbPINVOKE.dimStyleStandardName((int)measurement);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Returns the name used for the active viewport, paired with isViewportActiveName.
    /// </summary>
    public static string viewportActiveName() {
      string ret = TD_DbPINVOKE.viewportActiveName();
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    public static bool isViewportActiveName(string name) {
      bool ret = TD_DbPINVOKE.isViewportActiveName(name);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    public static bool isTextStyleStandardName(string name) {
      bool ret = TD_DbPINVOKE.isTextStyleStandardName(name);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Unlike the name lookups, this wraps the result with false and never touches a memory
    /// transaction, so neither the caller nor a transaction takes ownership of the returned native
    /// id.
    /// </summary>
    public static OdDbObjectId textStyleStandardId(OdDbDatabase pDb) {
      OdDbObjectId ret = new OdDbObjectId(TD_DbPINVOKE.textStyleStandardId(OdDbDatabase.getCPtr(pDb)), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Same non-owning, transaction-free wrapping as textStyleStandardId.
    /// </summary>
    public static OdDbObjectId dimStyleStandardId(OdDbDatabase pDb) {
      OdDbObjectId ret = new OdDbObjectId(TD_DbPINVOKE.dimStyleStandardId(OdDbDatabase.getCPtr(pDb)), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Takes only the database but, unlike the two methods above, uses the transaction ownership
    /// pattern for the id it returns.
    /// </summary>
    public static OdDbObjectId MLineStyleStandardId(OdDbDatabase pDb) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.MLineStyleStandardId(OdDbDatabase.getCPtr(pDb));
      OdDbObjectId ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject(new OdDbObjectId(retCPtr, true));
        ret = new OdDbObjectId(retCPtr, false);
      }
      else
      {
        ret = new OdDbObjectId(retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Database-first overload, routed to getLayerId__SWIG_1, so it may behave differently from the
    /// name-first overload even though both return a layer id.
    /// </summary>
    public static OdDbObjectId getLayerId(OdDbDatabase pDb, string strLayer) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.getLayerId__SWIG_1(OdDbDatabase.getCPtr(pDb), strLayer);
      OdDbObjectId ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject(new OdDbObjectId(retCPtr, true));
        ret = new OdDbObjectId(retCPtr, false);
      }
      else
      {
        ret = new OdDbObjectId(retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// The DWG version enum is cast to int for the native entry; the parameterless overload below
    /// calls a separate entry point instead of a default argument.
    /// </summary>
    public static string blockModelSpaceName(Core.DwgVersion version) {
      string ret = TD_DbPINVOKE.blockModelSpaceName__SWIG_0((int)version);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Has no version parameter and calls blockModelSpaceName__SWIG_1; any default version is
    /// chosen natively.
    /// </summary>
    public static string blockModelSpaceName() {
      string ret = TD_DbPINVOKE.blockModelSpaceName__SWIG_1();
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Version-aware check of pN against the model space name; the one-argument overload below uses
    /// a separate native entry.
    /// </summary>
    public static bool isBlockModelSpaceName(string pN, Core.DwgVersion version) {
      bool ret = TD_DbPINVOKE.isBlockModelSpaceName__SWIG_0(pN, (int)version);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    public static bool isBlockModelSpaceName(string pN) {
      bool ret = TD_DbPINVOKE.isBlockModelSpaceName__SWIG_1(pN);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Paper space counterpart of blockModelSpaceName, with the same version cast and a separate
    /// parameterless overload.
    /// </summary>
    public static string blockPaperSpaceName(Core.DwgVersion version) {
      string ret = TD_DbPINVOKE.blockPaperSpaceName__SWIG_0((int)version);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    public static string blockPaperSpaceName() {
      string ret = TD_DbPINVOKE.blockPaperSpaceName__SWIG_1();
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Checks pN against the paper space name for the given version.
    /// </summary>
    public static bool isBlockPaperSpaceName(string pN, Core.DwgVersion version) {
      bool ret = TD_DbPINVOKE.isBlockPaperSpaceName__SWIG_0(pN, (int)version);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    public static bool isBlockPaperSpaceName(string pN) {
      bool ret = TD_DbPINVOKE.isBlockPaperSpaceName__SWIG_1(pN);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Separate native predicate from isBlockPaperSpaceName; the managed code does not show how the
    /// two tests differ.
    /// </summary>
    public static bool isKindOfBlockPaperSpaceName(string pN, Core.DwgVersion version) {
      bool ret = TD_DbPINVOKE.isKindOfBlockPaperSpaceName__SWIG_0(pN, (int)version);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    public static bool isKindOfBlockPaperSpaceName(string pN) {
      bool ret = TD_DbPINVOKE.isKindOfBlockPaperSpaceName__SWIG_1(pN);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Returns the normal plot style name; there is no paired predicate here.
    /// </summary>
    public static string plotStyleNormalName() {
      string ret = TD_DbPINVOKE.plotStyleNormalName();
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Standard table style name, paired with isTableStandardName.
    /// </summary>
    public static string TableStyleStandardName() {
      string ret = TD_DbPINVOKE.TableStyleStandardName();
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    public static bool isTableStandardName(string name) {
      bool ret = TD_DbPINVOKE.isTableStandardName(name);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Standard multileader style name, paired with isMLeaderStandardName.
    /// </summary>
    public static string MLeaderStyleStandardName() {
      string ret = TD_DbPINVOKE.MLeaderStyleStandardName();
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    public static bool isMLeaderStandardName(string name) {
      bool ret = TD_DbPINVOKE.isMLeaderStandardName(name);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Unlike the other name getters, this one takes a database pointer, so the returned name is
    /// computed against pDb.
    /// </summary>
    public static string DetailViewStyleStandardName(OdDbDatabase pDb) {
      string ret = TD_DbPINVOKE.DetailViewStyleStandardName(OdDbDatabase.getCPtr(pDb));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Compares name against the detail view style standard name for pDb; note the database comes
    /// first here.
    /// </summary>
    public static bool isDetailViewStyleStandardName(OdDbDatabase pDb, string name) {
      bool ret = TD_DbPINVOKE.isDetailViewStyleStandardName(OdDbDatabase.getCPtr(pDb), name);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Section view counterpart of DetailViewStyleStandardName, also resolved against pDb.
    /// </summary>
    public static string SectionViewStyleStandardName(OdDbDatabase pDb) {
      string ret = TD_DbPINVOKE.SectionViewStyleStandardName(OdDbDatabase.getCPtr(pDb));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Database-first predicate for the section view style standard name.
    /// </summary>
    public static bool isSectionViewStyleStandardName(OdDbDatabase pDb, string name) {
      bool ret = TD_DbPINVOKE.isSectionViewStyleStandardName(OdDbDatabase.getCPtr(pDb), name);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    /// <summary>
    /// Copies srcField onto pObj natively and wraps the returned field pointer through
    /// Helpers.odrxCreateObjectInternalUniversal with typeof(OdDbField), using the same transaction
    /// ownership split as the id lookups.
    /// </summary>
    public static OdDbField copyTextFieldToObject(OdDbField srcField, OdDbObject pObj) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.copyTextFieldToObject(OdDbField.getCPtr(srcField), OdDbObject.getCPtr(pObj));
      // Held as the base type OdRxObject and cast back to OdDbField on return, because the helper
      // produces a base-typed result that each branch casts.
      Core.OdRxObject ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject((OdDbField)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbField), retCPtr, true));
        ret = (OdDbField)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbField), retCPtr, false);
      }
      else
      {
        ret = (OdDbField)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbField), retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (OdDbField)ret;
    }
    /// <summary>
    /// Copies srcField together with its child fields natively; ownership of the new field wrapper
    /// follows the transaction rule.
    /// </summary>
    public static OdDbField copyFieldWithChild(OdDbField srcField) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.copyFieldWithChild(OdDbField.getCPtr(srcField));
      Core.OdRxObject ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject((OdDbField)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbField), retCPtr, true));
        ret = (OdDbField)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbField), retCPtr, false);
      }
      else
      {
        ret = (OdDbField)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbField), retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (OdDbField)ret;
    }
    /// <summary>
    /// Returns nothing, so the only managed work after the native call is relaying a pending error.
    /// </summary>
    public static void updateIndexes(OdDbDatabase pDb) {
      TD_DbPINVOKE.updateIndexes(OdDbDatabase.getCPtr(pDb));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }
    /// <summary>
    /// Passes both the block record and the index pointers to native code; ownership of pIndex
    /// after the call is decided natively.
    /// </summary>
    public static void addIndex(OdDbBlockTableRecord pBTR, OdDbIndex pIndex) {
      TD_DbPINVOKE.addIndex(OdDbBlockTableRecord.getCPtr(pBTR), OdDbIndex.getCPtr(pIndex));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }
    /// <summary>
    /// The index to remove is identified by its class, passed as the native pointer of key.
    /// </summary>
    public static void removeIndex(OdDbBlockTableRecord pBTR, Core.OdRxClass key) {
      TD_DbPINVOKE.removeIndex(OdDbBlockTableRecord.getCPtr(pBTR), Core.OdRxClass.getCPtr(key));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }
    /// <summary>
    /// Fetches the index of class key from pBTR; the open mode enum is cast to int for the native
    /// call, and the result is wrapped as OdDbIndex under the transaction rule.
    /// </summary>
    public static OdDbIndex getIndex(OdDbBlockTableRecord pBTR, Core.OdRxClass key, OpenMode readOrWrite) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.getIndex__SWIG_0(OdDbBlockTableRecord.getCPtr(pBTR), Core.OdRxClass.getCPtr(key), (int)readOrWrite);
      Core.OdRxObject ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject((OdDbIndex)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbIndex), retCPtr, true));
        ret = (OdDbIndex)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbIndex), retCPtr, false);
      }
      else
      {
        ret = (OdDbIndex)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbIndex), retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (OdDbIndex)ret;
    }
    /// <summary>
    /// Omits the open mode and calls getIndex__SWIG_1, so any default mode is chosen natively.
    /// </summary>
    public static OdDbIndex getIndex(OdDbBlockTableRecord pBTR, Core.OdRxClass key) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.getIndex__SWIG_1(OdDbBlockTableRecord.getCPtr(pBTR), Core.OdRxClass.getCPtr(key));
      Core.OdRxObject ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject((OdDbIndex)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbIndex), retCPtr, true));
        ret = (OdDbIndex)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbIndex), retCPtr, false);
      }
      else
      {
        ret = (OdDbIndex)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbIndex), retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (OdDbIndex)ret;
    }
    /// <summary>
    /// Selects the index by an integer position instead of a class key, using getIndex__SWIG_2,
    /// with the mode cast to int like the first overload.
    /// </summary>
    public static OdDbIndex getIndex(OdDbBlockTableRecord pBTR, int btrIndex, OpenMode readOrWrite) {
      var memoryTransaction = Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr retCPtr = TD_DbPINVOKE.getIndex__SWIG_2(OdDbBlockTableRecord.getCPtr(pBTR), btrIndex, (int)readOrWrite);
      Core.OdRxObject ret = null;
      if (memoryTransaction != null)
      {
        memoryTransaction.AddObject((OdDbIndex)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbIndex), retCPtr, true));
        ret = (OdDbIndex)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbIndex), retCPtr, false);
      }
      else
      {
        ret = (OdDbIndex)Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbIndex), retCPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (OdDbIndex)ret;
    }
  }
}
