/*
 * Forwards modeler-geometry operations to native code: building from a stream into an array of
 * geometry objects, writing such an array to a stream, and initializing a B-rep builder. Every
 * operation returns the native status int cast to OdResult, so failures normally arrive as result
 * codes. Any pending native exception is rethrown before that result is returned. Instances come
 * from createObject or cast, and the ownership of their wrappers depends on whether MemoryManager
 * has a current transaction.
 */
namespace Teigha.TG {

using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

public class OdDgModelerGeometryCreator : Teigha.Core.OdRxObject {
  private HandleRef swigCPtr;

  private Object locker = new Object();

  /// <summary>
  /// The base class receives the upcast pointer and cMemoryOwn. swigCPtr keeps the pointer as
  /// given, for this type's calls.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public OdDgModelerGeometryCreator(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgModelerGeometryCreator_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgModelerGeometryCreator obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

/// <summary>
/// With a transaction, an owning wrapper is handed to the transaction and the caller receives a
/// non-owning wrapper over the same pointer. Without one, the caller's wrapper owns the pointer.
/// </summary>
public static OdDgModelerGeometryCreator cast(Teigha.Core.OdRxObject pObj) {
    var tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret_val = TG_DbPINVOKE.OdDgModelerGeometryCreator_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDgModelerGeometryCreator res = null;
    if (tr != null) {
        tr.AddObject(res = (OdDgModelerGeometryCreator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgModelerGeometryCreator), ret_val, true));
        res = (OdDgModelerGeometryCreator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgModelerGeometryCreator),ret_val, false);
    } else res = (OdDgModelerGeometryCreator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgModelerGeometryCreator),ret_val, true);
    // Wrapping happens before this check, so a wrapper exists, possibly registered with the
    // transaction, even when the exception is thrown.
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return res;
  }

  /// <summary>
  /// This static method returns a non-owning wrapper around the class descriptor; no instance
  /// handle is involved.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret_val = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgModelerGeometryCreator_desc(),false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret_val = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgModelerGeometryCreator_isA(swigCPtr),false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }

  /// <summary>
  /// The result is wrapped as a base OdRxObject without ownership, whatever protocol was requested.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret_val = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TG_DbPINVOKE.OdDgModelerGeometryCreator_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)),false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }

/// <summary>
/// This uses the same transaction-based ownership split as cast, applied to a freshly created
/// native object.
/// </summary>
public static OdDgModelerGeometryCreator createObject() {
    var tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret_val = TG_DbPINVOKE.OdDgModelerGeometryCreator_createObject();
    OdDgModelerGeometryCreator res = null;
    if (tr != null) {
        tr.AddObject(res = (OdDgModelerGeometryCreator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgModelerGeometryCreator), ret_val, true));
        res = (OdDgModelerGeometryCreator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgModelerGeometryCreator),ret_val, false);
    } else res = (OdDgModelerGeometryCreator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgModelerGeometryCreator),ret_val, true);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return res;
  }

  /// <summary>
  /// The three createModeler overloads call three separate native entry points instead of
  /// delegating to one another. Whatever the shorter forms use in place of pDb and bAcis is
  /// therefore decided natively.
  /// </summary>
  public virtual Teigha.Core.OdResult createModeler(OdDgModelerGeometryArray models, Teigha.Core.OdStreamBuf pStreamBuf, Teigha.Core.OdRxObject pDb, bool bAcis) {
    // The models array is passed as the raw IntPtr taken from its HandleRef, not as the HandleRef
    // itself.
    int ret_val = TG_DbPINVOKE.OdDgModelerGeometryCreator_createModeler__SWIG_0(swigCPtr, OdDgModelerGeometryArray.getCPtr(models).Handle, Teigha.Core.OdStreamBuf.getCPtr(pStreamBuf), Teigha.Core.OdRxObject.getCPtr(pDb), bAcis);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    // The int is cast without a range check. A code with no named OdResult member still converts,
    // so compare against the specific members you expect.
    return (Teigha.Core.OdResult)ret_val;
  }

  public virtual Teigha.Core.OdResult createModeler(OdDgModelerGeometryArray models, Teigha.Core.OdStreamBuf pStreamBuf, Teigha.Core.OdRxObject pDb) {
    int ret_val = TG_DbPINVOKE.OdDgModelerGeometryCreator_createModeler__SWIG_1(swigCPtr, OdDgModelerGeometryArray.getCPtr(models).Handle, Teigha.Core.OdStreamBuf.getCPtr(pStreamBuf), Teigha.Core.OdRxObject.getCPtr(pDb));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret_val;
  }

  public virtual Teigha.Core.OdResult createModeler(OdDgModelerGeometryArray models, Teigha.Core.OdStreamBuf pStreamBuf) {
    int ret_val = TG_DbPINVOKE.OdDgModelerGeometryCreator_createModeler__SWIG_2(swigCPtr, OdDgModelerGeometryArray.getCPtr(models).Handle, Teigha.Core.OdStreamBuf.getCPtr(pStreamBuf));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret_val;
  }

  /// <summary>
  /// typeVer is forwarded unchanged as a uint, and this code applies no range check to it.
  /// </summary>
  public virtual Teigha.Core.OdResult createStream(OdDgModelerGeometryArray models, Teigha.Core.OdStreamBuf pStreamBuf, uint typeVer) {
    int ret_val = TG_DbPINVOKE.OdDgModelerGeometryCreator_createStream(swigCPtr, OdDgModelerGeometryArray.getCPtr(models).Handle, Teigha.Core.OdStreamBuf.getCPtr(pStreamBuf), typeVer);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret_val;
  }

  /// <summary>
  /// brepType crosses the boundary as its int value, so any int stored in the enum is passed
  /// through.
  /// </summary>
  public virtual Teigha.Core.OdResult initBrepBuilder(Teigha.Core.OdBrepBuilder brepBuilder, Teigha.Core.BrepType brepType) {
    int ret_val = TG_DbPINVOKE.OdDgModelerGeometryCreator_initBrepBuilder(swigCPtr, Teigha.Core.OdBrepBuilder.getCPtr(brepBuilder), (int)brepType);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret_val;
  }

  /// <summary>
  /// This static method takes a raw pointer, so it can be used with only a native handle.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string ret_val = TG_DbPINVOKE.OdDgModelerGeometryCreator_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }
}

}
