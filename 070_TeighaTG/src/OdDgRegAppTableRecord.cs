/*
 * Wraps a native registered-application table record so managed code can read its element type and
 * subtype, resolve its runtime class, cast other objects to it and create new ones. Each instance
 * holds a handle to the native object. Each call passes that handle to a TG_DbPINVOKE entry point
 * and then rethrows any exception the native side left pending. The factory methods cast and
 * createObject first ask the memory manager for its current transaction, so who owns the wrappers
 * they return depends on whether a transaction is open.
 */
namespace Teigha.TG
{
  using System;
  using System.Runtime.CompilerServices;

  public class OdDgRegAppTableRecord : OdDgTableRecord
		
  {
    /// <summary>
    /// Handle to the native object as this class sees it; the base class gets the upcast pointer
    /// instead, so the two can differ for the same object.
    /// </summary>
    private global::System.Runtime.InteropServices.HandleRef swigCPtr;
    private object locker = new object();
    
    /// <summary>
    /// Hands the upcast pointer and the ownership flag to the base and keeps the raw pointer here;
    /// HandleRef keeps this wrapper reachable while a native call that uses the handle is running.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public OdDgRegAppTableRecord(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgRegAppTableRecord_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
    }

    /// <summary>
    /// A null argument yields a handle over IntPtr.Zero, so native calls receive a zero pointer
    /// instead of the caller hitting a NullReferenceException.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public static global::System.Runtime.InteropServices.HandleRef getCPtr(OdDgRegAppTableRecord obj) {
      return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
    }
		
    public override Teigha.TG.OdDgElement.ElementTypes getElementType() 
      {     
        int retValue = TG_DbPINVOKE.OdDgRegAppTableRecord_getElementType(swigCPtr);
        // An error raised during the native call is stored as pending; this check rethrows it as a
        // managed exception before the value is returned.
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        // The native side returns a plain int, and the cast does not check it against the defined
        // ElementTypes values.
        return (Teigha.TG.OdDgElement.ElementTypes)retValue;
      }   
 
    public override byte getElementSubType() 
      {        
        byte retValue = TG_DbPINVOKE.OdDgRegAppTableRecord_getElementSubType(swigCPtr);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      }   
 
    public static OdDgRegAppTableRecord cast(global::Teigha.Core.OdRxObject pObj) 
      {var noMt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction(); var retValPtr = TG_DbPINVOKE.OdDgRegAppTableRecord_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
            OdDgRegAppTableRecord retVal = null;
            // With a transaction open, an owning wrapper (true) is registered with the transaction
            // and a second, non-owning wrapper (false) over the same pointer goes to the caller;
            // with none open, the caller gets the single owning wrapper. The pending check runs
            // after wrapping, so a failed cast still builds a wrapper first.
            if (noMt != null) { noMt.AddObject(retVal = (OdDgRegAppTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRegAppTableRecord), retValPtr, true)); retVal = (OdDgRegAppTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRegAppTableRecord), retValPtr, false); }
            else retVal = (OdDgRegAppTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRegAppTableRecord), retValPtr, true);
            if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
            return retVal;
      } 
 
    /// <summary>
    /// Wraps the class descriptor with the flag false and does not consult the transaction, unlike
    /// cast and createObject.
    /// </summary>
    public static global::Teigha.Core.OdRxClass desc() 
      {        
        global::Teigha.Core.OdRxClass retValue = (global::Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgRegAppTableRecord_desc(), false);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      } 

    public override global::Teigha.Core.OdRxClass isA() {
      global::Teigha.Core.OdRxClass ret = (global::Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgRegAppTableRecord_isA(swigCPtr), false);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
 
    public override global::Teigha.Core.OdRxObject queryX(global::Teigha.Core.OdRxClass protocolClass) 
      {        
        global::Teigha.Core.OdRxObject retValue = (global::Teigha.Core.OdRxObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxObject), TG_DbPINVOKE.OdDgRegAppTableRecord_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      } 

    public static OdDgRegAppTableRecord createObject() 
      { var noMt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction(); var retValPtr = TG_DbPINVOKE.OdDgRegAppTableRecord_createObject();
            OdDgRegAppTableRecord retVal = null;
            // Uses the same ownership split as cast: with a transaction, the owning wrapper goes
            // to the transaction and the caller gets a non-owning one.
            if (noMt != null) { noMt.AddObject(retVal = (OdDgRegAppTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRegAppTableRecord), retValPtr, true)); retVal = (OdDgRegAppTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRegAppTableRecord), retValPtr, false); }
            else retVal = (OdDgRegAppTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRegAppTableRecord), retValPtr, true);
            if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
            return retVal;
       } 
 
    /// <summary>
    /// Takes a raw pointer rather than using swigCPtr, so it can name the native class before any
    /// wrapper exists; new hides the base method of the same name.
    /// </summary>
    protected new static string getRealClassName(global::System.IntPtr ptr)
      {
        string retValue = TG_DbPINVOKE.OdDgRegAppTableRecord_getRealClassName(ptr);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      }
    
    /// <summary>
    /// Forwards to gripStatus and drawableType, which this class does not define.
    /// </summary>
    public virtual void vb_gripStatus( OdDgElement.GripStat status) { this.gripStatus(status);}
    public virtual global::Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() { return this.drawableType();} 
}

}
