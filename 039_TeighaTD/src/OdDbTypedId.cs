/*
 * Wraps a native typed object id, an OdDbObjectId paired with a Teigha.Core.ReferenceType. Each
 * native call goes through TD_DbPINVOKE, and any exception the native side left pending is
 * rethrown afterwards.
 */
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdDbTypedId : OdDbObjectId {
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// The base receives the pointer upcast to OdDbObjectId, while swigCPtr keeps the original
  /// pointer for this class's own calls; cMemoryOwn is passed to the base unchanged.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbTypedId(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbTypedId_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbTypedId obj) {
    // A null wrapper yields a zero pointer, so native calls get a null pointer instead of a .NET
    // NullReferenceException here.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The public constructors pass true, so the wrapper owns the native object just created.
  /// </summary>
  public OdDbTypedId(OdDbObjectId source, Teigha.Core.ReferenceType refType) : this(TD_DbPINVOKE.new_OdDbTypedId__SWIG_0(OdDbObjectId.getCPtr(source), (int)refType), true) {
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public OdDbTypedId(OdDbObjectId source) : this(TD_DbPINVOKE.new_OdDbTypedId__SWIG_1(OdDbObjectId.getCPtr(source)), true) {
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public OdDbTypedId() : this(TD_DbPINVOKE.new_OdDbTypedId__SWIG_2(), true) {
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public Teigha.Core.ReferenceType getRefType() {
    Teigha.Core.ReferenceType ret = (Teigha.Core.ReferenceType)TD_DbPINVOKE.OdDbTypedId_getRefType(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setRefType(Teigha.Core.ReferenceType refType) {
    TD_DbPINVOKE.OdDbTypedId_setRefType(swigCPtr, (int)refType);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public OdDbTypedId Assign(OdDbObjectId rhs) {
    // The returned wrapper is built with cMemoryOwn false, so it does not own the pointer that
    // OdDbTypedId_Assign returns.
    OdDbTypedId ret = new OdDbTypedId(TD_DbPINVOKE.OdDbTypedId_Assign(swigCPtr, OdDbObjectId.getCPtr(rhs)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}
} // namespace
