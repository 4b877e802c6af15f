/*
 * Wraps a native linetype table iterator for .NET in the same way OdDbLinetypeTable wraps the
 * table. The constructor hands an upcast pointer to OdDbSymbolTableIterator and keeps the original
 * for this type's own calls. Each member forwards through TD_DbPINVOKE and then rethrows any
 * pending native exception. cast and createObject register a cMemoryOwn-true wrapper with the
 * current MemoryTransaction when one exists and return a false one; otherwise the returned wrapper
 * gets true.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;
using Teigha.Core;

public class OdDbLinetypeTableIterator : OdDbSymbolTableIterator {
  /// <summary>
  /// Unconverted native pointer used for this type's calls; the base class holds the upcast one.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDbLinetypeTableIterator(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbLinetypeTableIterator_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null iterator yields a zero-pointer HandleRef instead of throwing.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbLinetypeTableIterator obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Converts on the native side, so a null pObj reaches native code as IntPtr.Zero.
  /// </summary>
  public static OdDbLinetypeTableIterator cast(Teigha.Core.OdRxObject pObj) {
    MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr temp = TD_DbPINVOKE.OdDbLinetypeTableIterator_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbLinetypeTableIterator returnValue = null;
    // The true wrapper goes to the transaction and the false one to the caller, so exactly one of
    // the two carries the true flag.
    if(mt != null) {
      {
        mt.AddObject((OdDbLinetypeTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinetypeTableIterator), temp, true));
        returnValue = (OdDbLinetypeTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinetypeTableIterator), temp, false);
      }
    }else{
      returnValue = (OdDbLinetypeTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinetypeTableIterator), temp, true);
    }

    // Must run after the native call and before returning, or a native failure would not surface
    // from this call.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  /// <summary>
  /// Class descriptor wrapped with false and never registered with a transaction; isA and queryX
  /// below follow the same rule.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass returnValue = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbLinetypeTableIterator_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass returnValue = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbLinetypeTableIterator_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject returnValue = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbLinetypeTableIterator_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

  /// <summary>
  /// Creates a fresh native iterator under the same split as cast.
  /// </summary>
  public static OdDbLinetypeTableIterator createObject() {
    MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr temp = TD_DbPINVOKE.OdDbLinetypeTableIterator_createObject();
    OdDbLinetypeTableIterator returnValue = null;
    if(mt != null) {
      {
        mt.AddObject((OdDbLinetypeTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinetypeTableIterator), temp, true));
        returnValue = (OdDbLinetypeTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinetypeTableIterator), temp, false);
      }
    }else{
      returnValue = (OdDbLinetypeTableIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbLinetypeTableIterator), temp, true);
    }

    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }
  /// <summary>
  /// Takes a raw pointer rather than a wrapper, so it can be called before any wrapper exists.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string returnValue = TD_DbPINVOKE.OdDbLinetypeTableIterator_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return returnValue;
  }

}

}
