/*
 * Wraps a native EC class instance whose type is registered in the runtime class system. It offers
 * runtime casting, class description lookup, protocol extension queries, factory creation and a
 * static default class reference. `cast` and `createObject` share a pattern driven by the current
 * `MemoryTransaction`. When a transaction is open, an owning wrapper is handed to the transaction
 * and the caller receives a non-owning one. Otherwise the caller's wrapper owns the native object.
 */
namespace Teigha.TG {

using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

public class OdDgPersistStringsAsUtf8ClassInstance : OdDgECClassInstance {
  /// <summary>
  /// Pointer to the native object of this derived type. The base class holds the upcast form.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  [EditorBrowsable(EditorBrowsableState.Never)]
  public OdDgPersistStringsAsUtf8ClassInstance(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgPersistStringsAsUtf8ClassInstance_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgPersistStringsAsUtf8ClassInstance obj) {
    // A null argument yields a handle to `IntPtr.Zero` instead of an exception.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static OdDgPersistStringsAsUtf8ClassInstance cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction __mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    OdDgPersistStringsAsUtf8ClassInstance ret;
    // The native cast receives `pObj`'s pointer, which is zero for null. The wrapper is built from
    // whatever pointer comes back.
    IntPtr cPtr = TG_DbPINVOKE.OdDgPersistStringsAsUtf8ClassInstance_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    if (__mt != null) {
      // Two wrappers share one pointer here. Only the one registered with the transaction owns it,
      // so the native object is tied to the transaction's lifetime.
      __mt.AddObject((OdDgPersistStringsAsUtf8ClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgPersistStringsAsUtf8ClassInstance), cPtr, true));
      ret = (OdDgPersistStringsAsUtf8ClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgPersistStringsAsUtf8ClassInstance), cPtr, false);
    } else {
      ret = (OdDgPersistStringsAsUtf8ClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgPersistStringsAsUtf8ClassInstance), cPtr, true);
    }
    // The check comes after the wrappers are built, so a native error is thrown only once they
    // already exist.
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static Teigha.Core.OdRxClass desc() {
    // The class descriptor is wrapped with ownership false, so disposing the returned wrapper does
    // not release the descriptor.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgPersistStringsAsUtf8ClassInstance_desc(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    // Returns the runtime class of this instance as a non-owning wrapper.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgPersistStringsAsUtf8ClassInstance_isA(swigCPtr), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // The result is typed only as `OdRxObject` and is non-owning. Callers must cast it to the
    // protocol interface they asked for.
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TG_DbPINVOKE.OdDgPersistStringsAsUtf8ClassInstance_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static OdDgPersistStringsAsUtf8ClassInstance createObject() {
    Teigha.Core.MemoryTransaction __mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    OdDgPersistStringsAsUtf8ClassInstance ret;
    // Allocates a fresh native instance. Ownership is then split by the transaction rule used in
    // `cast`.
    IntPtr cPtr = TG_DbPINVOKE.OdDgPersistStringsAsUtf8ClassInstance_createObject();
    if (__mt != null) {
      __mt.AddObject((OdDgPersistStringsAsUtf8ClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgPersistStringsAsUtf8ClassInstance), cPtr, true));
      ret = (OdDgPersistStringsAsUtf8ClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgPersistStringsAsUtf8ClassInstance), cPtr, false);
    } else {
      ret = (OdDgPersistStringsAsUtf8ClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgPersistStringsAsUtf8ClassInstance), cPtr, true);
    }
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static OdDgECClassReference getDefaultClassReference() {
    // The returned class reference is wrapped with ownership true, so the caller's wrapper is
    // responsible for it.
    OdDgECClassReference ret = new OdDgECClassReference(TG_DbPINVOKE.OdDgPersistStringsAsUtf8ClassInstance_getDefaultClassReference(), true);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  protected static string getRealClassName(IntPtr ptr) {
    // Static and pointer-based, so the native class name can be looked up from a raw pointer
    // without an instance.
    string ret = TG_DbPINVOKE.OdDgPersistStringsAsUtf8ClassInstance_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
