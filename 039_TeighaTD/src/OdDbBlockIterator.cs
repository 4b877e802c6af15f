/*
 * Lets managed code step through the object ids of a block table record using a native iterator. A
 * caller obtains an iterator from newBlockIterator, newFilteredIterator or newCompositeIterator,
 * which take no filter, one filter or an array of filters. The caller then drives it with start,
 * next, id and seek. Methods that return an iterator or an object id decide wrapper ownership from
 * the current MemoryTransaction. Every call rethrows a pending native exception before it returns.
 */
using System;
using System.Runtime.InteropServices;
using Teigha.Core;

namespace Teigha.TD {
  public class OdDbBlockIterator : OdRxObject {
    /// <summary>
    /// This class's view of the native iterator; OdRxObject receives the upcast pointer instead.
    /// </summary>
    private global::System.Runtime.InteropServices.HandleRef swigCPtr;
    private object locker = new object();

    /// <summary>
    /// cPtr is stored as given, while the base gets the upcast form. cMemoryOwn decides whether
    /// this wrapper owns the iterator.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public OdDbBlockIterator(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbBlockIterator_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
    }

    /// <summary>
    /// A null iterator becomes a HandleRef over IntPtr.Zero.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public static global::System.Runtime.InteropServices.HandleRef getCPtr(OdDbBlockIterator obj) {
      return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
    }

    /// <summary>
    /// For example, with a transaction open, two wrappers are built on cPtr: the transaction holds
    /// the one created with true, and the caller gets the one created with false. With no
    /// transaction, a single wrapper created with true is returned.
    /// </summary>
    static public OdDbBlockIterator cast(OdRxObject pObj) {
      MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbBlockIterator_cast(OdRxObject.getCPtr(pObj));
      OdDbBlockIterator ret = null;
      if(mt != null)
      {
        mt.AddObject(((OdDbBlockIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockIterator), cPtr, true)));
        ret = (OdDbBlockIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockIterator), cPtr, false);
      }
      else
          ret = (OdDbBlockIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockIterator), cPtr, true);
      // Checked only after the wrappers exist, so an error still throws instead of returning ret.
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Returns the native class descriptor without taking ownership of it.
    /// </summary>
    static public OdRxClass desc() {
      OdRxClass ret = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbBlockIterator_desc(), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override OdRxClass isA() {
      OdRxClass ret = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbBlockIterator_isA(swigCPtr), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override OdRxObject queryX(OdRxClass protocolClass) {
      OdRxObject ret = (OdRxObject)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxObject), TD_DbPINVOKE.OdDbBlockIterator_queryX(swigCPtr, OdRxClass.getCPtr(protocolClass)), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// A new native iterator is created and wrapped with the same ownership split as cast.
    /// </summary>
    static public OdDbBlockIterator createObject() {
      MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbBlockIterator_createObject();
      OdDbBlockIterator ret = null;
      if(mt != null)
      {
        mt.AddObject(((OdDbBlockIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockIterator), cPtr, true)));
        ret = (OdDbBlockIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockIterator), cPtr, false);
      }
      else
          ret = (OdDbBlockIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockIterator), cPtr, true);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Returns nothing, so a native failure here shows up only through the pending exception check
    /// that follows.
    /// </summary>
    public virtual void start() {
      TD_DbPINVOKE.OdDbBlockIterator_start(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// Each call builds new OdDbObjectId wrappers with new, so ids returned by successive calls are
    /// always separate managed objects.
    /// </summary>
    public virtual OdDbObjectId next() {
      MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbBlockIterator_next(swigCPtr);
      OdDbObjectId ret = null;
      if(mt != null)
      {
        // The owning id wrapper is handed to the transaction, and the caller receives a non-owning
        // one on the same cPtr.
        mt.AddObject(((OdDbObjectId)new OdDbObjectId(cPtr, true)));
        ret = (OdDbObjectId)new OdDbObjectId(cPtr, false);
      }
      else
          ret = (OdDbObjectId)new OdDbObjectId(cPtr, true);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Wraps the result of the native id entry point with the same ownership handling as next.
    /// </summary>
    public virtual OdDbObjectId id() {
      MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbBlockIterator_id(swigCPtr);
      OdDbObjectId ret = null;
      if(mt != null)
      {
        mt.AddObject(((OdDbObjectId)new OdDbObjectId(cPtr, true)));
        ret = (OdDbObjectId)new OdDbObjectId(cPtr, false);
      }
      else
          ret = (OdDbObjectId)new OdDbObjectId(cPtr, true);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Returns the native bool unchanged. A null objectId is sent as a zero pointer through
    /// getCPtr.
    /// </summary>
    public virtual bool seek(OdDbObjectId objectId) {
      bool ret = TD_DbPINVOKE.OdDbBlockIterator_seek(swigCPtr, OdDbObjectId.getCPtr(objectId));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Builds an iterator over pBtr with no filter, applying the same transaction-based ownership
    /// split as cast.
    /// </summary>
    static public OdDbBlockIterator newBlockIterator(OdDbBlockTableRecord pBtr) {
      MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbBlockIterator_newBlockIterator(OdDbBlockTableRecord.getCPtr(pBtr));
      OdDbBlockIterator ret = null;
      if(mt != null)
      {
        mt.AddObject(((OdDbBlockIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockIterator), cPtr, true)));
        ret = (OdDbBlockIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockIterator), cPtr, false);
      }
      else
          ret = (OdDbBlockIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockIterator), cPtr, true);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Like newBlockIterator, but also passes a single OdDbFilter. A null filter is sent as a zero
    /// pointer.
    /// </summary>
    static public OdDbBlockIterator newFilteredIterator(OdDbBlockTableRecord pBtr, OdDbFilter pFilter) {
      MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbBlockIterator_newFilteredIterator(OdDbBlockTableRecord.getCPtr(pBtr), OdDbFilter.getCPtr(pFilter));
      OdDbBlockIterator ret = null;
      if(mt != null)
      {
        mt.AddObject(((OdDbBlockIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockIterator), cPtr, true)));
        ret = (OdDbBlockIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockIterator), cPtr, false);
      }
      else
          ret = (OdDbBlockIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockIterator), cPtr, true);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// filters is passed to the native call as the array object itself, not through getCPtr, so its
    /// marshalling is set by the TD_DbPINVOKE signature.
    /// </summary>
    static public OdDbBlockIterator newCompositeIterator(OdDbBlockTableRecord pBtr, OdDbFilterArray filters) {
      MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbBlockIterator_newCompositeIterator(OdDbBlockTableRecord.getCPtr(pBtr), filters);
      OdDbBlockIterator ret = null;
      if(mt != null)
      {
        mt.AddObject(((OdDbBlockIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockIterator), cPtr, true)));
        ret = (OdDbBlockIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockIterator), cPtr, false);
      }
      else
          ret = (OdDbBlockIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockIterator), cPtr, true);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Takes a raw pointer and hides the inherited static of the same name.
    /// </summary>
    new protected static string getRealClassName(global::System.IntPtr ptr) {
      string ret = TD_DbPINVOKE.OdDbBlockIterator_getRealClassName(ptr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
  }

}
