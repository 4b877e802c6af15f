/*
 * Wraps a native selection-set iterator for managed callers. Each member calls a TD_DbPINVOKE
 * entry point with the stored native pointer, turns the returned pointer into a managed wrapper,
 * and then rethrows any exception the native layer left pending. cast, createObject and objectId
 * share one ownership pattern. When MemoryManager has a current transaction, an owning wrapper is
 * registered with it and a non-owning wrapper over the same pointer is returned, so only the
 * transaction's copy carries ownership. With no transaction, the caller receives the owning
 * wrapper.
 */
using System;
using System.Runtime.InteropServices;
using Teigha.Runtime;
using Teigha.Core;
using System.ComponentModel;

namespace Teigha.TD {

public class OdDbSelectionSetIterator : Teigha.Core.OdSelectionSetIterator {
  [EditorBrowsable(EditorBrowsableState.Never)]
  public OdDbSelectionSetIterator(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbSelectionSetIterator_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
  private HandleRef swigCPtr;
  private object locker = new object();

  [EditorBrowsable(EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbSelectionSetIterator obj) {
    // A null wrapper maps to a HandleRef holding IntPtr.Zero, so callers can pass null without
    // this method throwing.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
  public static new OdDbSelectionSetIterator cast(OdRxObject pObj) 
  {
	MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr ret = TD_DbPINVOKE.OdDbSelectionSetIterator_cast(OdRxObject.getCPtr(pObj));
	OdDbSelectionSetIterator obj = null;
    if(mt != null)
    {
		// Two wrappers over the same pointer are built here: the one added to the transaction has
		// the owning flag true and the returned one has it false.
		mt.AddObject((OdDbSelectionSetIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSelectionSetIterator), ret, true, false, false));
	    obj = (OdDbSelectionSetIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSelectionSetIterator), ret, false, false, false);
	}
    else
	    obj = (OdDbSelectionSetIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSelectionSetIterator), ret, true, false, false);
    // The pending-exception check runs after the native call and wrapping, so a native error turns
    // into a managed exception instead of a returned object.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
}

  public static OdRxClass desc() {
    // Static, so it needs no instance; the class descriptor is wrapped with the owning flag false
    // and is never registered with a transaction.
    OdRxClass ret = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbSelectionSetIterator_desc(), false, false, false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override OdRxClass isA() {
	// Unlike desc, this passes this object's swigCPtr, so the native call answers for this
	// instance.
	OdRxClass ret = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbSelectionSetIterator_isA(swigCPtr), false, false, false);
			if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
  }

  public override OdRxObject queryX(OdRxClass protocolClass) {
	OdRxObject ret = Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxObject), TD_DbPINVOKE.OdDbSelectionSetIterator_queryX(swigCPtr, OdRxClass.getCPtr(protocolClass)), false, false, false);
			if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
  }

  public static OdDbSelectionSetIterator createObject() 
  {
	MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr ret = TD_DbPINVOKE.OdDbSelectionSetIterator_createObject();
	OdDbSelectionSetIterator obj = null;
    if(mt != null)
    {
		mt.AddObject((OdDbSelectionSetIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSelectionSetIterator), ret, true, false, false));
	    obj = (OdDbSelectionSetIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSelectionSetIterator), ret, false, false, false);
	}
    else
	    obj = (OdDbSelectionSetIterator)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSelectionSetIterator), ret, true, false, false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
}

  public virtual OdDbObjectId objectId() {
	MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
	// Builds OdDbObjectId wrappers directly rather than through the helper, but keeps the same
	// owning and non-owning split as cast and createObject.
	IntPtr ret = TD_DbPINVOKE.OdDbSelectionSetIterator_objectId(swigCPtr);
	OdDbObjectId obj = null;
    if(mt != null)
    {
		mt.AddObject(new OdDbObjectId(ret, true, false));
	    obj = new OdDbObjectId(ret, false, false);
	}
    else
	    obj = new OdDbObjectId(ret, true, false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
}

  protected static new string getRealClassName(IntPtr ptr) {
        // Static and takes a raw pointer, so it can be called before any wrapper for that pointer
        // exists.
        string ret = TD_DbPINVOKE.OdDbSelectionSetIterator_getRealClassName(ptr);
        if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdDbSelectionMethod vb_method() {
    // Returns the inherited method() result unchanged.
    return method();
  }

}
}
