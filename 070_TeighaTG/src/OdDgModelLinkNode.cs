/*
 * Wraps a native model link node in a managed object. Each accessor passes this object's native
 * handle to a matching TG_DbPINVOKE entry point, then rethrows any exception the native call left
 * pending before it returns. The model type crosses the boundary as an int and is cast to or from
 * OdDgModelLinkNodeType, while the type name and the model name pass as strings. clone and isEqual
 * take other link nodes by their native handles. clone then rebuilds the caller's reference from
 * the handle the native call leaves behind.
 */
namespace Teigha.TG {

using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

public class OdDgModelLinkNode : OdDgFileLinkNode {
  private HandleRef swigCPtr;

  private Object locker = new Object();

  /// <summary>
  /// The pointer is upcast before the base class receives it along with cMemoryOwn. swigCPtr keeps
  /// the pointer exactly as received, and this type's own native calls use that copy.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public OdDgModelLinkNode(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgModelLinkNode_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper yields a zero handle, so callers can pass null without the wrapper being
  /// dereferenced.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgModelLinkNode obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public OdDgModelLinkNode() : this(TG_DbPINVOKE.new_OdDgModelLinkNode(), true) {
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override OdDgLinkNode.OdDgLinkNodeType getType() {
    OdDgLinkNode.OdDgLinkNodeType ret_val = (OdDgLinkNode.OdDgLinkNodeType)TG_DbPINVOKE.OdDgModelLinkNode_getType(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }

  public OdDgModelLinkNode.OdDgModelLinkNodeType getModelType() {
    // The int is cast without a range check. For example, 2 gives kSheetModel, but an unlisted
    // value such as 5 gives an enum value holding 5, so a switch over the result needs a default
    // case.
    OdDgModelLinkNode.OdDgModelLinkNodeType ret_val = (OdDgModelLinkNode.OdDgModelLinkNodeType)TG_DbPINVOKE.OdDgModelLinkNode_getModelType(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }

  public void setModelType(OdDgModelLinkNode.OdDgModelLinkNodeType uType) {
    // The enum goes over as its int value, so any int stored in uType is forwarded unchanged.
    TG_DbPINVOKE.OdDgModelLinkNode_setModelType(swigCPtr, (int)uType);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public string getModelTypeName() {
    string ret_val = TG_DbPINVOKE.OdDgModelLinkNode_getModelTypeName(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }

  public void setModelTypeName(string strModelTypeName) {
    TG_DbPINVOKE.OdDgModelLinkNode_setModelTypeName(swigCPtr, strModelTypeName);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public string getModelName() {
    string ret_val = TG_DbPINVOKE.OdDgModelLinkNode_getModelName(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }

  public void setModelName(string strModelName) {
    TG_DbPINVOKE.OdDgModelLinkNode_setModelName(swigCPtr, strModelName);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool clone(ref OdDgLinkNode pRet) {
    // The call starts from pRet's current handle, or from zero when pRet is null. The native call
    // may overwrite that handle through the ref parameter.
    global::System.IntPtr swigptrpRet = OdDgLinkNode.getCPtr(pRet).Handle;
    try
    {
    bool ret_val = TG_DbPINVOKE.OdDgModelLinkNode_clone(swigCPtr, ref swigptrpRet);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
    }finally {
    // This finally block runs even when the pending-exception check throws. In that case pRet is
    // still replaced by a new wrapper around whatever handle is in swigptrpRet.
    var tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // With an active transaction, an owning wrapper is registered with the transaction and pRet
    // gets a non-owning one. Without a transaction, pRet itself owns the handle.
    if (tr != null) tr.AddObject(Teigha.Core.Helpers.odCreateObjectInternal<OdDgLinkNode>(typeof(OdDgLinkNode),swigptrpRet,true));
    pRet = Teigha.Core.Helpers.odCreateObjectInternal<OdDgLinkNode>(typeof(OdDgLinkNode),swigptrpRet,tr==null?true:false);
    }
  }

  public override bool isEqual(OdDgLinkNode pObj) {
    // A null pObj is sent as a zero handle through OdDgLinkNode.getCPtr.
    bool ret_val = TG_DbPINVOKE.OdDgModelLinkNode_isEqual(swigCPtr, OdDgLinkNode.getCPtr(pObj));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }

  /// <summary>
  /// This static method takes a raw pointer instead of a wrapper, so it can be called with only a
  /// native handle.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string ret_val = TG_DbPINVOKE.OdDgModelLinkNode_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret_val;
  }

  public enum OdDgModelLinkNodeType {
    kUnknownModel = 0,
    kDesignModel = 1,
    kSheetModel = 2
  }

}

}
