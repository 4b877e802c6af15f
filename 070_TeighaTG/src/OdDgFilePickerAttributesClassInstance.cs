/*
 * Wraps a native EC class instance that holds file-picker settings: title, filter list, filter
 * index, initial directory, and flags for multi-select, save-file mode, create prompt and
 * overwrite prompt. Each property get or set goes through the matching TG_DbPINVOKE entry point.
 * After the call, a pending native exception is rethrown. The static cast and createObject methods
 * wrap a new native pointer and decide ownership from the current MemoryTransaction. desc, isA and
 * queryX return wrappers that never own what they point to.
 */
using System;
using System.Runtime.InteropServices;
using Teigha.Core;

namespace Teigha.TG {

public class OdDgFilePickerAttributesClassInstance : OdDgECClassInstance {
  /// <summary>
  /// Pointer to the native object as this derived type. The base holds the pointer converted by the
  /// upcast call.
  /// </summary>
  private HandleRef swigCPtr;
  private Object locker = new Object();

  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public OdDgFilePickerAttributesClassInstance(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgFilePickerAttributesClassInstance obj) {
    // The cast to object makes the null test a reference comparison. A null wrapper becomes a zero
    // pointer for native calls.
    return ((object)obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static OdDgFilePickerAttributesClassInstance cast(OdRxObject pObj) {
    // The transaction is read before the native cast. That decides whether the returned wrapper or
    // the transaction owns the result.
    MemoryTransaction mTrans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_cast(OdRxObject.getCPtr(pObj));
    OdDgFilePickerAttributesClassInstance ret = null;
    // With a transaction there are two wrappers over the same pointer. The one added to the
    // transaction owns it, and the one returned to the caller does not. Without a transaction, the
    // returned wrapper owns it.
    if ((object)mTrans != null) {
      mTrans.AddObject((IDisposable)(OdDgFilePickerAttributesClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFilePickerAttributesClassInstance), cPtr, true));
      ret = (OdDgFilePickerAttributesClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFilePickerAttributesClassInstance), cPtr, false);
    } else {
      ret = (OdDgFilePickerAttributesClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFilePickerAttributesClassInstance), cPtr, true);
    }
    // The exception check comes after wrapping, so the wrappers already exist when a native error
    // is rethrown.
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static OdRxClass desc() {
    // The class descriptor is wrapped with ownership false, so releasing this wrapper leaves the
    // descriptor alone.
    OdRxClass ret = (OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_desc(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override OdRxClass isA() {
    // As in desc, the runtime class is returned as a non-owning wrapper.
    OdRxClass ret = (OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_isA(swigCPtr), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override OdRxObject queryX(OdRxClass protocolClass) {
    // The result is wrapped as a plain OdRxObject with ownership false. Callers must cast it to
    // the protocol type themselves.
    OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxObject), TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_queryX(swigCPtr, OdRxClass.getCPtr(protocolClass)), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static OdDgFilePickerAttributesClassInstance createObject() {
    // Uses the same ownership split as cast. A current transaction owns the new native object;
    // otherwise the returned wrapper does.
    MemoryTransaction mTrans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_createObject();
    OdDgFilePickerAttributesClassInstance ret = null;
    if ((object)mTrans != null) {
      mTrans.AddObject((IDisposable)(OdDgFilePickerAttributesClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFilePickerAttributesClassInstance), cPtr, true));
      ret = (OdDgFilePickerAttributesClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFilePickerAttributesClassInstance), cPtr, false);
    } else {
      ret = (OdDgFilePickerAttributesClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFilePickerAttributesClassInstance), cPtr, true);
    }
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string getTitle() {
    string ret = TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_getTitle(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setTitle(string strValue) {
    TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_setTitle(swigCPtr, strValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string getFilterList() {
    string ret = TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_getFilterList(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setFilterList(string strValue) {
    TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_setFilterList(swigCPtr, strValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual int getFilterIndex() {
    // The index is passed through unchanged in both directions; this layer checks no range.
    int ret = TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_getFilterIndex(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setFilterIndex(int iValue) {
    TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_setFilterIndex(swigCPtr, iValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string getInitialDirectory() {
    string ret = TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_getInitialDirectory(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setInitialDirectory(string strValue) {
    TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_setInitialDirectory(swigCPtr, strValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual bool getMultiSelectFlag() {
    bool ret = TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_getMultiSelectFlag(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setMultiSelectFlag(bool bValue) {
    TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_setMultiSelectFlag(swigCPtr, bValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual bool getUseSaveFileFlag() {
    bool ret = TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_getUseSaveFileFlag(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setUseSaveFileFlag(bool bValue) {
    TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_setUseSaveFileFlag(swigCPtr, bValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual bool getCreatePromptFlag() {
    bool ret = TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_getCreatePromptFlag(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setCreatePromptFlag(bool bValue) {
    TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_setCreatePromptFlag(swigCPtr, bValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual bool getOverwritePromptFlag() {
    bool ret = TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_getOverwritePromptFlag(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setOverwritePromptFlag(bool bValue) {
    TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_setOverwritePromptFlag(swigCPtr, bValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public static OdDgECClassReference getDefaultClassReference() {
    // Each call builds a new OdDgECClassReference that owns the pointer the native call returns.
    OdDgECClassReference ret = new OdDgECClassReference(TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_getDefaultClassReference(), true);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  protected static string getRealClassName(IntPtr ptr) {
    // Takes a raw IntPtr instead of a HandleRef, so the caller must keep the wrapped object alive
    // during the call.
    string ret = TG_DbPINVOKE.OdDgFilePickerAttributesClassInstance_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}

}
