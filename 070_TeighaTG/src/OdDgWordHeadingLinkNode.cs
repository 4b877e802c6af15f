/*
 * Wraps a native link node that holds an indexed list of heading information items. Items can be
 * counted, fetched, replaced, appended and deleted by index, and every call goes through
 * TG_DbPINVOKE with a check for a pending native exception. clone lets the native side produce a
 * copy of the node into a caller reference, then rewraps the result under the current
 * memory-transaction rule.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace Teigha.TG {

/// <summary>
/// Stores its own pointer to the native node alongside the upcast pointer given to the file-link
/// base.
/// </summary>
public class OdDgWordHeadingLinkNode : OdDgFileLinkNode {
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// The base receives the upcast pointer and the ownership flag. This class keeps the unconverted
  /// pointer for its own calls.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDgWordHeadingLinkNode(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgWordHeadingLinkNode_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static new HandleRef getCPtr(OdDgWordHeadingLinkNode obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Creates a new native node and owns it.
  /// </summary>
  public OdDgWordHeadingLinkNode() : this(TG_DbPINVOKE.new_OdDgWordHeadingLinkNode(), true) {
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override OdDgLinkNode.OdDgLinkNodeType getType() {
    OdDgLinkNode.OdDgLinkNodeType ret = (OdDgLinkNode.OdDgLinkNodeType)TG_DbPINVOKE.OdDgWordHeadingLinkNode_getType(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint getInfoItemCount() {
    uint ret = TG_DbPINVOKE.OdDgWordHeadingLinkNode_getInfoItemCount(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDgWordHeadingInfoItem getInfoItem(uint uIndex) {
    // The returned wrapper is marked as owner of the pointer the native side returns, so disposing
    // it releases that native item.
    OdDgWordHeadingInfoItem ret = new OdDgWordHeadingInfoItem(TG_DbPINVOKE.OdDgWordHeadingLinkNode_getInfoItem(swigCPtr, uIndex), true);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setInfoItem(uint uIndex, OdDgWordHeadingInfoItem item) {
    // The item is passed as its raw handle, and a null item becomes a zero pointer through
    // getCPtr. Index handling is left to the native side.
    TG_DbPINVOKE.OdDgWordHeadingLinkNode_setInfoItem(swigCPtr, uIndex, OdDgWordHeadingInfoItem.getCPtr(item));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void addInfoItem(OdDgWordHeadingInfoItem item) {
    TG_DbPINVOKE.OdDgWordHeadingLinkNode_addInfoItem(swigCPtr, OdDgWordHeadingInfoItem.getCPtr(item));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void deleteInfoItem(uint uIndex) {
    TG_DbPINVOKE.OdDgWordHeadingLinkNode_deleteInfoItem(swigCPtr, uIndex);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// pRet's current pointer is passed by reference, so the native clone can replace it.
  /// </summary>
  public override bool clone(ref OdDgLinkNode pRet) {
    global::System.IntPtr pRet_in = OdDgLinkNode.getCPtr(pRet).Handle;
    try {
    bool ret = TG_DbPINVOKE.OdDgWordHeadingLinkNode_clone(swigCPtr, ref pRet_in);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
    } finally {
      global::Teigha.Core.MemoryTransaction tr1 = global::Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      // With a transaction, the transaction holds the owning wrapper and pRet gets a non-owning
      // one (tr1 == null is false). Without a transaction, pRet owns the pointer.
      if (tr1 != null)
      {
        tr1.AddObject(global::Teigha.Core.Helpers.odCreateObjectInternal<OdDgLinkNode>(typeof(global::Teigha.TG.OdDgLinkNode), pRet_in, true));
      }
      pRet = global::Teigha.Core.Helpers.odCreateObjectInternal<OdDgLinkNode>(typeof(global::Teigha.TG.OdDgLinkNode), pRet_in, tr1 == null);
    }
  }

  public override bool isEqual(OdDgLinkNode pObj) {
    // The comparison is done natively. A null pObj is sent as a zero pointer.
    bool ret = TG_DbPINVOKE.OdDgWordHeadingLinkNode_isEqual(swigCPtr, OdDgLinkNode.getCPtr(pObj));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  protected static new string getRealClassName(global::System.IntPtr ptr) {
    string ret = TG_DbPINVOKE.OdDgWordHeadingLinkNode_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}

#pragma warning restore 1591
