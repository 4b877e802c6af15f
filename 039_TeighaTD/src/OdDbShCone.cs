/*
 * Wraps a native cone shape-history primitive for managed code. Each method calls the matching
 * TD_DbPINVOKE entry point with the stored native pointer, then rethrows any exception the native
 * side left pending. Instances come from cast or createObject, which decide who owns the native
 * object based on whether a MemoryTransaction is current. The radius getters and setters pass
 * doubles straight through, with setters returning the native OdResult. The DWG and DXF filing
 * overrides hand the filer's native pointer to native code.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Teigha.Core;

namespace Teigha.TD {
  public class OdDbShCone : OdDbShPrimitive
  {
    /// <summary>
    /// Native pointer as this class's own type, kept apart from the upcast pointer given to the
    /// base. HandleRef ties it to this wrapper so the wrapper is not collected while a native call
    /// is using it.
    /// </summary>
    private HandleRef swigCPtr;
    private Object locker = new Object();
    
    [EditorBrowsable(EditorBrowsableState.Never)]
    public OdDbShCone(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbShCone_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new HandleRef(this, cPtr);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static HandleRef getCPtr(OdDbShCone obj) {
      return (obj is not null) ? obj.swigCPtr : new HandleRef(null, IntPtr.Zero);
    }

    public static OdDbShCone cast(OdRxObject pObj) {
      // The current transaction is read before the native cast and then decides ownership of the
      // wrapped result.
      MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr ret = TD_DbPINVOKE.OdDbShCone_cast(OdRxObject.getCPtr(pObj));
      OdDbShCone result = null;
      // With a transaction, two wrappers are built over the same pointer. The owning one is
      // registered with the transaction and the caller gets a non-owning one, so the transaction,
      // not the returned object, controls release. Without a transaction the caller's wrapper owns
      // the native object.
      if (mt is not null)
      {
        mt.AddObject(Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShCone), ret, true) as OdDbShCone);
        result = Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShCone), ret, false) as OdDbShCone;
      }
      else
      {
        result = Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShCone), ret, true) as OdDbShCone;
      }
      // This check runs after wrapping, so in the transaction case an owning wrapper is already
      // registered when a pending native error is thrown.
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return result;
    }

    public static OdRxClass desc() {
      // The descriptor is wrapped with ownership false, so this wrapper never releases the native
      // class object.
      OdRxClass ret = Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbShCone_desc(), false) as OdRxClass;
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override OdRxClass isA() {
      OdRxClass ret = Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbShCone_isA(swigCPtr), false) as OdRxClass;
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override OdRxObject queryX(OdRxClass protocolClass) {
      // protocolClass goes through getCPtr, so null is passed as a zero pointer. The result is
      // wrapped without ownership.
      OdRxObject ret = Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxObject), TD_DbPINVOKE.OdDbShCone_queryX(swigCPtr, OdRxClass.getCPtr(protocolClass)), false) as OdRxObject;
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Uses the same ownership split as cast: transaction-owned when a transaction is current,
    /// caller-owned otherwise.
    /// </summary>
    public static OdDbShCone createObject() {
      MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr ret = TD_DbPINVOKE.OdDbShCone_createObject();
      OdDbShCone result = null;
      if (mt is not null)
      {
        mt.AddObject(Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShCone), ret, true) as OdDbShCone);
        result = Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShCone), ret, false) as OdDbShCone;
      }
      else
      {
        result = Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShCone), ret, true) as OdDbShCone;
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return result;
    }

    public override OdResult dwgInFields(OdDbDwgFiler pFiler) {
      // The native status is cast to OdResult. The Out methods below return nothing, so their
      // failures surface only as pending exceptions.
      OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShCone_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override void dwgOutFields(OdDbDwgFiler pFiler) {
      TD_DbPINVOKE.OdDbShCone_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public override OdResult dxfInFields(OdDbDxfFiler pFiler) {
      OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShCone_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override void dxfOutFields(OdDbDxfFiler pFiler) {
      TD_DbPINVOKE.OdDbShCone_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public virtual double baseRadius() {
      // Each getter reads the native value on every call; nothing is cached in managed code.
      double ret = TD_DbPINVOKE.OdDbShCone_baseRadius(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual double topMinorRadius() {
      double ret = TD_DbPINVOKE.OdDbShCone_topMinorRadius(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual double topMajorRadius() {
      double ret = TD_DbPINVOKE.OdDbShCone_topMajorRadius(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual double topXRadius() {
      double ret = TD_DbPINVOKE.OdDbShCone_topXRadius(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual OdResult setBaseRadius(double dHeight) {
      // The double is forwarded unchanged with no managed range check; the returned OdResult is
      // the native call's status.
      OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShCone_setBaseRadius(swigCPtr, dHeight);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual OdResult setTopMinorRadius(double dMinorRadius) {
      OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShCone_setTopMinorRadius(swigCPtr, dMinorRadius);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual OdResult setTopMajorRadius(double dMajorRadius) {
      OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShCone_setTopMajorRadius(swigCPtr, dMajorRadius);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual OdResult setTopXRadius(double dTopMinorRad) {
      OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShCone_setTopXRadius(swigCPtr, dTopMinorRad);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    protected static string getRealClassName(IntPtr ptr) {
      // Static and takes a raw pointer, so it can name a native object's class without a wrapper
      // existing.
      string ret = TD_DbPINVOKE.OdDbShCone_getRealClassName(ptr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    
    public UInt32 vb_nodeId()
    {
      // Forwards to the inherited nodeId and returns its value unchanged.
      return nodeId();
    }
      
    public virtual OdGiDrawable.DrawableType vb_drawableType()
    {
      // Forwards to drawableType, so an override of drawableType also changes what this returns.
      return drawableType();
    }
  }
}
