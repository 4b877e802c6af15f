/*
 * Exposes a native block linear parameter, built on a two-point parameter, to managed code. Each
 * member passes the stored handle to a TD_DbPINVOKE entry point and rethrows any exception the
 * native side left pending. Instances come from createObject or cast, which register a wrapper
 * with the current MemoryTransaction when one is open. Besides DWG/DXF field filing, the class
 * reads and writes a distance name and description, an offset and a value set, and it forwards a
 * stretch matrix to native code.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Keeps the pointer it was given, while the base OdDbBlock2PtParameter holds the upcast pointer;
/// both refer to the same native object.
/// </summary>
public class OdDbBlockLinearParameter : OdDbBlock2PtParameter {
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// Hidden from editor browsing; the ownership flag is passed straight through to the base
  /// constructor.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbBlockLinearParameter(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbBlockLinearParameter_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Used when this object is an argument to another native call; null maps to IntPtr.Zero.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbBlockLinearParameter obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  
  public static OdDbBlockLinearParameter cast(Teigha.Core.OdRxObject pObj) {
    // The transaction is read before the native call. For example, inside an open transaction one
    // call yields two wrappers over one pointer: the transaction's is built with true and the
    // returned one with false. Outside a transaction there is a single wrapper, built with true.
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbBlockLinearParameter_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbBlockLinearParameter ret = null;
    if (mt != null)
    {
      mt.AddObject((IDisposable)((OdDbBlockLinearParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockLinearParameter ),cPtr,true)));
      ret = (OdDbBlockLinearParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockLinearParameter ),cPtr,false);
    }
    else
      ret = (OdDbBlockLinearParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockLinearParameter ),cPtr,true);
// Checked only after both wrappers exist, so on a native error the transaction may already hold
// its wrapper when the exception is thrown.
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  
  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( Teigha.Core.OdRxClass ), TD_DbPINVOKE.OdDbBlockLinearParameter_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( Teigha.Core.OdRxClass ), TD_DbPINVOKE.OdDbBlockLinearParameter_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( Teigha.Core.OdRxObject ), TD_DbPINVOKE.OdDbBlockLinearParameter_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same split as cast, over a newly created native parameter.
  /// </summary>
  public static OdDbBlockLinearParameter createObject() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbBlockLinearParameter_createObject();
    OdDbBlockLinearParameter ret = null;
    if (mt != null)
    {
      mt.AddObject((IDisposable)((OdDbBlockLinearParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockLinearParameter ),cPtr,true)));
      ret = (OdDbBlockLinearParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockLinearParameter ),cPtr,false);
    }
    else
      ret = (OdDbBlockLinearParameter)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockLinearParameter ),cPtr,true);
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The in-methods return the native status as OdResult. The out-methods return nothing, so only a
  /// thrown exception reports their failure.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbBlockLinearParameter_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockLinearParameter_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbBlockLinearParameter_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockLinearParameter_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public string distanceDescription() {
    // The text is marshalled into a new .NET string, which cannot be altered in place; changes go
    // through setDistanceDescription or setDistanceName.
    string ret = TD_DbPINVOKE.OdDbBlockLinearParameter_distanceDescription(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string distanceName() {
    string ret = TD_DbPINVOKE.OdDbBlockLinearParameter_distanceName(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double offset() {
    // Returned as a plain double read fresh from native code on every call.
    double ret = TD_DbPINVOKE.OdDbBlockLinearParameter_offset(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setDistanceDescription(string arg0) {
    // The string is handed to the P/Invoke layer for marshalling; nothing is checked on the
    // managed side, including null or empty text.
    TD_DbPINVOKE.OdDbBlockLinearParameter_setDistanceDescription(swigCPtr, arg0);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void setDistanceName(string arg0) {
    TD_DbPINVOKE.OdDbBlockLinearParameter_setDistanceName(swigCPtr, arg0);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void setOffset(double arg0) {
    // Any double is passed through unchanged, with no range check on the managed side.
    TD_DbPINVOKE.OdDbBlockLinearParameter_setOffset(swigCPtr, arg0);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void setValueSet(OdDbBlockParamValueSet arg0) {
    // Passes the value set by handle; a null argument reaches native code as IntPtr.Zero.
    TD_DbPINVOKE.OdDbBlockLinearParameter_setValueSet(swigCPtr, OdDbBlockParamValueSet.getCPtr(arg0));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public OdDbBlockParamValueSet valueSet() {
    // Wrapped with false and never added to a transaction, unlike the results of cast and
    // createObject.
    OdDbBlockParamValueSet ret = (OdDbBlockParamValueSet)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockParamValueSet ), TD_DbPINVOKE.OdDbBlockLinearParameter_valueSet(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void stretch(Teigha.Core.OdGeMatrix3d m) {
    // Only forwards the matrix handle; how the parameter's points change is decided on the native
    // side.
    TD_DbPINVOKE.OdDbBlockLinearParameter_stretch(swigCPtr, Teigha.Core.OdGeMatrix3d.getCPtr(m));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Static and pointer-based, so it can be called before any wrapper exists.
  /// </summary>
  protected static new string getRealClassName(global::System.IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbBlockLinearParameter_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// vb_offset calls this class's offset and is not virtual; vb_name, vb_historyCompression and
  /// vb_drawableType stay virtual and forward to inherited accessors.
  /// </summary>
  public new virtual string vb_name() {      
    return name();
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

  /// <summary>
  /// Kept non-virtual, so a derived class can hide it with new but cannot override it.
  /// </summary>
  public new double vb_offset() {      
    return offset();
  }

}

}
