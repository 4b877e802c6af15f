/*
 * Lets managed code use a native horizontal constraint parameter of a block. Each method forwards
 * to a TD_DbPINVOKE entry point, passing the native pointer held in swigCPtr, and then rethrows
 * any exception the native side left pending. The cast and createObject factories decide who owns
 * the native object by checking for a current MemoryTransaction. The filing overrides hand DWG or
 * DXF filers through to the native side, and the vb_ methods forward to members inherited further
 * up the hierarchy.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Teigha.Core;

namespace Teigha.TD {
  /// <summary>
  /// Adds no managed state beyond its own native pointer, so all behaviour beyond the wrapping
  /// lives on the native side.
  /// </summary>
  public class OdDbBlockHorizontalConstraintParameter : OdDbBlockLinearConstraintParameter {
    /// <summary>
    /// This class's own view of the native pointer. The base class receives the upcast pointer
    /// instead, so each level of the hierarchy keeps a separate HandleRef.
    /// </summary>
    private global::System.Runtime.InteropServices.HandleRef swigCPtr;
    private object locker = new object();

    /// <summary>
    /// cPtr must point at a native object of this class, because it is stored unchanged here while
    /// its upcast form goes to the base. cMemoryOwn tells the wrapper whether it owns the native
    /// object.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public OdDbBlockHorizontalConstraintParameter(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbBlockHorizontalConstraintParameter_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
    }

    /// <summary>
    /// A null wrapper maps to a HandleRef over IntPtr.Zero, so native calls receive a null pointer
    /// instead of the call failing with a managed exception.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public static global::System.Runtime.InteropServices.HandleRef getCPtr(OdDbBlockHorizontalConstraintParameter obj) {
      return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
    }

    /// <summary>
    /// Asks the native side to cast pObj to this class. With a transaction open, two wrappers share
    /// cPtr: the transaction keeps one built with ownership true, and the caller gets one built
    /// with false. Without a transaction, the caller's wrapper owns the pointer.
    /// </summary>
    static public OdDbBlockHorizontalConstraintParameter cast(OdRxObject pObj) {
      MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbBlockHorizontalConstraintParameter_cast(OdRxObject.getCPtr(pObj));
      OdDbBlockHorizontalConstraintParameter ret = null;
      if(mt != null)
      {
        mt.AddObject(((OdDbBlockHorizontalConstraintParameter)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockHorizontalConstraintParameter), cPtr, true)));
        ret = (OdDbBlockHorizontalConstraintParameter)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockHorizontalConstraintParameter), cPtr, false);
      }
      else
          ret = (OdDbBlockHorizontalConstraintParameter)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockHorizontalConstraintParameter), cPtr, true);
      // The check runs after the wrappers are built, so a native failure reaches the caller as a
      // managed exception instead of a returned ret.
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// The class descriptor is wrapped with ownership false, so this wrapper never takes ownership
    /// of it.
    /// </summary>
    static public OdRxClass desc() {
      OdRxClass ret = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbBlockHorizontalConstraintParameter_desc(), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override OdRxClass isA() {
      OdRxClass ret = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbBlockHorizontalConstraintParameter_isA(swigCPtr), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Passes protocolClass as a pointer and returns whatever the native lookup yields, wrapped
    /// without ownership.
    /// </summary>
    public override OdRxObject queryX(OdRxClass protocolClass) {
      OdRxObject ret = (OdRxObject)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxObject), TD_DbPINVOKE.OdDbBlockHorizontalConstraintParameter_queryX(swigCPtr, OdRxClass.getCPtr(protocolClass)), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Uses the same ownership split as cast, applied to a newly created native object.
    /// </summary>
    static public OdDbBlockHorizontalConstraintParameter createObject() {
      MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbBlockHorizontalConstraintParameter_createObject();
      OdDbBlockHorizontalConstraintParameter ret = null;
      if(mt != null)
      {
        mt.AddObject(((OdDbBlockHorizontalConstraintParameter)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockHorizontalConstraintParameter), cPtr, true)));
        ret = (OdDbBlockHorizontalConstraintParameter)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockHorizontalConstraintParameter), cPtr, false);
      }
      else
          ret = (OdDbBlockHorizontalConstraintParameter)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockHorizontalConstraintParameter), cPtr, true);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// The native status comes back as an int and is cast to OdResult. dxfInFields follows the same
    /// pattern.
    /// </summary>
    public override OdResult dwgInFields(OdDbDwgFiler pFiler) {
      int ret = TD_DbPINVOKE.OdDbBlockHorizontalConstraintParameter_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (OdResult)ret;
    }

    public override void dwgOutFields(OdDbDwgFiler pFiler) {
      TD_DbPINVOKE.OdDbBlockHorizontalConstraintParameter_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public override OdResult dxfInFields(OdDbDxfFiler pFiler) {
      int ret = TD_DbPINVOKE.OdDbBlockHorizontalConstraintParameter_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (OdResult)ret;
    }

    public override void dxfOutFields(OdDbDxfFiler pFiler) {
      TD_DbPINVOKE.OdDbBlockHorizontalConstraintParameter_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// Hides the inherited static of the same name and takes a raw pointer, so it can be called
    /// without a wrapper.
    /// </summary>
    new protected static string getRealClassName(global::System.IntPtr ptr) {
      string ret = TD_DbPINVOKE.OdDbBlockHorizontalConstraintParameter_getRealClassName(ptr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Each vb_ method simply calls the inherited member of the same name without the prefix.
    /// vb_nodeId is the only one of the four that is not virtual.
    /// </summary>
    public virtual string vb_name() {
      return name();
    }
                     
    public virtual OdDbBlockElement.HistoryCompression vb_historyCompression() {
      return historyCompression();
    }

    public uint vb_nodeId() {
      return nodeId();
    }

    public virtual OdGiDrawable.DrawableType vb_drawableType() {
      return drawableType();
    }
  }

}
