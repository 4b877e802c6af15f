/*
 * Wraps a native file link node so managed code can read and change its name, file name, full
 * path, valid flag and relative-link flag, and can clone it or compare it with another node. Every
 * method passes the stored native pointer to the matching TG_DbPINVOKE entry point. It then checks
 * SWIGPendingException and rethrows any error the native side recorded during that call. Only
 * clone creates a new wrapper, and who owns it depends on whether a MemoryTransaction is current.
 */
using System;
using System.Runtime.InteropServices;
using Teigha.Core;

namespace Teigha.TG {

public class OdDgFileLinkNode : OdDgLinkNode {
  /// <summary>
  /// Pointer to the native object as this derived type. The base class keeps the upcast pointer, so
  /// the calls specific to this class use this one.
  /// </summary>
  private HandleRef swigCPtr;
  private Object locker = new Object();

  /// <summary>
  /// The base receives the pointer converted by OdDgFileLinkNode_SWIGUpcast, while this class keeps
  /// the unconverted pointer. cMemoryOwn tells the base whether this wrapper is responsible for the
  /// native object.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public OdDgFileLinkNode(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgFileLinkNode_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// For a null wrapper this returns a HandleRef to IntPtr.Zero, so native calls receive a null
  /// pointer rather than failing in managed code.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgFileLinkNode obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Creates a native node and passes true, so this wrapper owns it. The pending-exception check
  /// runs only after the wrapper has been built.
  /// </summary>
  public OdDgFileLinkNode() : this(TG_DbPINVOKE.new_OdDgFileLinkNode(), true) {
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override OdDgLinkNode.OdDgLinkNodeType getType() {
    // The native side returns an int that is cast straight to the enum, with no range check.
    OdDgLinkNode.OdDgLinkNodeType ret = (OdDgLinkNode.OdDgLinkNodeType)TG_DbPINVOKE.OdDgFileLinkNode_getType(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string getName() {
    string ret = TG_DbPINVOKE.OdDgFileLinkNode_getName(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void setName(string strName) {
    TG_DbPINVOKE.OdDgFileLinkNode_setName(swigCPtr, strName);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string getFileName() {
    string ret = TG_DbPINVOKE.OdDgFileLinkNode_getFileName(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setFileName(string strFileName) {
    TG_DbPINVOKE.OdDgFileLinkNode_setFileName(swigCPtr, strFileName);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string getFullPath() {
    string ret = TG_DbPINVOKE.OdDgFileLinkNode_getFullPath(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setFullPath(string strPath) {
    TG_DbPINVOKE.OdDgFileLinkNode_setFullPath(swigCPtr, strPath);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool getValidFlag() {
    bool ret = TG_DbPINVOKE.OdDgFileLinkNode_getValidFlag(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setValidFlag(bool bSet) {
    TG_DbPINVOKE.OdDgFileLinkNode_setValidFlag(swigCPtr, bSet);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool getRelativeFileLinkFlag() {
    bool ret = TG_DbPINVOKE.OdDgFileLinkNode_getRelativeFileLinkFlag(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setRelativeFileLinkFlag(bool bSet) {
    TG_DbPINVOKE.OdDgFileLinkNode_setRelativeFileLinkFlag(swigCPtr, bSet);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool clone(ref OdDgLinkNode pRet) {
    // pRet's current pointer, or zero when pRet is null, is passed by reference so the native
    // clone call can overwrite it with the new object.
    IntPtr p_pRet = OdDgLinkNode.getCPtr(pRet).Handle;
    try {
      bool ret = TG_DbPINVOKE.OdDgFileLinkNode_clone(swigCPtr, ref p_pRet);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } finally {
      // This block runs even when the call throws, so pRet is always replaced by a wrapper around
      // whatever p_pRet then holds. With a current transaction, an owning wrapper is registered
      // with the transaction and pRet gets a non-owning one. Without a transaction, pRet itself
      // owns the clone.
      MemoryTransaction mTrans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      if ((object)mTrans != null) {
        mTrans.AddObject((IDisposable)Teigha.Core.Helpers.odCreateObjectInternal<OdDgLinkNode>(typeof(OdDgLinkNode), p_pRet, true));
      }
      pRet = Teigha.Core.Helpers.odCreateObjectInternal<OdDgLinkNode>(typeof(OdDgLinkNode), p_pRet, (object)mTrans == null);
    }
  }

  public override bool isEqual(OdDgLinkNode pObj) {
    // A null pObj reaches the native comparison as a null pointer through getCPtr.
    bool ret = TG_DbPINVOKE.OdDgFileLinkNode_isEqual(swigCPtr, OdDgLinkNode.getCPtr(pObj));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  protected static string getRealClassName(IntPtr ptr) {
    string ret = TG_DbPINVOKE.OdDgFileLinkNode_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}

}
