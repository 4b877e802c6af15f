/*
 * Lets managed code use a native linear constraint parameter of a block;
 * OdDbBlockHorizontalConstraintParameter derives from this class. Along with the cast,
 * createObject, isA, queryX and DWG and DXF filing members, it exposes a description string, a
 * double value and a value set. Each of these is read and written through a pair of TD_DbPINVOKE
 * calls on swigCPtr. Each such call is followed by a check that rethrows a pending native
 * exception, and the factories pick wrapper ownership from the current MemoryTransaction.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Teigha.Core;

namespace Teigha.TD {
  /// <summary>
  /// Derived wrappers call this constructor with their own upcast pointer, so this level sees the
  /// native object as a linear constraint parameter.
  /// </summary>
  public class OdDbBlockLinearConstraintParameter : OdDbBlockConstraintParameter {
    /// <summary>
    /// Holds this level's pointer; OdDbBlockConstraintParameter is given the further upcast pointer
    /// by the constructor.
    /// </summary>
    private global::System.Runtime.InteropServices.HandleRef swigCPtr;
    private object locker = new object();

    /// <summary>
    /// cPtr is kept as given and upcast for the base. cMemoryOwn says whether this wrapper owns the
    /// native object.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public OdDbBlockLinearConstraintParameter(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbBlockLinearConstraintParameter_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
    }

    /// <summary>
    /// A null wrapper becomes IntPtr.Zero, so native calls see a null pointer.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public static global::System.Runtime.InteropServices.HandleRef getCPtr(OdDbBlockLinearConstraintParameter obj) {
      return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
    }

    /// <summary>
    /// Traced case: with a transaction open, the wrapper built with true goes into the transaction,
    /// and the one built with false is returned. Both share cPtr, so the caller's copy never owns
    /// it. With no transaction, the returned wrapper is built with true.
    /// </summary>
    static public OdDbBlockLinearConstraintParameter cast(OdRxObject pObj) {
      MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbBlockLinearConstraintParameter_cast(OdRxObject.getCPtr(pObj));
      OdDbBlockLinearConstraintParameter ret = null;
      if(mt != null)
      {
        mt.AddObject(((OdDbBlockLinearConstraintParameter)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockLinearConstraintParameter), cPtr, true)));
        ret = (OdDbBlockLinearConstraintParameter)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockLinearConstraintParameter), cPtr, false);
      }
      else
          ret = (OdDbBlockLinearConstraintParameter)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockLinearConstraintParameter), cPtr, true);
      // Thrown after wrapping, so the caller sees the native failure instead of ret.
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Returns a non-owning wrapper around the native class descriptor.
    /// </summary>
    static public OdRxClass desc() {
      OdRxClass ret = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbBlockLinearConstraintParameter_desc(), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override OdRxClass isA() {
      OdRxClass ret = (OdRxClass)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxClass), TD_DbPINVOKE.OdDbBlockLinearConstraintParameter_isA(swigCPtr), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// protocolClass is passed by pointer; null becomes a zero pointer. The result is wrapped
    /// without ownership.
    /// </summary>
    public override OdRxObject queryX(OdRxClass protocolClass) {
      OdRxObject ret = (OdRxObject)Helpers.odrxCreateObjectInternalUniversal(typeof(OdRxObject), TD_DbPINVOKE.OdDbBlockLinearConstraintParameter_queryX(swigCPtr, OdRxClass.getCPtr(protocolClass)), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Creates a native object and wraps it with the same transaction-dependent ownership as cast.
    /// </summary>
    static public OdDbBlockLinearConstraintParameter createObject() {
      MemoryTransaction mt = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbBlockLinearConstraintParameter_createObject();
      OdDbBlockLinearConstraintParameter ret = null;
      if(mt != null)
      {
        mt.AddObject(((OdDbBlockLinearConstraintParameter)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockLinearConstraintParameter), cPtr, true)));
        ret = (OdDbBlockLinearConstraintParameter)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockLinearConstraintParameter), cPtr, false);
      }
      else
          ret = (OdDbBlockLinearConstraintParameter)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockLinearConstraintParameter), cPtr, true);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Hands the DWG filer to the native side and casts the int status to OdResult.
    /// </summary>
    public override OdResult dwgInFields(OdDbDwgFiler pFiler) {
      int ret = TD_DbPINVOKE.OdDbBlockLinearConstraintParameter_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (OdResult)ret;
    }

    /// <summary>
    /// Has no return value, so failure is visible only through the pending exception check.
    /// </summary>
    public override void dwgOutFields(OdDbDwgFiler pFiler) {
      TD_DbPINVOKE.OdDbBlockLinearConstraintParameter_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// Same pattern as dwgInFields, using a DXF filer.
    /// </summary>
    public override OdResult dxfInFields(OdDbDxfFiler pFiler) {
      int ret = TD_DbPINVOKE.OdDbBlockLinearConstraintParameter_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (OdResult)ret;
    }

    public override void dxfOutFields(OdDbDxfFiler pFiler) {
      TD_DbPINVOKE.OdDbBlockLinearConstraintParameter_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// description and setDescription pass strings across the native boundary in each direction.
    /// </summary>
    public string description() {
      string ret = TD_DbPINVOKE.OdDbBlockLinearConstraintParameter_description(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void setDescription(string arg0) {
      TD_DbPINVOKE.OdDbBlockLinearConstraintParameter_setDescription(swigCPtr, arg0);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// value and setValue carry a plain double with no managed range check. Any rejection by the
    /// native side surfaces only as the pending exception.
    /// </summary>
    public double value() {
      double ret = TD_DbPINVOKE.OdDbBlockLinearConstraintParameter_value(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void setValue(double v) {
      TD_DbPINVOKE.OdDbBlockLinearConstraintParameter_setValue(swigCPtr, v);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// Wrapped with ownership false, unlike the factory results, so this wrapper never takes
    /// ownership of the value set.
    /// </summary>
    public OdDbBlockParamValueSet valueSet() {
      OdDbBlockParamValueSet ret = (OdDbBlockParamValueSet)Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbBlockParamValueSet), TD_DbPINVOKE.OdDbBlockLinearConstraintParameter_valueSet(swigCPtr), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// A null arg0 is sent as a zero pointer through getCPtr.
    /// </summary>
    public void setValueSet(OdDbBlockParamValueSet arg0) {
      TD_DbPINVOKE.OdDbBlockLinearConstraintParameter_setValueSet(swigCPtr, OdDbBlockParamValueSet.getCPtr(arg0));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// Hides the inherited static and reads the name from a raw pointer without needing a wrapper.
    /// </summary>
    new protected static string getRealClassName(global::System.IntPtr ptr) {
      string ret = TD_DbPINVOKE.OdDbBlockLinearConstraintParameter_getRealClassName(ptr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// The vb_ methods call the inherited members of the same name without the prefix. vb_nodeId is
    /// the only one of the four that is not virtual.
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
