/*
 * Wraps a native sequence-end entity for managed callers in the same way as the selection-set
 * iterator wrapper. Each member calls a TD_DbPINVOKE entry with swigCPtr, wraps or casts the
 * result, and rethrows any exception the native layer left pending. cast and createObject register
 * an owning wrapper with the current MemoryManager transaction when one exists and return a
 * non-owning one. Without a transaction they return the owning wrapper. DXF input and output,
 * erase and geometric extents are forwarded to native code. The vb_ members return or forward
 * inherited accessors under separate names.
 */
using System;
using System.Runtime.InteropServices;
using Teigha.Runtime;
using Teigha.Core;
using System.ComponentModel;

namespace Teigha.TD {

public class OdDbSequenceEnd : OdDbEntity {
  [EditorBrowsable(EditorBrowsableState.Never)]
  public OdDbSequenceEnd(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbSequenceEnd_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
  private HandleRef swigCPtr;
  private object locker = new object();

  [EditorBrowsable(EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbSequenceEnd obj) {
    // A null entity yields a HandleRef with IntPtr.Zero instead of throwing.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
  public static new OdDbSequenceEnd cast(OdRxObject pObj) 
  {
	MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr ret = TD_DbPINVOKE.OdDbSequenceEnd_cast(OdRxObject.getCPtr(pObj));
	OdDbSequenceEnd obj = null;
    if(mt != null)
    {
		// The transaction holds the wrapper created with the owning flag true; the caller receives
		// a second wrapper over the same pointer with the flag false.
		mt.AddObject((OdDbSequenceEnd)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSequenceEnd), ret, true, false, false));
	    obj = (OdDbSequenceEnd)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSequenceEnd), ret, false, false, false);
	}
    else
	    obj = (OdDbSequenceEnd)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSequenceEnd), ret, true, false, false);
    // Checked only after wrapping, so a native failure throws here and the wrapper is not
    // returned.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
}

  public static OdRxClass desc() {
    // The descriptor wrapper is created with the owning flag false and bypasses the transaction,
    // unlike cast and createObject.
    OdRxClass ret = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbSequenceEnd_desc(), false, false, false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override OdRxClass isA() {
	// Passes this instance's pointer, so the answer comes from the native object rather than the
	// static descriptor used by desc.
	OdRxClass ret = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbSequenceEnd_isA(swigCPtr), false, false, false);
			if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
  }

  public override OdRxObject queryX(OdRxClass protocolClass) {
	// The result is wrapped as the base OdRxObject type with the owning flag false.
	OdRxObject ret = Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxObject), TD_DbPINVOKE.OdDbSequenceEnd_queryX(swigCPtr, OdRxClass.getCPtr(protocolClass)), false, false, false);
			if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
  }

  public static OdDbSequenceEnd createObject() 
  {
	MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
	IntPtr ret = TD_DbPINVOKE.OdDbSequenceEnd_createObject();
	OdDbSequenceEnd obj = null;
    if(mt != null)
    {
		mt.AddObject((OdDbSequenceEnd)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSequenceEnd), ret, true, false, false));
	    obj = (OdDbSequenceEnd)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSequenceEnd), ret, false, false, false);
	}
    else
	    obj = (OdDbSequenceEnd)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSequenceEnd), ret, true, false, false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return obj;
}

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    // Returns nothing, so a native failure reaches the caller only through the pending exception
    // checked next.
    TD_DbPINVOKE.OdDbSequenceEnd_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override OdResult dxfIn(OdDbDxfFiler pFiler) {
	// The native integer is cast to OdResult without any range check, so whatever code the native
	// side returns passes through.
	OdResult ret = (OdResult)TD_DbPINVOKE.OdDbSequenceEnd_dxfIn(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
			if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
  }

  public virtual OdResult subGetGeomExtents(OdGeExtents3d extents) {
	// The caller's extents object is filled in place through its pointer, and the OdResult reports
	// the outcome; this method is declared virtual rather than override.
	OdResult ret = (OdResult)TD_DbPINVOKE.OdDbSequenceEnd_subGetGeomExtents(swigCPtr, OdGeExtents3d.getCPtr(extents));
			if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
  }

  public override OdResult subErase(bool erasing) {
	// erasing is passed unchanged to the native call, and its result code is returned as it
	// stands.
	OdResult ret = (OdResult)TD_DbPINVOKE.OdDbSequenceEnd_subErase(swigCPtr, erasing);
			if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
	return ret;
  }

  protected static new string getRealClassName(IntPtr ptr) {
        // Static with a raw pointer, so it can name the native class without a wrapper instance.
        string ret = TD_DbPINVOKE.OdDbSequenceEnd_getRealClassName(ptr);
        if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void vb_gripStatus(GripStat status) {
    // This and the following vb_ members add no logic and only forward to or return the inherited
    // accessor of the same name.
    gripStatus(status);
  }

  public Visibility vb_visibility() {
    return visibility();
  }

  public string vb_material() {
    return material();
  }

  public virtual CollisionType vb_collisionType() {
    return collisionType();
  }

  public string vb_linetype() {
    return linetype();
  }

  public LineWeight vb_lineWeight() {
    return lineWeight();
  }

  public virtual OdGiDrawable.DrawableType vb_drawableType() {
    return drawableType();
  }

}
}
