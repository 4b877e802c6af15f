/*
 * Wraps a native motion-path database object so managed code can create it, cast to it, read and
 * set its camera path, target path and view-record ids, frame count, frame rate and
 * corner-deceleration flag, and file it in and out as DWG or DXF. Each member forwards to a
 * TD_DbPINVOKE entry point using the stored native pointer, then rethrows any exception the native
 * call left pending. Members that return new wrappers choose ownership by whether a MemoryManager
 * transaction is current. With a transaction, an owning wrapper is handed to it and a non-owning
 * one is returned; without one, the returned wrapper owns the native memory.
 */
namespace Teigha.TD {
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

/**
Interface class for MotionPath entities.
<group OdDb_Classes>
*/
public class OdDbMotionPath : OdDbObject {
  /// <summary>
  /// Native pointer for this class, kept apart from the base class's pointer because the base
  /// receives the upcast address; HandleRef ties it to this wrapper so the object is not collected
  /// while a native call is using it.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  [EditorBrowsable(EditorBrowsableState.Never)]
  public OdDbMotionPath(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbMotionPath_SWIGUpcast(cPtr), cMemoryOwn) {     
    swigCPtr = new HandleRef(this, cPtr);
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbMotionPath obj) {
    // A null wrapper maps to a zero handle, so native calls receive a null pointer instead of the
    // method throwing on obj.swigCPtr.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public static OdDbMotionPath cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbMotionPath_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbMotionPath ret = null;
    // With an active transaction, two wrappers share one pointer: the owning one goes to the
    // transaction, so release is tied to the transaction, and the caller gets a non-owning one.
    if(tr != null) {
      tr.AddObject(((OdDbMotionPath)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbMotionPath), cPtr, true)));
      ret = ((OdDbMotionPath)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbMotionPath), cPtr, false));
    } else {
      ret = ((OdDbMotionPath)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbMotionPath), cPtr, true));
    }
    // Checked only after the wrapper is built, so an error raised by the native cast still reaches
    // the caller as a managed exception instead of a silent result.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static Teigha.Core.OdRxClass desc() {
    // Class descriptors are wrapped with ownership false, so disposing the returned object does
    // not release the native descriptor.
    Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbMotionPath_desc(), false));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = ((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbMotionPath_isA(swigCPtr), false));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // The protocol class is passed by its native handle, and the result is wrapped without
    // ownership, as in isA.
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbMotionPath_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static OdDbMotionPath createObject() {
    // Follows the same transaction ownership rule as cast, applied to a newly created native
    // object.
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbMotionPath_createObject();
    OdDbMotionPath ret = null;
    if(tr != null) {
      tr.AddObject(((OdDbMotionPath)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbMotionPath), cPtr, true)));
      ret = ((OdDbMotionPath)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbMotionPath), cPtr, false));
    } else {
      ret = ((OdDbMotionPath)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbMotionPath), cPtr, true));
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setCameraPath(OdDbObjectId pathId) {
    TD_DbPINVOKE.OdDbMotionPath_setCameraPath(swigCPtr, OdDbObjectId.getCPtr(pathId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public OdDbObjectId cameraPath() {
    // Each call wraps the returned id in a new OdDbObjectId and applies the transaction ownership
    // rule used by createObject; targetPath and viewTableRecordId do the same.
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbMotionPath_cameraPath(swigCPtr);
    OdDbObjectId ret = null;
    if(tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    } else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setTargetPath(OdDbObjectId pathId) {
    TD_DbPINVOKE.OdDbMotionPath_setTargetPath(swigCPtr, OdDbObjectId.getCPtr(pathId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public OdDbObjectId targetPath() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbMotionPath_targetPath(swigCPtr);
    OdDbObjectId ret = null;
    if(tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    } else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setViewTableRecordId(OdDbObjectId viewId) {
    TD_DbPINVOKE.OdDbMotionPath_setViewTableRecordId(swigCPtr, OdDbObjectId.getCPtr(viewId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public OdDbObjectId viewTableRecordId() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TD_DbPINVOKE.OdDbMotionPath_viewTableRecordId(swigCPtr);
    OdDbObjectId ret = null;
    if(tr != null) {
      tr.AddObject(new OdDbObjectId(cPtr, true));
      ret = new OdDbObjectId(cPtr, false);
    } else {
      ret = new OdDbObjectId(cPtr, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setFrames(uint nFrames) {
    // The count passes through unchanged as an unsigned value; this wrapper applies no range
    // check, and setFrameRate behaves the same way.
    TD_DbPINVOKE.OdDbMotionPath_setFrames(swigCPtr, nFrames);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public uint frames() {
    uint ret = TD_DbPINVOKE.OdDbMotionPath_frames(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setFrameRate(uint nRate) {
    TD_DbPINVOKE.OdDbMotionPath_setFrameRate(swigCPtr, nRate);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public uint frameRate() {
    uint ret = TD_DbPINVOKE.OdDbMotionPath_frameRate(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setCornerDecel(bool bCornerDecel) {
    TD_DbPINVOKE.OdDbMotionPath_setCornerDecel(swigCPtr, bCornerDecel);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool cornerDecel() {
    bool ret = TD_DbPINVOKE.OdDbMotionPath_cornerDecel(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    // The native side returns a plain int status, which is cast to OdResult; the Out methods
    // return nothing, so their failures show up only through the pending-exception check.
    int ret = TD_DbPINVOKE.OdDbMotionPath_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbMotionPath_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbMotionPath_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbMotionPath_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  protected static string getRealClassName(IntPtr ptr) {
    // Static and takes a raw pointer rather than an instance, so it can be called without a
    // wrapper around that pointer.
    string ret = TD_DbPINVOKE.OdDbMotionPath_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Forwards to the inherited drawableType, exposing that result through a virtual member of this
  /// name that subclasses can override.
  /// </summary>
  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() { return drawableType(); }
}

}
