/*
 * Lets managed code call a native protocol reactor that reports insertion points for a block.
 * getInsertionPoints passes a block table record, a block reference and two arrays to the native
 * side, and returns the native status. isA and queryX return wrappers that do not own their
 * results. This class offers no cast or createObject factory, so a wrapper is built only through
 * its constructor from an existing pointer.
 */
using System;
using System.Runtime.InteropServices;
using Teigha.Core;

namespace Teigha.TD {
  public class OdDbBlockInsertionPoints : OdRxProtocolReactor {
    private global::System.Runtime.InteropServices.HandleRef swigCPtr;
    private object locker = new object();

    /// <summary>
    /// Keeps cPtr for this class's own calls and gives the upcast pointer to OdRxProtocolReactor.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public OdDbBlockInsertionPoints(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbBlockInsertionPoints_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
    }

    /// <summary>
    /// Null maps to a zero pointer, so a null wrapper can still be passed into native calls.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public static global::System.Runtime.InteropServices.HandleRef getCPtr(OdDbBlockInsertionPoints obj) {
      return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
    }

    public override OdRxClass isA() {
      OdRxClass ret = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbBlockInsertionPoints_isA(swigCPtr), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override OdRxObject queryX(OdRxClass protocolClass) {
      OdRxObject ret = (OdRxObject)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxObject), TD_DbPINVOKE.OdDbBlockInsertionPoints_queryX(swigCPtr, OdRxClass.getCPtr(protocolClass)), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// insPts and alignmentDirections are passed as pointers to the caller's arrays, so the native
    /// call can write into them. The int status is cast to OdResult. Any null argument reaches the
    /// native side as a zero pointer through getCPtr.
    /// </summary>
    public virtual OdResult getInsertionPoints(OdDbBlockTableRecord pBlock, OdDbBlockReference pBlkRef, OdGePoint3dArray insPts, OdGeVector3dArray alignmentDirections) {
      int ret = TD_DbPINVOKE.OdDbBlockInsertionPoints_getInsertionPoints(swigCPtr, OdDbBlockTableRecord.getCPtr(pBlock), OdDbBlockReference.getCPtr(pBlkRef), OdGePoint3dArray.getCPtr(insPts), OdGeVector3dArray.getCPtr(alignmentDirections));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (OdResult)ret;
    }

    /// <summary>
    /// Reads the class name from a raw pointer and hides the inherited static version.
    /// </summary>
    new protected static string getRealClassName(global::System.IntPtr ptr) {
      string ret = TD_DbPINVOKE.OdDbBlockInsertionPoints_getRealClassName(ptr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
  }

}
