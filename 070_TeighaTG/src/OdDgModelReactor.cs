/*
 * Exposes a native model reactor to managed code and adds one notification,
 * giContextLinkedDataModified, to the element reactor it derives from. Instances come from
 * createObject or cast. Both wrap the returned pointer according to whether MemoryManager has a
 * current transaction. desc, isA and queryX wrap descriptor and protocol objects without taking
 * ownership. Every method rethrows any exception the native call left pending.
 */
namespace Teigha.TG {

using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

public class OdDgModelReactor : OdDgElementReactor {
  private HandleRef swigCPtr;

  private Object locker = new Object();

  /// <summary>
  /// The base class receives the upcast pointer together with cMemoryOwn. swigCPtr holds the
  /// pointer as given for this type's calls.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public OdDgModelReactor(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgModelReactor_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgModelReactor obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

/// <summary>
/// With a transaction, two wrappers are made over the same pointer: the transaction gets the owning
/// one and the caller gets a non-owning one. Without a transaction, the single returned wrapper
/// owns the pointer.
/// </summary>
public static OdDgModelReactor cast(Teigha.Core.OdRxObject pObj) {
    var tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret_val = TG_DbPINVOKE.OdDgModelReactor_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDgModelReactor res = null;
    if (tr != null) {
        tr.AddObject(res = (OdDgModelReactor)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgModelReactor), ret_val, true));
        res = (OdDgModelReactor)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgModelReactor),ret_val, false);
    } else res = (OdDgModelReactor)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgModelReactor),ret_val, true);
    // The pending check comes after wrapping. So when a native call fails, a wrapper already
    // exists, and may already be registered with the transaction, by the time the exception is
    // thrown.
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return res;
  }

  public static Teigha.Core.OdRxClass desc() {
    // The false flag means the returned class descriptor wrapper does not own its native object.
    Teigha.Core.OdRxClass ret_val = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgModelReactor_desc(),false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret_val = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgModelReactor_isA(swigCPtr),false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // The result is wrapped as a plain OdRxObject without ownership. It needs converting to use it
    // as a specific protocol type.
    Teigha.Core.OdRxObject ret_val = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TG_DbPINVOKE.OdDgModelReactor_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)),false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }

/// <summary>
/// This uses the same two-wrapper transaction handling as cast, applied to a newly created native
/// reactor.
/// </summary>
public static OdDgModelReactor createObject() {
    var tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret_val = TG_DbPINVOKE.OdDgModelReactor_createObject();
    OdDgModelReactor res = null;
    if (tr != null) {
        tr.AddObject(res = (OdDgModelReactor)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgModelReactor), ret_val, true));
        res = (OdDgModelReactor)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgModelReactor),ret_val, false);
    } else res = (OdDgModelReactor)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgModelReactor),ret_val, true);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return res;
  }

  /// <summary>
  /// The method is virtual, but its body only forwards to native code. A managed override replaces
  /// that native call unless the override calls base.
  /// </summary>
  public virtual void giContextLinkedDataModified(OdDgElement pModel) {
    TG_DbPINVOKE.OdDgModelReactor_giContextLinkedDataModified(swigCPtr, OdDgElement.getCPtr(pModel));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// This static method takes a raw pointer, so it works from a native handle alone.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string ret_val = TG_DbPINVOKE.OdDgModelReactor_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }
}

}
