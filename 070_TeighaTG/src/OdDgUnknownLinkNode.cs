/*
 * Wraps a native link node that holds a name, a handler name, a handler string and a valid flag,
 * each read and written through TG_DbPINVOKE on swigCPtr. Unlike the factory-based wrappers, a
 * parameterless constructor creates a new native node that this wrapper owns. clone writes its
 * result through a ref parameter: the native call may replace the pointer, and a finally block
 * always rewraps whatever pointer comes back. Every native call is followed by a rethrow of any
 * pending SWIG exception.
 */
namespace Teigha.TG {

using System;
using System.Runtime.InteropServices;

public class OdDgUnknownLinkNode : OdDgLinkNode {
  /// <summary>
  /// Native pointer typed for this class; the base keeps its own upcast copy.
  /// </summary>
  private HandleRef swigCPtr;
  private Object locker = new Object();

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDgUnknownLinkNode(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgUnknownLinkNode_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgUnknownLinkNode obj) {
    // A null wrapper becomes a HandleRef over IntPtr.Zero.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Creates a new native node and wraps it with ownership true; a native construction error is
  /// thrown from the body once the wrapper exists.
  /// </summary>
  public OdDgUnknownLinkNode() : this(TG_DbPINVOKE.new_OdDgUnknownLinkNode(), true) {
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override OdDgLinkNode.OdDgLinkNodeType getType() {
    // The native int is cast to the link-node type enum unchecked.
    OdDgLinkNode.OdDgLinkNodeType ret = (OdDgLinkNode.OdDgLinkNodeType)TG_DbPINVOKE.OdDgUnknownLinkNode_getType(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string getName() {
    string ret = TG_DbPINVOKE.OdDgUnknownLinkNode_getName(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void setName(string strName) {
    // The string is marshalled to the native side as given; nothing is validated here.
    TG_DbPINVOKE.OdDgUnknownLinkNode_setName(swigCPtr, strName);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public string getHandlerName() {
    string ret = TG_DbPINVOKE.OdDgUnknownLinkNode_getHandlerName(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setHandlerName(string strHandlerName) {
    TG_DbPINVOKE.OdDgUnknownLinkNode_setHandlerName(swigCPtr, strHandlerName);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public string getHandler() {
    string ret = TG_DbPINVOKE.OdDgUnknownLinkNode_getHandler(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setHandler(string strHandler) {
    TG_DbPINVOKE.OdDgUnknownLinkNode_setHandler(swigCPtr, strHandler);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool getValidFlag() {
    bool ret = TG_DbPINVOKE.OdDgUnknownLinkNode_getValidFlag(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setValidFlag(bool bSet) {
    // Declared without override, unlike getValidFlag, so it hides rather than overrides any base
    // setter of the same signature.
    TG_DbPINVOKE.OdDgUnknownLinkNode_setValidFlag(swigCPtr, bSet);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool clone(ref OdDgLinkNode pRet) {
    // Starts from pRet's current native pointer, or IntPtr.Zero if pRet is null; the native clone
    // may replace it through ref.
    IntPtr retPtr = OdDgLinkNode.getCPtr(pRet).Handle;
    try{
      bool ret = TG_DbPINVOKE.OdDgUnknownLinkNode_clone(swigCPtr, ref retPtr);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } finally {
      Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      if(mt != null)
      {
        mt.AddObject(Teigha.Core.Helpers.odCreateObjectInternal<OdDgLinkNode>(typeof(OdDgLinkNode), retPtr, true) as OdDgLinkNode);
      }
      pRet = Teigha.Core.Helpers.odCreateObjectInternal<OdDgLinkNode>(typeof(OdDgLinkNode), retPtr, mt == null);
    }
  }

  public override bool isEqual(OdDgLinkNode pObj) {
    // A null pObj is compared as IntPtr.Zero.
    bool ret = TG_DbPINVOKE.OdDgUnknownLinkNode_isEqual(swigCPtr, OdDgLinkNode.getCPtr(pObj));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  protected static new String getRealClassName(IntPtr ptr){
    // Static and pointer-based, needing no wrapper instance.
    string ret = TG_DbPINVOKE.OdDgUnknownLinkNode_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}

}
