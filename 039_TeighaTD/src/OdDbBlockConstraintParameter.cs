/*
 * Wraps a native block constraint parameter, derived on the managed side from
 * OdDbBlock2PtParameter. Each member goes to TD_DbPINVOKE with the stored handle and then rethrows
 * any exception native code queued. cast and createObject use the current memory transaction to
 * choose which wrapper over the pointer gets the ownership flag. On top of the filer overrides, it
 * gets and sets one object id through dependency and setDependency, and the getter uses the same
 * transaction handling to wrap the id it returns.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdDbBlockConstraintParameter : OdDbBlock2PtParameter {
  /// <summary>
  /// Unconverted pointer to the native parameter, used by every instance call in this class; the
  /// base classes hold their own converted form.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();
  
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbBlockConstraintParameter(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbBlockConstraintParameter_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static new HandleRef getCPtr(OdDbBlockConstraintParameter obj) {
    // Maps a null wrapper to a zero pointer, so native calls see a null object.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static new OdDbBlockConstraintParameter cast(Teigha.Core.OdRxObject pObj) {
    // When a transaction is current, the wrapper built with true is added to it and a second
    // wrapper built with false over the same pointer is returned. When none is current, the
    // returned wrapper itself is built with true.
    Teigha.Core.MemoryTransaction temp = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbBlockConstraintParameter_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbBlockConstraintParameter ret = null;
    if(temp != null) {
      temp.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockConstraintParameter), cPtr, true) as OdDbBlockConstraintParameter);
      ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockConstraintParameter), cPtr, false) as OdDbBlockConstraintParameter;
    } else {
      ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockConstraintParameter), cPtr, true) as OdDbBlockConstraintParameter;
    }
    // By this point the wrappers already exist, so a rethrown exception may leave one held by the
    // transaction.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static new Teigha.Core.OdRxClass desc() {
    // The descriptor is wrapped with false and is not registered with any transaction.
    Teigha.Core.OdRxClass ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbBlockConstraintParameter_desc(), false) as Teigha.Core.OdRxClass;
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbBlockConstraintParameter_isA(swigCPtr), false) as Teigha.Core.OdRxClass;
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // The result is typed as OdRxObject regardless of protocolClass and is wrapped with false.
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbBlockConstraintParameter_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false) as Teigha.Core.OdRxObject;
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static OdDbBlockConstraintParameter createObject() {
    Teigha.Core.MemoryTransaction temp = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // Same transaction split as cast, over a pointer to a newly created native parameter.
    IntPtr cPtr = TD_DbPINVOKE.OdDbBlockConstraintParameter_createObject();
    OdDbBlockConstraintParameter ret = null;
    if(temp != null) {
      temp.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockConstraintParameter), cPtr, true) as OdDbBlockConstraintParameter);
      ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockConstraintParameter), cPtr, false) as OdDbBlockConstraintParameter;
    } else {
      ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockConstraintParameter), cPtr, true) as OdDbBlockConstraintParameter;
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    // Native status comes back as int and is cast to OdResult unchanged.
    int ret = TD_DbPINVOKE.OdDbBlockConstraintParameter_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockConstraintParameter_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbBlockConstraintParameter_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockConstraintParameter_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public OdDbObjectId dependency() {
    // The id is wrapped with OdDbObjectId's constructor instead of the object factory used by
    // cast, but the split is the same: with a transaction, the wrapper built with true goes to the
    // transaction and the caller gets one built with false.
    Teigha.Core.MemoryTransaction temp = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbBlockConstraintParameter_dependency(swigCPtr);
    OdDbObjectId ret = null;
    if(temp != null) {
      temp.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    } else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setDependency(OdDbObjectId id) {
    // Only the id's native pointer is passed; failures surface through the pending-exception
    // check, since nothing is returned.
    TD_DbPINVOKE.OdDbBlockConstraintParameter_setDependency(swigCPtr, OdDbObjectId.getCPtr(id));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Static over a raw pointer so it needs no wrapper; new hides the base version only for calls
  /// through this type.
  /// </summary>
  protected static new string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbBlockConstraintParameter_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// These forward to inherited members and return their values unchanged.
  /// </summary>
  public virtual string vb_name() {
    return name();
  }

  public virtual OdDbBlockElement.HistoryCompression vb_historyCompression() {
    return historyCompression();
  }

  /// <summary>
  /// Declared without virtual, unlike the other vb_ members, so a subclass can only hide it, not
  /// override it.
  /// </summary>
  public uint vb_nodeId() {
    return nodeId();
  }

  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
    return drawableType();
  }

}
}
