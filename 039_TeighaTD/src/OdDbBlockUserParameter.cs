/*
 * Wraps a native block user parameter object for .NET code. Each instance holds a handle to its
 * native pointer, and every method forwards to a TD_DbPINVOKE entry point, then rethrows any
 * exception the native side left pending before returning. The factories cast and createObject,
 * and the id getter assocVarId, decide who owns the returned native object by checking whether a
 * memory transaction is current. The filer methods pass the native int result codes back as
 * OdResult, and the vb_ methods forward to inherited accessors under other names.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

public class OdDbBlockUserParameter : OdDbBlock1PtParameter {
  /// <summary>
  /// Native pointer typed as this exact class, used by this class's own entry points. The base
  /// class stores the upcast pointer instead. HandleRef keeps this wrapper alive while a native
  /// call that uses it is running.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();
  
  /// <summary>
  /// cMemoryOwn goes to the base unchanged. The pointer is converted by the native upcast before
  /// the base stores it, while the unconverted value is kept in swigCPtr.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbBlockUserParameter(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbBlockUserParameter_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper yields a zero handle, so native code receives a null pointer rather than the
  /// call dereferencing null.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbBlockUserParameter obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// When a memory transaction is current, two wrappers are made over the same pointer. The one
  /// created with ownership true goes to the transaction, and the caller gets one created with
  /// ownership false, so the transaction governs the native object. With no transaction, the
  /// caller's wrapper is created with ownership true.
  /// </summary>
  public static OdDbBlockUserParameter cast(OdRxObject pObj) {
    Teigha.Core.MemoryTransaction memoryTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr soutCPtr = TD_DbPINVOKE.OdDbBlockUserParameter_cast(OdRxObject.getCPtr(pObj));
    OdDbBlockUserParameter ret = null;
    if (memoryTransaction != null)
    {
        memoryTransaction.AddObject((OdDbBlockUserParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockUserParameter), soutCPtr, true));
        ret = (OdDbBlockUserParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockUserParameter), soutCPtr, false);
    }
    else
        ret = (OdDbBlockUserParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockUserParameter), soutCPtr, true);
    // This check runs after wrapping, so if it throws, a wrapper may already have been handed to
    // the transaction.
    if (TD_DbPINVOKE.SWIGPendingException.Pending)
      throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The returned class descriptor is wrapped with ownership false, so this wrapper does not take
  /// ownership of it.
  /// </summary>
  public static OdRxClass desc() {
    OdRxClass ret = (OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdRxClass ), TD_DbPINVOKE.OdDbBlockUserParameter_desc(), false );
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override OdRxClass isA() {
    OdRxClass ret = (OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdRxClass ), TD_DbPINVOKE.OdDbBlockUserParameter_isA(swigCPtr), false );
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Whatever the native side returns for protocolClass is wrapped as a plain OdRxObject with
  /// ownership false.
  /// </summary>
  public override OdRxObject queryX(OdRxClass protocolClass) {
    OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdRxObject ), TD_DbPINVOKE.OdDbBlockUserParameter_queryX(swigCPtr, OdRxClass.getCPtr(protocolClass)), false );
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Applies the same transaction-based ownership choice as cast, starting from a newly created
  /// native object.
  /// </summary>
  public static OdDbBlockUserParameter createObject() {
    Teigha.Core.MemoryTransaction memoryTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr soutCPtr = TD_DbPINVOKE.OdDbBlockUserParameter_createObject();
    OdDbBlockUserParameter ret = null;
    if (memoryTransaction != null)
    {
        memoryTransaction.AddObject((OdDbBlockUserParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockUserParameter), soutCPtr, true));
        ret = (OdDbBlockUserParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockUserParameter), soutCPtr, false);
    }
    else
        ret = (OdDbBlockUserParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockUserParameter), soutCPtr, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native int is cast to OdResult without checking, so a code with no matching enum member
  /// still comes through as its bare number.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbBlockUserParameter_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// There is no result code on write; a failure can only surface through the pending-exception
  /// check.
  /// </summary>
  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockUserParameter_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbBlockUserParameter_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockUserParameter_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The id follows the same transaction ownership rule as the factories, but OdDbObjectId is built
  /// through its constructor rather than the class-resolving helper.
  /// </summary>
  public OdDbObjectId assocVarId() {
    Teigha.Core.MemoryTransaction memoryTransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr soutCPtr = TD_DbPINVOKE.OdDbBlockUserParameter_assocVarId(swigCPtr);
    OdDbObjectId ret = null;
    if (memoryTransaction != null)
    {
        memoryTransaction.AddObject((OdDbObjectId)new OdDbObjectId(soutCPtr, true));
        ret = new OdDbObjectId(soutCPtr, false);
    }
    else
        ret = new OdDbObjectId(soutCPtr, true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// A null id reaches native code as a zero pointer through getCPtr.
  /// </summary>
  public void setAssocVarId(OdDbObjectId id) {
    TD_DbPINVOKE.OdDbBlockUserParameter_setAssocVarId(swigCPtr, OdDbObjectId.getCPtr(id));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public string userVarName() {
    string ret = TD_DbPINVOKE.OdDbBlockUserParameter_userVarName(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Takes a raw pointer and is static, so a class name can be obtained from a pointer without a
  /// wrapper. The new modifier hides the base class method of the same name.
  /// </summary>
  protected static new string getRealClassName(IntPtr ptr)
  {
    string ret = TD_DbPINVOKE.OdDbBlockUserParameter_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Members carry explicit values 0 through 5, so each keeps its number if members are reordered.
  /// </summary>
  public enum UserParameterType {
    kDistance = 0,
    kArea = 1,
    kVolume = 2,
    kReal = 3,
    kAngle = 4,
    kString = 5
  }

  /// <summary>
  /// Each vb_ method only forwards to the inherited accessor. vb_nodeId is the only one that is not
  /// virtual.
  /// </summary>
  public virtual string vb_name() {
    return name();
  }

  public virtual OdDbBlockElement.HistoryCompression vb_historyCompression() {
    return historyCompression();
  }

  public uint vb_nodeId() {
    return nodeId();
  }

  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
    return drawableType();
  }

}

}
