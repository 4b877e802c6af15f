/*
 * Exposes a native drawing database's default style and dictionary ids, fixed ids (model and paper
 * space, standard layers, linetypes, text and dimension styles), handle-to-id lookup, and file
 * write, save and read operations to managed code. Every method forwards to a matching
 * TD_DbPINVOKE entry point, passing this wrapper's swigCPtr as the native object. Methods that
 * return an OdDbObjectId share one ownership pattern: they ask the MemoryManager for the current
 * MemoryTransaction and, if there is one, register an owning copy of the new id with it and hand
 * the caller a non-owning copy. Each method ends by checking SWIGPendingException, which turns
 * errors raised in native code into managed exceptions.
 */
namespace Teigha.TD {
using System;

public partial class OdDbDatabase : OdDbObject {
  /// <summary>
  /// Sends the native pointer of objectId, not the managed object, so the native database sees the
  /// same id that the wrapper refers to.
  /// </summary>
  public void setTablestyle(OdDbObjectId objectId) {
    TD_DbPINVOKE.OdDbDatabase_setTablestyle(swigCPtr, OdDbObjectId.getCPtr(objectId));
    // A native call that fails cannot throw across the interop boundary, so the SWIG layer records
    // a pending exception. This check rethrows it here; without it the error would go unnoticed
    // until some later, unrelated call.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns the id of the multileader style dictionary; createIfNotFound is passed straight to
  /// native code, which decides whether a missing dictionary is created.
  /// </summary>
  public OdDbObjectId getMLeaderStyleDictionaryId(bool createIfNotFound) {
    // The transaction is read before the native call, so an id returned during an active
    // transaction is tied to that transaction's lifetime, not to this wrapper's.
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // The native function hands back a pointer to a newly allocated id, and one of the wrappers
    // built below must take ownership of it.
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getMLeaderStyleDictionaryId__SWIG_0(swigCPtr, createIfNotFound);
    // Set to null first so that both branches below can assign it.
    OdDbObjectId obj = null;
    // The second constructor argument is the SWIG ownership flag. With a transaction, exactly one
    // wrapper owns the pointer and it is kept by the transaction; without one, the returned
    // wrapper owns it and frees it when it is disposed or finalized.
    if (mt != null)
    {
      // Handing the owning wrapper to the transaction means the native id is released together
      // with the transaction's other objects.
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      // The caller gets a non-owning wrapper over the same pointer, so it stays usable only while
      // the transaction's owning copy is alive.
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 // The check runs after the wrappers are built. If the native call failed, the throw still
 // happens, but a wrapper over whatever pointer came back has already been created and, during a
 // transaction, already registered.
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    // Exactly one wrapper in each branch owns the pointer, so the id is never released twice.
    return obj;
  }

  /// <summary>
  /// Calls a separate native overload that takes no createIfNotFound argument; what that overload
  /// does when the dictionary is missing is decided in native code, not here.
  /// </summary>
  public OdDbObjectId getMLeaderStyleDictionaryId() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getMLeaderStyleDictionaryId__SWIG_1(swigCPtr);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Reads the database's current multileader style id; setMLeaderstyle below writes the same
  /// setting.
  /// </summary>
  public OdDbObjectId mleaderstyle() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_mleaderstyle(swigCPtr);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Passes only the native pointer of objectId; this method does not check whether the id names a
  /// multileader style.
  /// </summary>
  public void setMLeaderstyle(OdDbObjectId objectId) {
    TD_DbPINVOKE.OdDbDatabase_setMLeaderstyle(swigCPtr, OdDbObjectId.getCPtr(objectId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same flow as the multileader dictionary getter, applied to the detail view style dictionary.
  /// </summary>
  public OdDbObjectId getDetailViewStyleDictionaryId(bool createIfNotFound) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getDetailViewStyleDictionaryId__SWIG_0(swigCPtr, createIfNotFound);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// The overload without a flag goes to its own native entry point.
  /// </summary>
  public OdDbObjectId getDetailViewStyleDictionaryId() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getDetailViewStyleDictionaryId__SWIG_1(swigCPtr);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Returns the current detail view style id, wrapped under the same transaction ownership rule as
  /// the other id getters.
  /// </summary>
  public OdDbObjectId detailViewStyle() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_detailViewStyle(swigCPtr);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Writes the detail view style setting that detailViewStyle reads back.
  /// </summary>
  public void setDetailViewStyle(OdDbObjectId objectId) {
    TD_DbPINVOKE.OdDbDatabase_setDetailViewStyle(swigCPtr, OdDbObjectId.getCPtr(objectId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Section view style dictionary lookup; createIfNotFound is forwarded unchanged.
  /// </summary>
  public OdDbObjectId getSectionViewStyleDictionaryId(bool createIfNotFound) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getSectionViewStyleDictionaryId__SWIG_0(swigCPtr, createIfNotFound);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// The parameterless form leaves any creation decision to native code.
  /// </summary>
  public OdDbObjectId getSectionViewStyleDictionaryId() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getSectionViewStyleDictionaryId__SWIG_1(swigCPtr);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Current section view style id; setSectionViewStyle below is its setter.
  /// </summary>
  public OdDbObjectId sectionViewStyle() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_sectionViewStyle(swigCPtr);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// As with the other setters, nothing is returned; failures show up only through the
  /// pending-exception check.
  /// </summary>
  public void setSectionViewStyle(OdDbObjectId objectId) {
    TD_DbPINVOKE.OdDbDatabase_setSectionViewStyle(swigCPtr, OdDbObjectId.getCPtr(objectId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Fixed-id getter with no arguments other than the database pointer; the result is a fresh id
  /// wrapper on every call, so two calls give two managed objects.
  /// </summary>
  public OdDbObjectId getRegAppAcadId() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getRegAppAcadId(swigCPtr);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Returns the id of the continuous linetype record through the shared wrap-and-check sequence.
  /// </summary>
  public OdDbObjectId getLinetypeContinuousId() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getLinetypeContinuousId(swigCPtr);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Returns the id of the ByLayer linetype record; ownership follows the current transaction as
  /// above.
  /// </summary>
  public OdDbObjectId getLinetypeByLayerId() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getLinetypeByLayerId(swigCPtr);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Returns the id of the ByBlock linetype record using the same pattern.
  /// </summary>
  public OdDbObjectId getLinetypeByBlockId() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getLinetypeByBlockId(swigCPtr);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Model space block id; if a transaction is active, the caller's wrapper depends on it.
  /// </summary>
  public OdDbObjectId getModelSpaceId() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getModelSpaceId(swigCPtr);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Paper space block id, obtained and wrapped the same way as getModelSpaceId.
  /// </summary>
  public OdDbObjectId getPaperSpaceId() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getPaperSpaceId(swigCPtr);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Standard text style id.
  /// </summary>
  public OdDbObjectId getTextStyleStandardId() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getTextStyleStandardId(swigCPtr);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Standard dimension style id.
  /// </summary>
  public OdDbObjectId getDimStyleStandardId() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getDimStyleStandardId(swigCPtr);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Id of layer zero.
  /// </summary>
  public OdDbObjectId getLayerZeroId() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getLayerZeroId(swigCPtr);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Defpoints layer id; createIfNotFound is passed straight through to native code.
  /// </summary>
  public OdDbObjectId getLayerDefpointsId(bool createIfNotFound) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getLayerDefpointsId__SWIG_0(swigCPtr, createIfNotFound);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// The flagless overload calls its own native function instead of supplying a value here.
  /// </summary>
  public OdDbObjectId getLayerDefpointsId() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getLayerDefpointsId__SWIG_1(swigCPtr);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// layerType is sent as its int value, so the managed LayerAdskType members must keep the same
  /// numeric values as the native enumeration, or a different layer is requested.
  /// </summary>
  public OdDbObjectId getLayerAdskId(LayerAdskType layerType, bool createIfNotFound) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getLayerAdskId__SWIG_0(swigCPtr, (int)layerType, createIfNotFound);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Same int cast as the overload above, without the creation flag.
  /// </summary>
  public OdDbObjectId getLayerAdskId(LayerAdskType layerType) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getLayerAdskId__SWIG_1(swigCPtr, (int)layerType);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Returns the section manager as an object id, not as an opened object, so the caller still has
  /// to open it to use it.
  /// </summary>
  public OdDbObjectId getSectionManager() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getSectionManager(swigCPtr);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Point cloud dictionary id, wrapped under the current transaction rule.
  /// </summary>
  public OdDbObjectId getPointCloudDictionaryId() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getPointCloudDictionaryId(swigCPtr);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Returns a string, so there is no native wrapper whose ownership must be tracked, and no memory
  /// transaction is consulted. The class is passed by its native pointer.
  /// </summary>
  public string classDxfName(Teigha.Core.OdRxClass pClass) {
    string ret = TD_DbPINVOKE.OdDbDatabase_classDxfName(swigCPtr, Teigha.Core.OdRxClass.getCPtr(pClass));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Resolves a handle to an id. Both createIfNotFound and xRefId are forwarded unchanged, and only
  /// the handle's native pointer crosses the boundary.
  /// </summary>
  public OdDbObjectId getOdDbObjectId(Teigha.Core.OdDbHandle objHandle, bool createIfNotFound, uint xRefId) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getOdDbObjectId__SWIG_0(swigCPtr, Teigha.Core.OdDbHandle.getCPtr(objHandle), createIfNotFound, xRefId);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Two-argument lookup that goes to a separate native overload without xRefId.
  /// </summary>
  public OdDbObjectId getOdDbObjectId(Teigha.Core.OdDbHandle objHandle, bool createIfNotFound) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getOdDbObjectId__SWIG_1(swigCPtr, Teigha.Core.OdDbHandle.getCPtr(objHandle), createIfNotFound);
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Handle-only lookup. Its result follows the same transaction ownership rule, so a wrapper
  /// created during a transaction must not outlive that transaction.
  /// </summary>
  public OdDbObjectId getOdDbObjectId(Teigha.Core.OdDbHandle objHandle) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TD_DbPINVOKE.OdDbDatabase_getOdDbObjectId__SWIG_2(swigCPtr, Teigha.Core.OdDbHandle.getCPtr(objHandle));
    OdDbObjectId obj = null;
    if (mt != null)
    {
      mt.AddObject(new OdDbObjectId(retCPtr, true));
      obj = new OdDbObjectId(retCPtr, false);
    }
    else
      obj = new OdDbObjectId(retCPtr, true);
 if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
  }

  /// <summary>
  /// Writes the database to a stream. SaveType and DwgVersion are sent as int values that must
  /// match the native enumerations, and dxfPrecision is forwarded as given.
  /// </summary>
  public void writeFile(Teigha.Core.OdStreamBuf pStreamBuf, SaveType fileType, Teigha.Core.DwgVersion fileVersion, bool saveThumbnailImage, int dxfPrecision) {
    TD_DbPINVOKE.OdDbDatabase_writeFile__SWIG_0(swigCPtr, Teigha.Core.OdStreamBuf.getCPtr(pStreamBuf), (int)fileType, (int)fileVersion, saveThumbnailImage, dxfPrecision);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same as above without dxfPrecision; the native overload supplies whatever value it uses.
  /// </summary>
  public void writeFile(Teigha.Core.OdStreamBuf pStreamBuf, SaveType fileType, Teigha.Core.DwgVersion fileVersion, bool saveThumbnailImage) {
    TD_DbPINVOKE.OdDbDatabase_writeFile__SWIG_1(swigCPtr, Teigha.Core.OdStreamBuf.getCPtr(pStreamBuf), (int)fileType, (int)fileVersion, saveThumbnailImage);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Stream write with only the file type and version chosen by the caller.
  /// </summary>
  public void writeFile(Teigha.Core.OdStreamBuf pStreamBuf, SaveType fileType, Teigha.Core.DwgVersion fileVersion) {
    TD_DbPINVOKE.OdDbDatabase_writeFile__SWIG_2(swigCPtr, Teigha.Core.OdStreamBuf.getCPtr(pStreamBuf), (int)fileType, (int)fileVersion);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Filename form of writeFile. The managed string is marshalled by the interop layer, and the
  /// native side opens the file.
  /// </summary>
  public void writeFile(string filename, SaveType fileType, Teigha.Core.DwgVersion fileVersion, bool saveThumbnailImage, int dxfPrecision) {
    TD_DbPINVOKE.OdDbDatabase_writeFile__SWIG_3(swigCPtr, filename, (int)fileType, (int)fileVersion, saveThumbnailImage, dxfPrecision);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Filename write without dxfPrecision.
  /// </summary>
  public void writeFile(string filename, SaveType fileType, Teigha.Core.DwgVersion fileVersion, bool saveThumbnailImage) {
    TD_DbPINVOKE.OdDbDatabase_writeFile__SWIG_4(swigCPtr, filename, (int)fileType, (int)fileVersion, saveThumbnailImage);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Filename write with type and version only.
  /// </summary>
  public void writeFile(string filename, SaveType fileType, Teigha.Core.DwgVersion fileVersion) {
    TD_DbPINVOKE.OdDbDatabase_writeFile__SWIG_5(swigCPtr, filename, (int)fileType, (int)fileVersion);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Stream save; unlike writeFile, no file type or version is passed from managed code.
  /// </summary>
  public void save(Teigha.Core.OdStreamBuf pStreamBuf, bool saveThumbnailImage) {
    TD_DbPINVOKE.OdDbDatabase_save__SWIG_0(swigCPtr, Teigha.Core.OdStreamBuf.getCPtr(pStreamBuf), saveThumbnailImage);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Stream save that leaves the thumbnail choice to the native overload.
  /// </summary>
  public void save(Teigha.Core.OdStreamBuf pStreamBuf) {
    TD_DbPINVOKE.OdDbDatabase_save__SWIG_1(swigCPtr, Teigha.Core.OdStreamBuf.getCPtr(pStreamBuf));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Saves to a named file, forwarding the thumbnail flag.
  /// </summary>
  public void save(string filename, bool saveThumbnailImage) {
    TD_DbPINVOKE.OdDbDatabase_save__SWIG_2(swigCPtr, filename, saveThumbnailImage);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Named-file save with no options from managed code.
  /// </summary>
  public void save(string filename) {
    TD_DbPINVOKE.OdDbDatabase_save__SWIG_3(swigCPtr, filename);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Loads the database from a stream, forwarding partialLoad, the audit info pointer, the password
  /// and allowCPConversion. A failed read surfaces as the rethrown pending exception.
  /// </summary>
  public void readFile(Teigha.Core.OdStreamBuf pStreamBuf, bool partialLoad, OdDbAuditInfo pAuditInfo, string password, bool allowCPConversion) {
    TD_DbPINVOKE.OdDbDatabase_readFile__SWIG_0(swigCPtr, Teigha.Core.OdStreamBuf.getCPtr(pStreamBuf), partialLoad, OdDbAuditInfo.getCPtr(pAuditInfo), password, allowCPConversion);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Stream read without allowCPConversion.
  /// </summary>
  public void readFile(Teigha.Core.OdStreamBuf pStreamBuf, bool partialLoad, OdDbAuditInfo pAuditInfo, string password) {
    TD_DbPINVOKE.OdDbDatabase_readFile__SWIG_1(swigCPtr, Teigha.Core.OdStreamBuf.getCPtr(pStreamBuf), partialLoad, OdDbAuditInfo.getCPtr(pAuditInfo), password);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Stream read with an audit info object but no password.
  /// </summary>
  public void readFile(Teigha.Core.OdStreamBuf pStreamBuf, bool partialLoad, OdDbAuditInfo pAuditInfo) {
    TD_DbPINVOKE.OdDbDatabase_readFile__SWIG_2(swigCPtr, Teigha.Core.OdStreamBuf.getCPtr(pStreamBuf), partialLoad, OdDbAuditInfo.getCPtr(pAuditInfo));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Stream read that passes only partialLoad.
  /// </summary>
  public void readFile(Teigha.Core.OdStreamBuf pStreamBuf, bool partialLoad) {
    TD_DbPINVOKE.OdDbDatabase_readFile__SWIG_3(swigCPtr, Teigha.Core.OdStreamBuf.getCPtr(pStreamBuf), partialLoad);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Stream read with every option left to the native overload.
  /// </summary>
  public void readFile(Teigha.Core.OdStreamBuf pStreamBuf) {
    TD_DbPINVOKE.OdDbDatabase_readFile__SWIG_4(swigCPtr, Teigha.Core.OdStreamBuf.getCPtr(pStreamBuf));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// File read. shareMode is cast to int, so FileShareMode values must match the native ones, and
  /// the password is marshalled as a string.
  /// </summary>
  public void readFile(string filename, bool partialLoad, Teigha.Core.FileShareMode shareMode, string password, bool allowCPConversion) {
    TD_DbPINVOKE.OdDbDatabase_readFile__SWIG_5(swigCPtr, filename, partialLoad, (int)shareMode, password, allowCPConversion);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// File read without allowCPConversion.
  /// </summary>
  public void readFile(string filename, bool partialLoad, Teigha.Core.FileShareMode shareMode, string password) {
    TD_DbPINVOKE.OdDbDatabase_readFile__SWIG_6(swigCPtr, filename, partialLoad, (int)shareMode, password);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// File read with a share mode but no password.
  /// </summary>
  public void readFile(string filename, bool partialLoad, Teigha.Core.FileShareMode shareMode) {
    TD_DbPINVOKE.OdDbDatabase_readFile__SWIG_7(swigCPtr, filename, partialLoad, (int)shareMode);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// File read controlling only partialLoad.
  /// </summary>
  public void readFile(string filename, bool partialLoad) {
    TD_DbPINVOKE.OdDbDatabase_readFile__SWIG_8(swigCPtr, filename, partialLoad);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// File read by name alone.
  /// </summary>
  public void readFile(string filename) {
    TD_DbPINVOKE.OdDbDatabase_readFile__SWIG_9(swigCPtr, filename);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Forwards to native closeInput, passing only the database pointer.
  /// </summary>
  public void closeInput() {
    TD_DbPINVOKE.OdDbDatabase_closeInput(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns the native count as an int; the method name marks it as approximate, so it should not
  /// be used as an exact object total.
  /// </summary>
  public int approxNumObjects() {
    int ret = TD_DbPINVOKE.OdDbDatabase_approxNumObjects(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}
}
