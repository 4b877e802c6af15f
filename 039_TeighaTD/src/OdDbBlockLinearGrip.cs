/*
 * Wraps a native block linear grip in a managed class, and each member passes the stored native
 * handle to a matching TD_DbPINVOKE entry point. Instances come from createObject or cast. When a
 * MemoryTransaction is open, both of these register an extra wrapper with it. The filer overrides
 * read and write the grip's fields through DWG or DXF filers, and orientation/setOrientation carry
 * a 3D vector across the boundary. After every native call, an exception left pending by the
 * native side is rethrown, so a failure surfaces in the method that made the call.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Derives from OdDbBlockGrip; the base receives the pointer converted by the upcast entry point,
/// while this class keeps the pointer as given for its own entry points.
/// </summary>
public class OdDbBlockLinearGrip : OdDbBlockGrip {
  /// <summary>
  /// Native pointer for this wrapper; HandleRef keeps the wrapper reachable for as long as a
  /// P/Invoke call that uses it is running.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// Hidden from editor browsing. The base is built from the upcast pointer because a C++
  /// base-class view may sit at another address than the derived object; swigCPtr keeps the
  /// original.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbBlockLinearGrip(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbBlockLinearGrip_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null object gives a HandleRef over IntPtr.Zero, so native entry points receive a null
  /// pointer instead of the caller raising a NullReferenceException.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbBlockLinearGrip obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  
  public static OdDbBlockLinearGrip cast(Teigha.Core.OdRxObject pObj) {
    // With a transaction open, two wrappers are made over the same pointer: the one built with
    // true goes to the transaction, and the caller gets one built with false. Without a
    // transaction, the caller's wrapper is built with true.
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbBlockLinearGrip_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbBlockLinearGrip ret = null;
    if (mt != null)
    {
      mt.AddObject((IDisposable)((OdDbBlockLinearGrip)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockLinearGrip ),cPtr,true)));
      ret = (OdDbBlockLinearGrip)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockLinearGrip ),cPtr,false);
    }
    else
      ret = (OdDbBlockLinearGrip)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockLinearGrip ),cPtr,true);
// Runs after the wrapper is built, so an error raised by the native cast is thrown and the wrapper
// is never returned.
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  
  public static Teigha.Core.OdRxClass desc() {
    // Static call with no instance behind it; like isA, the descriptor is wrapped with false and
    // is not registered with any transaction.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( Teigha.Core.OdRxClass ), TD_DbPINVOKE.OdDbBlockLinearGrip_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( Teigha.Core.OdRxClass ), TD_DbPINVOKE.OdDbBlockLinearGrip_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // The result is wrapped as the general OdRxObject type with false, whatever protocol class was
    // asked for.
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( Teigha.Core.OdRxObject ), TD_DbPINVOKE.OdDbBlockLinearGrip_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same transaction split as cast, applied to a newly created native grip.
  /// </summary>
  public static OdDbBlockLinearGrip createObject() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbBlockLinearGrip_createObject();
    OdDbBlockLinearGrip ret = null;
    if (mt != null)
    {
      mt.AddObject((IDisposable)((OdDbBlockLinearGrip)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockLinearGrip ),cPtr,true)));
      ret = (OdDbBlockLinearGrip)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockLinearGrip ),cPtr,false);
    }
    else
      ret = (OdDbBlockLinearGrip)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockLinearGrip ),cPtr,true);
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    // The native status arrives as an int and is cast to OdResult; the pending-exception check
    // runs first, so a raised error takes precedence over the returned code.
    int ret = TD_DbPINVOKE.OdDbBlockLinearGrip_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockLinearGrip_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbBlockLinearGrip_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockLinearGrip_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public Teigha.Core.OdGeVector3d orientation() {
    // Unlike the class descriptors, the returned vector wrapper is built with true.
    Teigha.Core.OdGeVector3d ret = new Teigha.Core.OdGeVector3d(TD_DbPINVOKE.OdDbBlockLinearGrip_orientation(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setOrientation(Teigha.Core.OdGeVector3d arg0) {
    // The vector is passed by handle, so a null argument reaches native code as IntPtr.Zero
    // through getCPtr.
    TD_DbPINVOKE.OdDbBlockLinearGrip_setOrientation(swigCPtr, Teigha.Core.OdGeVector3d.getCPtr(arg0));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Takes a raw pointer rather than an instance and hides the base version with new.
  /// </summary>
  protected static new string getRealClassName(global::System.IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbBlockLinearGrip_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The vb_ members forward to plain accessors, most of them inherited, and hide same-named base
  /// members with new. vb_name, vb_historyCompression and vb_drawableType stay virtual, while
  /// vb_orientation, vb_location and vb_nodeId do not.
  /// </summary>
  public new virtual string vb_name() {      
    return name();
  }

  public new Teigha.Core.OdGeVector3d vb_orientation() {      
    return orientation();
  }

  public new Teigha.Core.OdGePoint3d vb_location() {      
    return location();
  }

  public new virtual OdDbBlockElement.HistoryCompression vb_historyCompression() {      
    return historyCompression();
  }

  public new uint vb_nodeId() {      
    return nodeId();
  }

  public new virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {      
    return drawableType();
  }

}

}
