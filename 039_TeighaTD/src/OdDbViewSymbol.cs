/*
 * Wraps a native view-symbol entity so managed code can create or cast one and read or set its
 * symbol style id, scale and identifier. The class derives from OdDbEntity, and the vb_ members at
 * the end forward to inherited entity accessors. Each member calls a TD_DbPINVOKE entry point with
 * swigCPtr, then rethrows any pending native exception. Objects returned by cast, createObject and
 * symbolStyleId are owned by the current MemoryTransaction when one exists, and by the returned
 * wrapper otherwise.
 */
namespace Teigha.TD {
using System;
using System.Runtime.InteropServices;

public class OdDbViewSymbol : OdDbEntity {
  /// <summary>
  /// The base receives the pointer converted by OdDbViewSymbol_SWIGUpcast, while swigCPtr keeps the
  /// unconverted one for the calls below.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbViewSymbol(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbViewSymbol_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbViewSymbol obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// A null pObj reaches the native cast as IntPtr.Zero. When a transaction is current, it keeps
  /// the owning wrapper and the caller gets a non-owning wrapper over the same pointer.
  /// </summary>
  public new static OdDbViewSymbol cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction trans = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr tmpPtr = TD_DbPINVOKE.OdDbViewSymbol_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbViewSymbol ret = null;
    if (trans != null)
	{
	  trans.AddObject((OdDbViewSymbol)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewSymbol), tmpPtr, true));
	  ret = (OdDbViewSymbol)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewSymbol), tmpPtr, false);
	}
    else
	{
      ret = (OdDbViewSymbol)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewSymbol), tmpPtr, true);
	}
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewSymbol_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbViewSymbol_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The result is wrapped with ownership false, so the caller's object does not own the native
  /// object.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbViewSymbol_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public new static OdDbViewSymbol createObject() {
    Teigha.Core.MemoryTransaction trans = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr tmpPtr = TD_DbPINVOKE.OdDbViewSymbol_createObject();
    OdDbViewSymbol ret = null;
    if (trans != null)
	{
	  trans.AddObject((OdDbViewSymbol)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewSymbol), tmpPtr, true));
	  ret = (OdDbViewSymbol)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewSymbol), tmpPtr, false);
	}
    else
	{
      ret = (OdDbViewSymbol)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbViewSymbol), tmpPtr, true);
	}
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each call builds a new OdDbObjectId around the native result. With a transaction, the
  /// transaction holds the owning copy and the caller receives a non-owning one over the same
  /// pointer.
  /// </summary>
  public OdDbObjectId symbolStyleId() {
    Teigha.Core.MemoryTransaction trans = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr tmpPtr = TD_DbPINVOKE.OdDbViewSymbol_symbolStyleId(swigCPtr);
    OdDbObjectId ret = null;
    if (trans != null)
	{
	  trans.AddObject(new OdDbObjectId(tmpPtr, true));
	  ret = new OdDbObjectId(tmpPtr, false);
	}
    else
	{
      ret = new OdDbObjectId(tmpPtr, true);
	}
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// A null styleId is sent as IntPtr.Zero through getCPtr.
  /// </summary>
  public void setSymbolStyleId(OdDbObjectId styleId) {
    TD_DbPINVOKE.OdDbViewSymbol_setSymbolStyleId(swigCPtr, OdDbObjectId.getCPtr(styleId));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public double scale() {
    double ret = TD_DbPINVOKE.OdDbViewSymbol_scale(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// val goes to the native setter as given, with no range check made on this side.
  /// </summary>
  public void setScale(double val) {
    TD_DbPINVOKE.OdDbViewSymbol_setScale(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The native status arrives as an int and is cast to OdResult. If the native side left an
  /// exception pending, it is thrown before that cast happens.
  /// </summary>
  public Teigha.Core.OdResult setIdentifier(string sName) {
    int ret = TD_DbPINVOKE.OdDbViewSymbol_setIdentifier(swigCPtr, sName);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  protected static new string getRealClassName(IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbViewSymbol_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// These vb_ members hide inherited ones with new and call the same-named entity methods
  /// directly. Only vb_collisionType and vb_drawableType are declared virtual.
  /// </summary>
  public new void vb_gripStatus(Teigha.Core.GripStat status) {gripStatus(status);}

  public new Visibility vb_visibility() {return visibility();}

  public new string vb_material() {return material();}

  public new virtual CollisionType vb_collisionType() {return collisionType();}

  public new string vb_linetype() {return linetype();}

  public new Teigha.Core.LineWeight vb_lineWeight() {return lineWeight();}

  public new virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {return drawableType();}

  private HandleRef swigCPtr;
  private new object locker = new object();
}
}
