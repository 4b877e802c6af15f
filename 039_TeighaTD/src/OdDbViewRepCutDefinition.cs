/*
 * Wraps a native view-representation cut definition as a .NET class derived from OdDbObject, and
 * every method forwards to TD_DbPINVOKE. The wrapper keeps its own native pointer in swigCPtr,
 * while the base class holds the upcast one. Methods that return a new wrapper split ownership
 * through the current MemoryTransaction when one is open. After each native call, a check rethrows
 * any exception the native side left pending.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdDbViewRepCutDefinition : OdDbObject {
  /// <summary>
  /// Pointer to the native object as this class sees it. HandleRef keeps this wrapper reachable for
  /// the garbage collector while a native call that uses it is running.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbViewRepCutDefinition(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbViewRepCutDefinition_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbViewRepCutDefinition obj) {
    // A null wrapper maps to a zero pointer, so native code receives a null object and no .NET
    // exception is raised here.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static OdDbViewRepCutDefinition cast(Teigha.Core.OdRxObject pObj) {
    global::Teigha.Core.MemoryTransaction memoryTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbViewRepCutDefinition_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbViewRepCutDefinition ret;
    // With an open transaction, the transaction gets an owning wrapper and the caller gets a
    // non-owning wrapper over the same pointer, so the native object is released with the
    // transaction. Without a transaction, the returned wrapper owns it.
    if (memoryTransaction != null)
    {
      memoryTransaction.AddObject((IDisposable)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepCutDefinition), cPtr, true));
      ret = (OdDbViewRepCutDefinition)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepCutDefinition), cPtr, false);
    }
    else
      ret = (OdDbViewRepCutDefinition)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepCutDefinition), cPtr, true);
    // The native call stores any error as a pending exception. This check must follow the call and
    // come before the return, so the failure surfaces to the caller here.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public new static Teigha.Core.OdRxClass desc() {
    // The class descriptor wrapper is created non-owning, so disposing it leaves the native
    // descriptor in place.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewRepCutDefinition_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewRepCutDefinition_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = (Teigha.Core.OdRxObject)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbViewRepCutDefinition_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public new static OdDbViewRepCutDefinition createObject() {
    global::Teigha.Core.MemoryTransaction memoryTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // Applies the same ownership split as cast to a newly created native object.
    IntPtr cPtr = TD_DbPINVOKE.OdDbViewRepCutDefinition_createObject();
    OdDbViewRepCutDefinition ret;
    if (memoryTransaction != null)
    {
      memoryTransaction.AddObject((IDisposable)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepCutDefinition), cPtr, true));
      ret = (OdDbViewRepCutDefinition)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepCutDefinition), cPtr, false);
    }
    else
      ret = (OdDbViewRepCutDefinition)global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepCutDefinition), cPtr, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The new modifier hides the base version, so a call through this type uses this class's native
  /// lookup for the pointer it is given.
  /// </summary>
  protected new static string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbViewRepCutDefinition_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Forwards to the inherited drawableType so callers can reach it through a virtual member.
  /// </summary>
  public virtual global::Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
    return drawableType();
  }

}

}
