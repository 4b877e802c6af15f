/*
 * Wraps a native sheet protocol extension whose three draw methods work on a sheet model. Each
 * draw call forwards the model, the world-draw context and one point by native handle, and returns
 * the native bool result. Objects come from createObject or cast, and ownership of their wrappers
 * follows MemoryManager's current transaction. desc, isA and queryX return non-owning wrappers.
 * After each native call, any pending exception is rethrown before a result reaches the caller.
 */
namespace Teigha.TG {

using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

public class OdDgModelSheetPE : Teigha.Core.OdRxObject {
  private HandleRef swigCPtr;

  private Object locker = new Object();

  /// <summary>
  /// cMemoryOwn goes to the base class together with the upcast pointer. swigCPtr keeps the pointer
  /// as received, and the draw calls use that copy.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public OdDgModelSheetPE(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgModelSheetPE_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null argument gives a zero handle instead of a dereference.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgModelSheetPE obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

/// <summary>
/// When a transaction is active, the transaction owns the native pointer through a wrapper it
/// receives, and the caller's copy is non-owning. Otherwise the caller's wrapper owns the pointer.
/// </summary>
public static OdDgModelSheetPE cast(Teigha.Core.OdRxObject pObj) {
    var tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret_val = TG_DbPINVOKE.OdDgModelSheetPE_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDgModelSheetPE res = null;
    if (tr != null) {
        tr.AddObject(res = (OdDgModelSheetPE)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgModelSheetPE), ret_val, true));
        res = (OdDgModelSheetPE)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgModelSheetPE),ret_val, false);
    } else res = (OdDgModelSheetPE)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgModelSheetPE),ret_val, true);
    // By this point the wrapper has already been created, and possibly registered with the
    // transaction, even if the exception below is thrown.
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return res;
  }

  /// <summary>
  /// This static method describes the class itself rather than an instance, so no handle is passed.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret_val = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgModelSheetPE_desc(),false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret_val = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgModelSheetPE_isA(swigCPtr),false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }

  /// <summary>
  /// The returned object is a non-owning OdRxObject. To use it as the requested protocol, convert
  /// it, for example with that type's cast.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret_val = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TG_DbPINVOKE.OdDgModelSheetPE_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)),false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }

/// <summary>
/// This follows the same transaction rules as cast, but for a newly created native object.
/// </summary>
public static OdDgModelSheetPE createObject() {
    var tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ret_val = TG_DbPINVOKE.OdDgModelSheetPE_createObject();
    OdDgModelSheetPE res = null;
    if (tr != null) {
        tr.AddObject(res = (OdDgModelSheetPE)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgModelSheetPE), ret_val, true));
        res = (OdDgModelSheetPE)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgModelSheetPE),ret_val, false);
    } else res = (OdDgModelSheetPE)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgModelSheetPE),ret_val, true);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return res;
  }

  /// <summary>
  /// points is a single OdGePoint3d passed by handle, not an array. drawPaper, drawBorder and
  /// drawMargins share this signature and differ only in the native entry point they call.
  /// </summary>
  public virtual bool drawPaper(OdDgModel pThis, Teigha.Core.OdGiWorldDraw pWd, Teigha.Core.OdGePoint3d points) {
    bool ret_val = TG_DbPINVOKE.OdDgModelSheetPE_drawPaper(swigCPtr, OdDgModel.getCPtr(pThis), Teigha.Core.OdGiWorldDraw.getCPtr(pWd), Teigha.Core.OdGePoint3d.getCPtr(points));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }

  public virtual bool drawBorder(OdDgModel pThis, Teigha.Core.OdGiWorldDraw pWd, Teigha.Core.OdGePoint3d points) {
    bool ret_val = TG_DbPINVOKE.OdDgModelSheetPE_drawBorder(swigCPtr, OdDgModel.getCPtr(pThis), Teigha.Core.OdGiWorldDraw.getCPtr(pWd), Teigha.Core.OdGePoint3d.getCPtr(points));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }

  /// <summary>
  /// The method is virtual, and an override that does not call base skips the native drawing.
  /// </summary>
  public virtual bool drawMargins(OdDgModel pThis, Teigha.Core.OdGiWorldDraw pWd, Teigha.Core.OdGePoint3d points) {
    bool ret_val = TG_DbPINVOKE.OdDgModelSheetPE_drawMargins(swigCPtr, OdDgModel.getCPtr(pThis), Teigha.Core.OdGiWorldDraw.getCPtr(pWd), Teigha.Core.OdGePoint3d.getCPtr(points));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }

  /// <summary>
  /// This static method works from a raw pointer, so no wrapper is needed.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string ret_val = TG_DbPINVOKE.OdDgModelSheetPE_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }
}

}
