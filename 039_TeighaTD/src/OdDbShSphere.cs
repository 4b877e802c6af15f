/*
 * Wraps a native sphere node in the shape history so managed code can use it. Each method calls
 * the matching TD_DbPINVOKE function with the pointer in swigCPtr, then checks for a native
 * exception that is still pending. cast and createObject give ownership of the native object to
 * the current MemoryTransaction if there is one, and otherwise to the returned wrapper. The filer
 * overrides read and write the sphere's fields, and radius and setRadius read and change its size.
 */
namespace Teigha.TD {

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Teigha.Core;

/// <summary>
/// <para> {group:OdDb_Classes} </para></summary>
public class OdDbShSphere : OdDbShPrimitive {
  /// <summary>
  /// Native pointer to this object as a sphere; the base class gets the upcast pointer instead.
  /// HandleRef keeps this wrapper reachable while a native call that uses the pointer is running.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// Only the original pointer is kept here; cMemoryOwn is passed unchanged to the base class
  /// together with the upcast pointer.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbShSphere(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbShSphere_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper becomes a zero handle, so the native function gets a null pointer instead of
  /// the managed code throwing on a null dereference.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbShSphere obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

/// <summary>
/// <para>See Also: RxObject::cast()</para>
/// </summary>

  public new static OdDbShSphere cast(OdRxObject pObj) {
    // If a transaction is open, it receives a wrapper that owns the native object and the caller
    // receives a second, non-owning wrapper over the same pointer. The object then lives as long
    // as the transaction. If no transaction is open, the caller's wrapper owns it.
    MemoryTransaction dTrans = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pUnmanagedRetVal = TD_DbPINVOKE.OdDbShSphere_cast(OdRxObject.getCPtr(pObj));
    OdDbShSphere retVal = null;
    if(dTrans != null)
    {
      dTrans.AddObject((OdDbShSphere)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSphere), pUnmanagedRetVal, true));
      retVal = (OdDbShSphere)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSphere), pUnmanagedRetVal, false);
    } else {
      retVal = (OdDbShSphere)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSphere), pUnmanagedRetVal, true);
    }
    // A native failure is stored instead of thrown across the boundary. This check turns it into a
    // managed exception, so retVal is not returned.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return retVal;
  }

/// <summary>
/// <para>Returns class description from TOOLKIT_API. </para>
/// </summary>

  public static new OdRxClass desc() {
    // The false flag means the wrapper does not own the native class descriptor.
    OdRxClass pUnmanagedRetVal = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbShSphere_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

  public override OdRxClass isA() {
    OdRxClass pUnmanagedRetVal = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbShSphere_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

  public override OdRxObject queryX(OdRxClass protocolClass) {
    OdRxObject pUnmanagedRetVal = (OdRxObject)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxObject), TD_DbPINVOKE.OdDbShSphere_queryX(swigCPtr, OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

/// <summary>
/// <para>Constructs an empty OdDbShSphere. </para>
/// </summary>

  public static new OdDbShSphere createObject() {
    // New objects follow the same ownership rule as cast: the open transaction owns the object if
    // there is one, and otherwise the returned wrapper owns it.
    MemoryTransaction dTrans = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr pUnmanagedRetVal = TD_DbPINVOKE.OdDbShSphere_createObject();
    OdDbShSphere retVal = null;
    if(dTrans != null)
    {
      dTrans.AddObject((OdDbShSphere)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSphere), pUnmanagedRetVal, true));
      retVal = (OdDbShSphere)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSphere), pUnmanagedRetVal, false);
    } else {
      retVal = (OdDbShSphere)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbShSphere), pUnmanagedRetVal, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return retVal;
  }

  /// <summary>
  /// The native return code is cast directly to OdResult. A failed read therefore shows up as a
  /// non-success value, unless the native side also left an exception pending.
  /// </summary>
  public override OdResult dwgInFields(OdDbDwgFiler pFiler) {
    OdResult pUnmanagedRetVal = (OdResult)TD_DbPINVOKE.OdDbShSphere_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbShSphere_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override OdResult dxfInFields(OdDbDxfFiler pFiler) {
    OdResult pUnmanagedRetVal = (OdResult)TD_DbPINVOKE.OdDbShSphere_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbShSphere_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

/// <summary>
/// <para>Gets the radius value of this Sphere node. </para>
/// </summary>

  public double radius() {
    double pUnmanagedRetVal = TD_DbPINVOKE.OdDbShSphere_radius(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

/// <summary>
/// <para>Set the radius value of this Sphere node. </para>
/// </summary>
/// <param name="dRadius">- The new radius of this Sphere node and this Sphere will be re-generated. </param>

  public OdResult setRadius(double dRadius) {
    // The radius is passed on without any range check on the managed side. Any rejection comes
    // back as a non-success OdResult.
    OdResult pUnmanagedRetVal = (OdResult)TD_DbPINVOKE.OdDbShSphere_setRadius(swigCPtr, dRadius);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

  /// <summary>
  /// Takes a raw pointer instead of a wrapper and returns the class name that the native side
  /// reports for it.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string pUnmanagedRetVal = TD_DbPINVOKE.OdDbShSphere_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return pUnmanagedRetVal;
  }

  /// <summary>
  /// Forwards to the inherited nodeId under a second name.
  /// </summary>
  public UInt32 vb_nodeId() { return nodeId(); }

  /// <summary>
  /// Declared new virtual, so it hides any base vb_drawableType. A call through a base-typed
  /// reference reaches the base version.
  /// </summary>
  public new virtual OdGiDrawable.DrawableType vb_drawableType() { return drawableType(); }

}

}
