/*
 * Wraps a native association-point object that keeps an opaque block of binary data together with
 * an element id and a reference attachment id, all read and written through TG_DbPINVOKE on
 * swigCPtr. Objects enter .NET through cast, createObject or clone. Each checks for a current
 * memory transaction and, if one exists, registers an owning wrapper with it while returning a
 * non-owning one; with no transaction, the returned wrapper owns the native object. The getters
 * and setters overriding the base class route to this class's native entry points, and every
 * native call is followed by a rethrow of any pending SWIG exception.
 */
namespace Teigha.TG {

using System;
using System.Runtime.InteropServices;

public class OdDgUnknownAssociation : OdDgAssocPointRoot {
  /// <summary>
  /// Pointer to the native object at this class's level, separate from the upcast pointer the base
  /// class keeps.
  /// </summary>
  private HandleRef swigCPtr;
  private Object locker = new Object();

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDgUnknownAssociation(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgUnknownAssociation_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgUnknownAssociation obj) {
    // Null maps to a HandleRef over IntPtr.Zero, which native calls treat as a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static new OdDgUnknownAssociation cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TG_DbPINVOKE.OdDgUnknownAssociation_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDgUnknownAssociation that = null;
    // Example: with a transaction active, the owning wrapper built from retCPtr goes to the
    // transaction and a second, non-owning wrapper is returned. With none active, one owning
    // wrapper is returned.
    if(mt != null)
    {
      mt.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgUnknownAssociation), retCPtr, true) as OdDgUnknownAssociation);
      that = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgUnknownAssociation), retCPtr, false) as OdDgUnknownAssociation;
    }
    else
      that = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgUnknownAssociation), retCPtr, true) as OdDgUnknownAssociation;
    // Thrown only after wrapping, so a recorded native error still surfaces even though wrappers
    // were built.
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return that;
  }

  public static Teigha.Core.OdRxClass desc() {
    // Non-owning wrapper around the native class descriptor.
    Teigha.Core.OdRxClass ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgUnknownAssociation_desc(), false) as Teigha.Core.OdRxClass;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgUnknownAssociation_isA(swigCPtr), false) as Teigha.Core.OdRxClass;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // A null protocolClass is sent as IntPtr.Zero; the returned object is wrapped without
    // ownership.
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TG_DbPINVOKE.OdDgUnknownAssociation_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false) as Teigha.Core.OdRxObject;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  new public static OdDgUnknownAssociation createObject() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TG_DbPINVOKE.OdDgUnknownAssociation_createObject();
    OdDgUnknownAssociation that = null;
    // Same transaction-dependent ownership split as in cast.
    if(mt != null)
    {
      mt.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgUnknownAssociation), retCPtr, true) as OdDgUnknownAssociation);
      that = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgUnknownAssociation), retCPtr, false) as OdDgUnknownAssociation;
    }
    else
      that = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgUnknownAssociation), retCPtr, true) as OdDgUnknownAssociation;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return that;
  }

  public override OdDgAssocPointRoot.OdDgAssocPointRootType getType() {
    // The native int is cast to the root-type enum without checking that it is a defined member.
    OdDgAssocPointRoot.OdDgAssocPointRootType ret = (OdDgAssocPointRoot.OdDgAssocPointRootType)TG_DbPINVOKE.OdDgUnknownAssociation_getType(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Teigha.Core.OdBinaryData getData() {
    // Wrapped with ownership true, so the returned OdBinaryData wrapper is responsible for the
    // native data it was handed.
    Teigha.Core.OdBinaryData ret = new Teigha.Core.OdBinaryData(TG_DbPINVOKE.OdDgUnknownAssociation_getData(swigCPtr), true);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setData(Teigha.Core.OdBinaryData data) {
    // Only the native pointer of data is passed; a null argument becomes IntPtr.Zero through
    // getCPtr.
    TG_DbPINVOKE.OdDgUnknownAssociation_setData(swigCPtr, Teigha.Core.OdBinaryData.getCPtr(data));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override UInt64 getElementId() {
    // Overrides the base getter so the id is read through this class's own native entry point.
    UInt64 ret = TG_DbPINVOKE.OdDgUnknownAssociation_getElementId(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void setElementId(UInt64 uId) {
    // The 64-bit id is forwarded unchanged; no check is made here.
    TG_DbPINVOKE.OdDgUnknownAssociation_setElementId(swigCPtr, uId);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override UInt64 getRefAttachmentId() {
    UInt64 ret = TG_DbPINVOKE.OdDgUnknownAssociation_getRefAttachmentId(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void setRefAttachmentId(UInt64 uId) {
    // Forwarded unchanged, like the element id.
    TG_DbPINVOKE.OdDgUnknownAssociation_setRefAttachmentId(swigCPtr, uId);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdRxObject clone() {
    // Cloning follows the factory pattern, but the wrappers are typed as OdRxObject, so callers
    // must cast the result to reach this class's members.
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr retCPtr = TG_DbPINVOKE.OdDgUnknownAssociation_clone(swigCPtr);
    Teigha.Core.OdRxObject that = null;
    // With a transaction, the transaction owns the clone and the caller's wrapper does not;
    // otherwise the caller's wrapper owns it.
    if(mt != null)
    {
      mt.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), retCPtr, true) as Teigha.Core.OdRxObject);
      that = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), retCPtr, false) as Teigha.Core.OdRxObject;
    }
    else
      that = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), retCPtr, true) as Teigha.Core.OdRxObject;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return that;
  }

  protected static new String getRealClassName(IntPtr ptr){
    // Static and pointer-based, so the class name can be read without a wrapper instance.
    string ret = TG_DbPINVOKE.OdDgUnknownAssociation_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}

}
