/*
 * Wraps a native Boolean-operation history node so managed code can create one, cast to it, read
 * and set its operation type and two integer operands, and read or write it through DWG and DXF
 * filers. Each member forwards to a TD_DbPINVOKE entry point using the pointer held in swigCPtr.
 * After the native call it checks TD_DbPINVOKE.SWIGPendingException and rethrows any error the
 * native side recorded. The factory methods cast and createObject look at the current
 * MemoryTransaction to decide whether the returned wrapper or the transaction owns the native
 * object.
 */
namespace Teigha.TD {
using System;
using System.Runtime.InteropServices;

public class OdDbShBoolean : OdDbShHistoryNode {
  /// <summary>
  /// This class's own view of the native pointer. The base constructor receives the upcast pointer
  /// instead, so calls specific to this type must go through this field.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// Wraps an existing native pointer. It keeps the original pointer for this class and passes the
  /// upcast pointer and cMemoryOwn unchanged to the base constructor.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbShBoolean(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbShBoolean_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbShBoolean obj) {
    // A null wrapper maps to a zero handle, so it can still be passed to a native call as a null
    // pointer instead of failing here.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static OdDbShBoolean cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retPtr = TD_DbPINVOKE.OdDbShBoolean_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbShBoolean ret = null;
    // With an active transaction, two wrappers are built over the same pointer. The owning one
    // goes to tr.AddObject and a non-owning one is returned, so the transaction, not the caller,
    // holds the native lifetime. Without a transaction the returned wrapper is created as the
    // owner.
    if (tr != null) {
      tr.AddObject(((OdDbShBoolean)((OdDbShHistoryNode)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShBoolean), retPtr, true))));
      ret = ((OdDbShBoolean)((OdDbShHistoryNode)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShBoolean), retPtr, false)));
    } else {
      ret = ((OdDbShBoolean)((OdDbShHistoryNode)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShBoolean), retPtr, true)));
    }
    // This runs after the wrappers are built, so on a native failure ret is dropped and the stored
    // exception is thrown instead; the same check follows every native call in this class.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Class descriptors from desc and isA are wrapped as non-owning, unlike the objects returned by
  /// cast and createObject.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbShBoolean_desc(), false));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbShBoolean_isA(swigCPtr), false));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The queryX result is also non-owning and typed only as OdRxObject; reaching its concrete
  /// members needs a further cast.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbShBoolean_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Uses the same transaction-dependent ownership as cast, applied to a freshly created native
  /// node.
  /// </summary>
  public static OdDbShBoolean createObject() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retPtr = TD_DbPINVOKE.OdDbShBoolean_createObject();
    OdDbShBoolean ret = null;
    if (tr != null) {
      tr.AddObject(((OdDbShBoolean)((OdDbShHistoryNode)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShBoolean), retPtr, true))));
      ret = ((OdDbShBoolean)((OdDbShHistoryNode)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShBoolean), retPtr, false)));
    } else {
      ret = ((OdDbShBoolean)((OdDbShHistoryNode)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShBoolean), retPtr, true)));
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native status arrives as an int and is converted to OdResult with no range check, so
  /// whatever value the native side returns is passed through.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbShBoolean_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbShBoolean_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbShBoolean_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbShBoolean_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The operation travels as an int in both directions: it is converted to BoolOperType here and
  /// back to int in setOperation, which also returns the native status.
  /// </summary>
  public Teigha.Core.BoolOperType operation() {
    int ret = TD_DbPINVOKE.OdDbShBoolean_operation(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.BoolOperType)ret;
  }

  public Teigha.Core.OdResult setOperation(Teigha.Core.BoolOperType boolType) {
    int ret = TD_DbPINVOKE.OdDbShBoolean_setOperation(swigCPtr, (int)boolType);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// op1 and op2 reach the native node with no managed validation; the result tells whether the
  /// native side accepted them, and getOperand1 and getOperand2 read the stored values back.
  /// </summary>
  public Teigha.Core.OdResult connectOperands(int op1, int op2) {
    int ret = TD_DbPINVOKE.OdDbShBoolean_connectOperands(swigCPtr, op1, op2);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public int getOperand1() {
    int ret = TD_DbPINVOKE.OdDbShBoolean_getOperand1(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int getOperand2() {
    int ret = TD_DbPINVOKE.OdDbShBoolean_getOperand2(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static and taking a raw pointer, so the native class name can be read before any managed
  /// wrapper exists for that pointer.
  /// </summary>
  protected static string getRealClassName(System.IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbShBoolean_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Forwards to the inherited nodeId; vb_drawableType likewise forwards to drawableType and is
  /// virtual so subclasses may change it.
  /// </summary>
  public uint vb_nodeId() {
     return nodeId();
  }

  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
     return drawableType();
  }

}

}
