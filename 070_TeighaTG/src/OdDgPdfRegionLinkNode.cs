/*
 * Exposes a native PDF-region link node to .NET. Each method forwards its call through
 * `TG_DbPINVOKE` using the native pointer held in `swigCPtr`. After the call, it checks
 * `SWIGPendingException` and rethrows any error raised on the native side. The node holds an
 * indexed list of `OdDgPdfRegionInfoItem` values that can be counted, read, replaced, appended and
 * deleted by index. `clone` and `isEqual` override the generic `OdDgLinkNode` contract.
 */
namespace Teigha.TG {

using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

public class OdDgPdfRegionLinkNode : OdDgFileLinkNode {
  /// <summary>
  /// Raw pointer to the native object of this exact type, as opposed to the upcast pointer handed
  /// to the base class.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  [EditorBrowsable(EditorBrowsableState.Never)]
  public OdDgPdfRegionLinkNode(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgPdfRegionLinkNode_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgPdfRegionLinkNode obj) {
    // A null wrapper maps to a `HandleRef` around `IntPtr.Zero`, so native calls receive a null
    // pointer instead of the managed code throwing.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

	/// <summary>
	/// Creates a new native node owned by this wrapper, then surfaces any native error raised
	/// during construction.
	/// </summary>
	public OdDgPdfRegionLinkNode() : this(TG_DbPINVOKE.new_OdDgPdfRegionLinkNode(), true) {
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override OdDgLinkNode.OdDgLinkNodeType getType() {
    int ret = TG_DbPINVOKE.OdDgPdfRegionLinkNode_getType(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return (OdDgLinkNode.OdDgLinkNodeType)ret;
  }

  public uint getPdfInfoItemCount() {
    uint ret = TG_DbPINVOKE.OdDgPdfRegionLinkNode_getPdfInfoItemCount(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public OdDgPdfRegionInfoItem getPdfInfoItem(uint uIndex) {
    // The returned item is wrapped with ownership set to true, so this wrapper is responsible for
    // the native item it receives. The pending-exception check runs only after the wrapper has
    // been built.
    OdDgPdfRegionInfoItem ret = new OdDgPdfRegionInfoItem(TG_DbPINVOKE.OdDgPdfRegionLinkNode_getPdfInfoItem(swigCPtr, uIndex), true);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setPdfInfoItem(uint uIndex, OdDgPdfRegionInfoItem item) {
    // A null `item` reaches the native side as a zero pointer through `getCPtr`.
    TG_DbPINVOKE.OdDgPdfRegionLinkNode_setPdfInfoItem(swigCPtr, uIndex, OdDgPdfRegionInfoItem.getCPtr(item));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void addPdfInfoItem(OdDgPdfRegionInfoItem item) {
    TG_DbPINVOKE.OdDgPdfRegionLinkNode_addPdfInfoItem(swigCPtr, OdDgPdfRegionInfoItem.getCPtr(item));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public void deletePdfInfoItem(uint uIndex) {
    TG_DbPINVOKE.OdDgPdfRegionLinkNode_deletePdfInfoItem(swigCPtr, uIndex);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool clone(ref OdDgLinkNode pRet) {
    // Starts from `pRet`'s current native handle, which is zero when `pRet` is null. The native
    // clone may replace it through the ref argument.
    IntPtr cPtr_pRet_odDgLinkNode = OdDgLinkNode.getCPtr(pRet).Handle;
    try {
      bool ret = TG_DbPINVOKE.OdDgPdfRegionLinkNode_clone(swigCPtr, ref cPtr_pRet_odDgLinkNode);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } finally {
      // Runs even when the clone throws, so `pRet` is always rebuilt from whatever pointer the
      // native call left.
      Teigha.Core.MemoryTransaction __mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      if (__mt != null) { 
        // Inside an active memory transaction, an owning wrapper is registered with the
        // transaction so that the transaction controls the clone's lifetime.
        __mt.AddObject(Teigha.Core.Helpers.odCreateObjectInternal<OdDgLinkNode>(typeof(OdDgLinkNode), cPtr_pRet_odDgLinkNode, true));
      }
      // `pRet` owns the pointer only when no transaction is active. Otherwise it gets a non-owning
      // view beside the transaction's owning one.
      pRet = Teigha.Core.Helpers.odCreateObjectInternal<OdDgLinkNode>(typeof(OdDgLinkNode), cPtr_pRet_odDgLinkNode, __mt == null);
    }
  }

  public override bool isEqual(OdDgLinkNode pObj) {
    bool ret = TG_DbPINVOKE.OdDgPdfRegionLinkNode_isEqual(swigCPtr, OdDgLinkNode.getCPtr(pObj));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  protected static string getRealClassName(IntPtr ptr) {
    // Works on a raw pointer rather than an instance, so it can be called before any wrapper
    // exists.
    string ret = TG_DbPINVOKE.OdDgPdfRegionLinkNode_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
