/*
 * Wraps a native linetype table for .NET. Each member calls a matching TD_DbPINVOKE entry point
 * with the pointer held in swigCPtr, then rethrows any exception the native side left pending.
 * Members that return native objects (cast, createObject, getAt, add, newIterator) share one
 * scheme. When MemoryManager reports a current MemoryTransaction, a wrapper with cMemoryOwn true
 * goes to that transaction and one with false goes to the caller. Otherwise the caller's wrapper
 * gets true. desc, isA, queryX and the two by-layer and by-block ids are always wrapped with false
 * and never registered.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;
using Teigha.Core;

public class OdDbLinetypeTable : OdDbSymbolTable {
  /// <summary>
  /// Native pointer as this type sees it. It is stored apart from the base class's pointer because
  /// the base receives an upcast address. Being a HandleRef, it keeps this wrapper reachable until
  /// each native call returns.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// cPtr is converted by OdDbLinetypeTable_SWIGUpcast before it goes to the base class. The
  /// unconverted value is kept for this class's own native calls, and cMemoryOwn is passed to the
  /// base unchanged.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbLinetypeTable(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbLinetypeTable_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// For null this returns a HandleRef holding IntPtr.Zero, so a null argument reaches native code
  /// as a null pointer instead of failing here.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbLinetypeTable obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The conversion to this type is done on the native side. The raw result is then wrapped by
  /// odrxCreateObjectInternalUniversal, which receives the target type, the pointer and the
  /// cMemoryOwn flag.
  /// </summary>
  public static OdDbLinetypeTable cast(Teigha.Core.OdRxObject pObj) {
    MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr temp = TD_DbPINVOKE.OdDbLinetypeTable_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbLinetypeTable returnValue = null;
    // With an active transaction, two wrappers are built around the same pointer. The one with
    // true is handed to mt.AddObject and the one with false is returned, so the true flag sits
    // with the transaction and not with the caller.
    if(mt != null) {
      {
        mt.AddObject((OdDbLinetypeTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinetypeTable), temp, true));
        returnValue = (OdDbLinetypeTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinetypeTable), temp, false);
      }
    }else{
      // Without a transaction, the single returned wrapper carries the true flag.
      returnValue = (OdDbLinetypeTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinetypeTable), temp, true);
    }

    // The check comes after wrapping. A native failure is recorded as pending instead of being
    // thrown across the call, and is rethrown here; without this line it would not surface from
    // this call.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  public static Teigha.Core.OdRxClass desc() {
    // Class descriptor for the type itself, so it needs no instance. It is wrapped with false and
    // never added to a transaction.
    Teigha.Core.OdRxClass returnValue = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbLinetypeTable_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  public override Teigha.Core.OdRxClass isA() {
    // Unlike desc, this asks the particular native object behind swigCPtr for its class.
    Teigha.Core.OdRxClass returnValue = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbLinetypeTable_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // The result is created as a plain OdRxObject with false, so the caller receives the base
    // type.
    Teigha.Core.OdRxObject returnValue = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbLinetypeTable_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  /// <summary>
  /// Creates a new native table and applies the same transaction split as cast.
  /// </summary>
  public static OdDbLinetypeTable createObject() {
    MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr temp = TD_DbPINVOKE.OdDbLinetypeTable_createObject();
    OdDbLinetypeTable returnValue = null;
    if(mt != null) {
      {
        mt.AddObject((OdDbLinetypeTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinetypeTable), temp, true));
        returnValue = (OdDbLinetypeTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinetypeTable), temp, false);
      }
    }else{
      returnValue = (OdDbLinetypeTable)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinetypeTable), temp, true);
    }

    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  /// <summary>
  /// Returns a record id by name, with getErasedRecord forwarded unchanged to the native lookup.
  /// Ids are built with the OdDbObjectId constructor directly rather than the universal factory.
  /// </summary>
  public override OdDbObjectId getAt(string recordName, bool getErasedRecord) {
    MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr temp = TD_DbPINVOKE.OdDbLinetypeTable_getAt__SWIG_0(swigCPtr, recordName, getErasedRecord);
    OdDbObjectId returnValue = null;
    if(mt != null) {
      {
        mt.AddObject(new OdDbObjectId(temp, true));
        returnValue = new OdDbObjectId(temp, false);
      }
    }else{
      returnValue = new OdDbObjectId(temp, true);
    }

    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  /// <summary>
  /// Same lookup without the erased flag, through a separate native entry point.
  /// </summary>
  public override OdDbObjectId getAt(string recordName) {
    MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr temp = TD_DbPINVOKE.OdDbLinetypeTable_getAt__SWIG_1(swigCPtr, recordName);
    OdDbObjectId returnValue = null;
    if(mt != null) {
      {
        mt.AddObject(new OdDbObjectId(temp, true));
        returnValue = new OdDbObjectId(temp, false);
      }
    }else{
      returnValue = new OdDbObjectId(temp, true);
    }

    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  /// <summary>
  /// Returns the opened record rather than its id. openMode is sent as its int value, and the
  /// result is wrapped as the general OdDbSymbolTableRecord type, not a linetype-specific one.
  /// </summary>
  public override OdDbSymbolTableRecord getAt(string recordName, OpenMode openMode, bool getErasedRecord) {
    MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr temp = TD_DbPINVOKE.OdDbLinetypeTable_getAt__SWIG_2(swigCPtr, recordName, (int)openMode, getErasedRecord);
    OdDbSymbolTableRecord returnValue = null;
    if(mt != null) {
      {
        mt.AddObject((OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), temp, true));
        returnValue = (OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), temp, false);
      }
    }else{
      returnValue = (OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), temp, true);
    }

    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  /// <summary>
  /// Same as the overload above, minus the erased flag.
  /// </summary>
  public override OdDbSymbolTableRecord getAt(string recordName, OpenMode openMode) {
    MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr temp = TD_DbPINVOKE.OdDbLinetypeTable_getAt__SWIG_3(swigCPtr, recordName, (int)openMode);
    OdDbSymbolTableRecord returnValue = null;
    if(mt != null) {
      {
        mt.AddObject((OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), temp, true));
        returnValue = (OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), temp, false);
      }
    }else{
      returnValue = (OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), temp, true);
    }

    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  /// <summary>
  /// Membership tests return the native bool directly, so no wrapper or transaction is involved.
  /// </summary>
  public override bool has(string recordName) {
    bool returnValue = TD_DbPINVOKE.OdDbLinetypeTable_has__SWIG_0(swigCPtr, recordName);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  /// <summary>
  /// objectId is passed through getCPtr, so a null id becomes a zero pointer.
  /// </summary>
  public override bool has(OdDbObjectId objectId) {
    bool returnValue = TD_DbPINVOKE.OdDbLinetypeTable_has__SWIG_1(swigCPtr, OdDbObjectId.getCPtr(objectId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  /// <summary>
  /// Inserts pRecord and returns the id it receives, under the same transaction split as getAt.
  /// </summary>
  public override OdDbObjectId add(OdDbSymbolTableRecord pRecord) {
    MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr temp = TD_DbPINVOKE.OdDbLinetypeTable_add(swigCPtr, OdDbSymbolTableRecord.getCPtr(pRecord));
    OdDbObjectId returnValue = null;
    if(mt != null) {
      {
        mt.AddObject(new OdDbObjectId(temp, true));
        returnValue = new OdDbObjectId(temp, false);
      }
    }else{
      returnValue = new OdDbObjectId(temp, true);
    }

    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  /// <summary>
  /// Each newIterator overload reaches its own native entry point. The result is wrapped as the
  /// general OdDbSymbolTableIterator type.
  /// </summary>
  public override OdDbSymbolTableIterator newIterator(bool atBeginning, bool skipDeleted) {
    MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr temp = TD_DbPINVOKE.OdDbLinetypeTable_newIterator__SWIG_0(swigCPtr, atBeginning, skipDeleted);
    OdDbSymbolTableIterator returnValue = null;
    if(mt != null) {
      {
        mt.AddObject((OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), temp, true));
        returnValue = (OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), temp, false);
      }
    }else{
      returnValue = (OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), temp, true);
    }

    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  public override OdDbSymbolTableIterator newIterator(bool atBeginning) {
    MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr temp = TD_DbPINVOKE.OdDbLinetypeTable_newIterator__SWIG_1(swigCPtr, atBeginning);
    OdDbSymbolTableIterator returnValue = null;
    if(mt != null) {
      {
        mt.AddObject((OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), temp, true));
        returnValue = (OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), temp, false);
      }
    }else{
      returnValue = (OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), temp, true);
    }

    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  public override OdDbSymbolTableIterator newIterator() {
    MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr temp = TD_DbPINVOKE.OdDbLinetypeTable_newIterator__SWIG_2(swigCPtr);
    OdDbSymbolTableIterator returnValue = null;
    if(mt != null) {
      {
        mt.AddObject((OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), temp, true));
        returnValue = (OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), temp, false);
      }
    }else{
      returnValue = (OdDbSymbolTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableIterator), temp, true);
    }

    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  /// <summary>
  /// Unlike getAt, this id wrapper is always created with false and is never added to a
  /// transaction, even when one is active.
  /// </summary>
  public OdDbObjectId getLinetypeByLayerId() {
    OdDbObjectId returnValue = new OdDbObjectId(TD_DbPINVOKE.OdDbLinetypeTable_getLinetypeByLayerId(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  /// <summary>
  /// Wrapped the same way as getLinetypeByLayerId.
  /// </summary>
  public OdDbObjectId getLinetypeByBlockId() {
    OdDbObjectId returnValue = new OdDbObjectId(TD_DbPINVOKE.OdDbLinetypeTable_getLinetypeByBlockId(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  /// <summary>
  /// pClsid is passed on as a raw pointer, and the native int status is cast to OdResult.
  /// </summary>
  public virtual Teigha.Core.OdResult subGetClassID(IntPtr pClsid) {
    int returnValue = TD_DbPINVOKE.OdDbLinetypeTable_subGetClassID(swigCPtr, pClsid);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)returnValue;
  }

  /// <summary>
  /// Reading reports its status as an OdResult. The two writing methods below return nothing and
  /// report failure only through the pending-exception check.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int returnValue = TD_DbPINVOKE.OdDbLinetypeTable_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)returnValue;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbLinetypeTable_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void dxfOut(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbLinetypeTable_dxfOut(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }
  /// <summary>
  /// Static and taking a raw pointer, so it works for a pointer that has no wrapper yet.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string returnValue = TD_DbPINVOKE.OdDbLinetypeTable_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  /// <summary>
  /// Forwards to the inherited drawableType. Being virtual, it can be overridden separately from
  /// that method.
  /// </summary>
  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
    return drawableType();
  }

}

}
