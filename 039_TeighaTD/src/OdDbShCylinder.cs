/*
 * Wraps a native cylinder shape-history primitive for managed code. Every member calls a
 * TD_DbPINVOKE entry point using the stored native pointer and rethrows any pending native
 * exception before returning. cast and createObject give ownership of the native object to the
 * current MemoryTransaction when one exists, and to the returned wrapper otherwise. Height and
 * radius accessors pass doubles through, setters report native OdResult status, and isCylindrical
 * and isElliptical query shape flags natively. The filing overrides pass DWG or DXF filers through
 * to native code.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Teigha.Core;

namespace Teigha.TD {
  public class OdDbShCylinder : OdDbShPrimitive
  {
    /// <summary>
    /// Pointer typed as the cylinder itself; the base class holds the upcast form. HandleRef keeps
    /// this wrapper reachable during native calls that use the pointer.
    /// </summary>
    private HandleRef swigCPtr;
    private Object locker = new Object();
    
    [EditorBrowsable(EditorBrowsableState.Never)]
    public OdDbShCylinder(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbShCylinder_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new HandleRef(this, cPtr);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static HandleRef getCPtr(OdDbShCylinder obj) {
      // Returns a zero handle for null, letting callers pass a missing object to native code as a
      // null pointer.
      return (obj is not null) ? obj.swigCPtr : new HandleRef(null, IntPtr.Zero);
    }

    public static OdDbShCylinder cast(OdRxObject pObj) {
      MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr ret = TD_DbPINVOKE.OdDbShCylinder_cast(OdRxObject.getCPtr(pObj));
      OdDbShCylinder result = null;
      // Two wrappers share one pointer here. The transaction gets the owning one and the caller a
      // non-owning one, so releasing or collecting the returned object does not free the native
      // object. Without a transaction the returned wrapper owns it.
      if (mt is not null)
      {
        mt.AddObject(Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShCylinder), ret, true) as OdDbShCylinder);
        result = Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShCylinder), ret, false) as OdDbShCylinder;
      }
      else
      {
        result = Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShCylinder), ret, true) as OdDbShCylinder;
      }
      // Runs only after wrapping and registration, so a pending native error is thrown with the
      // owning wrapper already held by the transaction.
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return result;
    }

    public static OdRxClass desc() {
      // The descriptor is wrapped without ownership, leaving its lifetime to native code.
      OdRxClass ret = Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbShCylinder_desc(), false) as OdRxClass;
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override OdRxClass isA() {
      OdRxClass ret = Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbShCylinder_isA(swigCPtr), false) as OdRxClass;
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override OdRxObject queryX(OdRxClass protocolClass) {
      // A null protocolClass reaches native code as a zero pointer via getCPtr. The result is a
      // non-owning wrapper.
      OdRxObject ret = Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxObject), TD_DbPINVOKE.OdDbShCylinder_queryX(swigCPtr, OdRxClass.getCPtr(protocolClass)), false) as OdRxObject;
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Creates a new native cylinder and applies the same transaction-based ownership rule as cast.
    /// </summary>
    public static OdDbShCylinder createObject() {
      MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr ret = TD_DbPINVOKE.OdDbShCylinder_createObject();
      OdDbShCylinder result = null;
      if (mt is not null)
      {
        mt.AddObject(Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShCylinder), ret, true) as OdDbShCylinder);
        result = Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShCylinder), ret, false) as OdDbShCylinder;
      }
      else
      {
        result = Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShCylinder), ret, true) as OdDbShCylinder;
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return result;
    }

    public override OdResult dwgInFields(OdDbDwgFiler pFiler) {
      // Returns the native read status as OdResult. dwgOutFields and dxfOutFields return nothing,
      // so their errors appear only as thrown pending exceptions.
      OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShCylinder_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override void dwgOutFields(OdDbDwgFiler pFiler) {
      TD_DbPINVOKE.OdDbShCylinder_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public override OdResult dxfInFields(OdDbDxfFiler pFiler) {
      OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShCylinder_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override void dxfOutFields(OdDbDxfFiler pFiler) {
      TD_DbPINVOKE.OdDbShCylinder_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public virtual double height() {
      // Read from native state on each call with no managed caching.
      double ret = TD_DbPINVOKE.OdDbShCylinder_height(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual double xRadius() {
      // The x, y, major and minor radius getters each make a separate native call. How these
      // values relate to one another is decided natively, not here.
      double ret = TD_DbPINVOKE.OdDbShCylinder_xRadius(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual double yRadius() {
      double ret = TD_DbPINVOKE.OdDbShCylinder_yRadius(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual double majorRadius() {
      double ret = TD_DbPINVOKE.OdDbShCylinder_majorRadius(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual double minorRadius() {
      double ret = TD_DbPINVOKE.OdDbShCylinder_minorRadius(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual OdResult setHeight(double dHeight) {
      // Every setter forwards its double unchanged with no managed validation; the returned
      // OdResult is the native status.
      OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShCylinder_setHeight(swigCPtr, dHeight);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual OdResult setXRadius(double dXRadius) {
      OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShCylinder_setXRadius(swigCPtr, dXRadius);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual OdResult setYRadius(double dXRadius) {
      // The parameter is passed to the native y-radius setter as given, despite its name.
      OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShCylinder_setYRadius(swigCPtr, dXRadius);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual OdResult setMajorRadius(double dMajorRadius) {
      OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShCylinder_setMajorRadius(swigCPtr, dMajorRadius);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual OdResult setMinorRadius(double dMinorRadius) {
      OdResult ret = (OdResult)TD_DbPINVOKE.OdDbShCylinder_setMinorRadius(swigCPtr, dMinorRadius);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual bool isCylindrical() {
      // Both shape queries are answered by native code from the current radii state, so they can
      // change after any setter call.
      bool ret = TD_DbPINVOKE.OdDbShCylinder_isCylindrical(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual bool isElliptical() {
      bool ret = TD_DbPINVOKE.OdDbShCylinder_isElliptical(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    protected static string getRealClassName(IntPtr ptr) {
      // Static and works from a raw pointer, so no wrapper is needed to get a native object's
      // class name.
      string ret = TD_DbPINVOKE.OdDbShCylinder_getRealClassName(ptr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    
    public virtual double vb_height()
    {
      // Returns the same value as height, including any override of height in a subclass.
      return height();
    }
      
    public UInt32 vb_nodeId()
    {
      // Forwards to the inherited nodeId without change.
      return nodeId();
    }
      
    public virtual OdGiDrawable.DrawableType vb_drawableType()
    {
      // Delegates to drawableType, so overriding that method also changes this result.
      return drawableType();
    }
  }
}
