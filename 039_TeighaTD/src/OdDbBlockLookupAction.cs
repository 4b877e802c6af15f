/*
 * Wraps a native block lookup action, derived from OdDbBlockAction, in a managed class. Every
 * member forwards the stored handle to a TD_DbPINVOKE entry point and then rethrows any exception
 * the native side left pending. Objects are created or converted through createObject and cast,
 * which tie an extra wrapper to the open MemoryTransaction if there is one. Beyond DWG/DXF filing,
 * the class fills caller-supplied arrays with the lookup table and reports its row and column
 * counts.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// The base OdDbBlockAction is built from the upcast pointer, while swigCPtr holds the pointer this
/// class was constructed with.
/// </summary>
public class OdDbBlockLookupAction : OdDbBlockAction {
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// Hidden from editor browsing and meant for the wrapping helpers; the ownership flag goes
  /// unchanged to the base.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbBlockLookupAction(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbBlockLookupAction_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Returns a HandleRef over IntPtr.Zero for null, so a missing action reaches native code as a
  /// null pointer.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbBlockLookupAction obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  
  public static OdDbBlockLookupAction cast(Teigha.Core.OdRxObject pObj) {
    // With a transaction, the transaction keeps the wrapper built with true and the caller
    // receives a second one built with false over the same pointer. Without a transaction, the
    // caller's single wrapper is built with true.
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbBlockLookupAction_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbBlockLookupAction ret = null;
    if (mt != null)
    {
      mt.AddObject((IDisposable)((OdDbBlockLookupAction)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockLookupAction ),cPtr,true)));
      ret = (OdDbBlockLookupAction)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockLookupAction ),cPtr,false);
    }
    else
      ret = (OdDbBlockLookupAction)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockLookupAction ),cPtr,true);
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  
  public static Teigha.Core.OdRxClass desc() {
    // Needs no instance; the descriptor wrapper is built with false and not tracked by a
    // transaction.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( Teigha.Core.OdRxClass ), TD_DbPINVOKE.OdDbBlockLookupAction_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( Teigha.Core.OdRxClass ), TD_DbPINVOKE.OdDbBlockLookupAction_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( Teigha.Core.OdRxObject ), TD_DbPINVOKE.OdDbBlockLookupAction_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Mirrors cast, but the pointer comes from a new native object.
  /// </summary>
  public static OdDbBlockLookupAction createObject() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbBlockLookupAction_createObject();
    OdDbBlockLookupAction ret = null;
    if (mt != null)
    {
      mt.AddObject((IDisposable)((OdDbBlockLookupAction)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockLookupAction ),cPtr,true)));
      ret = (OdDbBlockLookupAction)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockLookupAction ),cPtr,false);
    }
    else
      ret = (OdDbBlockLookupAction)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof( OdDbBlockLookupAction ),cPtr,true);
if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The status comes back as an int cast to OdResult, and a pending native exception is thrown
  /// before it is returned.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbBlockLookupAction_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Returns nothing, so a failed write shows only as a thrown exception.
  /// </summary>
  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockLookupAction_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbBlockLookupAction_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbBlockLookupAction_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void getLookupTable(OdResBufArray arg0, SWIGTYPE_p_OdArrayT_void_p_t arg1) {
    // Returns nothing and fills the two caller-supplied arrays, whose handles are passed to native
    // code. The second is an opaque wrapper type with no members here, so it can only be handed
    // on.
    TD_DbPINVOKE.OdDbBlockLookupAction_getLookupTable(swigCPtr, OdResBufArray.getCPtr(arg0), SWIGTYPE_p_OdArrayT_void_p_t.getCPtr(arg1));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public uint numberOfInputColumns() {
    // Each count is a uint read from native code on every call and never cached, so it reflects
    // the table at the moment of the call.
    uint ret = TD_DbPINVOKE.OdDbBlockLookupAction_numberOfInputColumns(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint numberOfOutputColumns() {
    uint ret = TD_DbPINVOKE.OdDbBlockLookupAction_numberOfOutputColumns(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint numberOfColumns() {
    uint ret = TD_DbPINVOKE.OdDbBlockLookupAction_numberOfColumns(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Also read fresh each time; a table with no rows gives 0.
  /// </summary>
  public uint numberOfRows() {
    uint ret = TD_DbPINVOKE.OdDbBlockLookupAction_numberOfRows(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static and takes a raw pointer, hiding the base version with new.
  /// </summary>
  protected static new string getRealClassName(global::System.IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbBlockLookupAction_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// vb_name, vb_historyCompression and vb_drawableType forward to inherited accessors and stay
  /// virtual; vb_nodeId forwards to nodeId and is not virtual.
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

}

}
