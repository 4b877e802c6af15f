/*
 * Wraps a native view-representation standard object and offers only the common wrapper surface:
 * construction from a native pointer, cast, class description, queryX and creation. Every member
 * calls a TD_DbPINVOKE entry point with the pointer kept in swigCPtr and rethrows any exception
 * the native side left pending. Under a current MemoryTransaction, cast and createObject give the
 * transaction an owning wrapper and return a non-owning one. Otherwise the returned wrapper owns
 * the native object.
 */
namespace Teigha.TD {
using System;
using System.Runtime.InteropServices;

public class OdDbViewRepStandard : OdDbObject {
  /// <summary>
  /// The base gets the pointer from OdDbViewRepStandard_SWIGUpcast, and swigCPtr keeps the original
  /// pointer for this class's own native calls.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbViewRepStandard(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbViewRepStandard_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbViewRepStandard obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// If pObj is null, getCPtr yields IntPtr.Zero, and that zero pointer goes to the native cast
  /// unchanged.
  /// </summary>
  public new static OdDbViewRepStandard cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction trans = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr tmpPtr = TD_DbPINVOKE.OdDbViewRepStandard_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbViewRepStandard ret = null;
    if (trans != null)
	{
	  trans.AddObject((OdDbViewRepStandard)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepStandard), tmpPtr, true));
	  ret = (OdDbViewRepStandard)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepStandard), tmpPtr, false);
	}
    else
	{
      ret = (OdDbViewRepStandard)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepStandard), tmpPtr, true);
	}
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewRepStandard_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewRepStandard_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The queried object is wrapped without ownership, so the result does not control the native
  /// object's lifetime.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbViewRepStandard_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// When a transaction exists, two wrappers share tmpPtr and only the one added to the transaction
  /// owns it.
  /// </summary>
  public new static OdDbViewRepStandard createObject() {
    Teigha.Core.MemoryTransaction trans = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr tmpPtr = TD_DbPINVOKE.OdDbViewRepStandard_createObject();
    OdDbViewRepStandard ret = null;
    if (trans != null)
	{
	  trans.AddObject((OdDbViewRepStandard)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepStandard), tmpPtr, true));
	  ret = (OdDbViewRepStandard)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepStandard), tmpPtr, false);
	}
    else
	{
      ret = (OdDbViewRepStandard)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewRepStandard), tmpPtr, true);
	}
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Reads the class name for a raw native pointer without needing a wrapper instance, which is why
  /// the method is static.
  /// </summary>
  protected static new string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbViewRepStandard_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Hides the inherited member and forwards to drawableType().
  /// </summary>
  public new virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {return drawableType();}

  private HandleRef swigCPtr;
  private new object locker = new object();
}
}
