/*
 * Wraps a native link node that describes a region by its kind, a kind name and a region name. The
 * kind uses the same unknown, bookmark or heading enum as the heading info items. Accessors
 * forward to TG_DbPINVOKE and rethrow pending native exceptions. clone and isEqual follow the same
 * pattern as the heading link node. The native side fills the clone target by reference, and the
 * target is rewrapped with transaction-dependent ownership.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace Teigha.TG {

/// <summary>
/// Keeps a pointer to the exact native type next to the upcast pointer stored by the file-link
/// base.
/// </summary>
public class OdDgWordRegionLinkNode : OdDgFileLinkNode {
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// The native upcast gives the base its view of the object. The original pointer is kept here for
  /// calls specific to this class.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDgWordRegionLinkNode(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgWordRegionLinkNode_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static new HandleRef getCPtr(OdDgWordRegionLinkNode obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Allocates a native region node and takes ownership of it.
  /// </summary>
  public OdDgWordRegionLinkNode() : this(TG_DbPINVOKE.new_OdDgWordRegionLinkNode(), true) {
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override OdDgLinkNode.OdDgLinkNodeType getType() {
    OdDgLinkNode.OdDgLinkNodeType ret = (OdDgLinkNode.OdDgLinkNodeType)TG_DbPINVOKE.OdDgWordRegionLinkNode_getType(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDgWordHeadingInfoItem.OdDgWordHeadingItemType getRegionType() {
    // The region kind reuses the heading info item enum, so 1 means bookmark and 2 means heading.
    // The int is cast unchecked.
    OdDgWordHeadingInfoItem.OdDgWordHeadingItemType ret = (OdDgWordHeadingInfoItem.OdDgWordHeadingItemType)TG_DbPINVOKE.OdDgWordRegionLinkNode_getRegionType(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setRegionType(OdDgWordHeadingInfoItem.OdDgWordHeadingItemType uType) {
    // The enum is converted to its int value before crossing to the native side.
    TG_DbPINVOKE.OdDgWordRegionLinkNode_setRegionType(swigCPtr, (int)uType);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public string getRegionTypeName() {
    string ret = TG_DbPINVOKE.OdDgWordRegionLinkNode_getRegionTypeName(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setRegionTypeName(string strRegionTypeName) {
    // The string is marshalled to the native call as given.
    TG_DbPINVOKE.OdDgWordRegionLinkNode_setRegionTypeName(swigCPtr, strRegionTypeName);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public string getRegionName() {
    string ret = TG_DbPINVOKE.OdDgWordRegionLinkNode_getRegionName(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setRegionName(string strRegionName) {
    TG_DbPINVOKE.OdDgWordRegionLinkNode_setRegionName(swigCPtr, strRegionName);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The current pointer inside pRet goes in by reference and may come back replaced by the native
  /// clone.
  /// </summary>
  public override bool clone(ref OdDgLinkNode pRet) {
    global::System.IntPtr pRet_in = OdDgLinkNode.getCPtr(pRet).Handle;
    try {
    bool ret = TG_DbPINVOKE.OdDgWordRegionLinkNode_clone(swigCPtr, ref pRet_in);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
    } finally {
      global::Teigha.Core.MemoryTransaction tr1 = global::Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      if (tr1 != null)
      {
        tr1.AddObject(global::Teigha.Core.Helpers.odCreateObjectInternal<OdDgLinkNode>(typeof(global::Teigha.TG.OdDgLinkNode), pRet_in, true));
      }
      // Ownership goes to pRet only when no transaction is active. Otherwise the wrapper added to
      // the transaction owns the pointer.
      pRet = global::Teigha.Core.Helpers.odCreateObjectInternal<OdDgLinkNode>(typeof(global::Teigha.TG.OdDgLinkNode), pRet_in, tr1 == null);
    }
  }

  public override bool isEqual(OdDgLinkNode pObj) {
    // Equality is decided by the native implementation. A null argument is passed as a zero
    // pointer.
    bool ret = TG_DbPINVOKE.OdDgWordRegionLinkNode_isEqual(swigCPtr, OdDgLinkNode.getCPtr(pObj));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  protected static new string getRealClassName(global::System.IntPtr ptr) {
    // Returns the native runtime class name for ptr, which may name a more derived type.
    string ret = TG_DbPINVOKE.OdDgWordRegionLinkNode_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}

#pragma warning restore 1591
