/*
 * Wraps a native EC class instance that holds a list of related-items display specifications, each
 * exposed as an OdDgRelatedItemsDisplaySpecificationClassInstance wrapper. The list is walked with
 * getSpecificationsItemCount and getSpecificationsItem and changed with the set, add and delete
 * calls. Each of these forwards swigCPtr plus a uint index or an item handle to TG_DbPINVOKE. Item
 * wrappers and the objects returned by cast and createObject follow the memory manager's
 * transaction: an open transaction receives the owning wrapper and the caller a non-owning one.
 */
namespace Teigha.TG
{
  using System;
  using System.Runtime.CompilerServices;

  public class OdDgRelatedItemsDisplaySpecificationsClassInstance : OdDgECClassInstance
		
  {
    private global::System.Runtime.InteropServices.HandleRef swigCPtr;
    private object locker = new object();
    
    /// <summary>
    /// The base gets the upcast pointer, while swigCPtr keeps the pointer as passed in for this
    /// class's own calls.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public OdDgRelatedItemsDisplaySpecificationsClassInstance(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationsClassInstance_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
    }

    /// <summary>
    /// Null maps to a zero handle rather than throwing.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public static global::System.Runtime.InteropServices.HandleRef getCPtr(OdDgRelatedItemsDisplaySpecificationsClassInstance obj) {
      return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
    }

    public static OdDgRelatedItemsDisplaySpecificationsClassInstance cast(Teigha.Core.OdRxObject pObj) 
      {var noMt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction(); var retValPtr = TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationsClassInstance_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
            OdDgRelatedItemsDisplaySpecificationsClassInstance retVal = null;
            // With a transaction, two wrappers over one pointer are made: the owning one (true) is
            // registered and the non-owning one (false) is returned; without a transaction, the
            // caller gets the owning wrapper.
            if (noMt != null) { noMt.AddObject(retVal = (OdDgRelatedItemsDisplaySpecificationsClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRelatedItemsDisplaySpecificationsClassInstance), retValPtr, true)); retVal = (OdDgRelatedItemsDisplaySpecificationsClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRelatedItemsDisplaySpecificationsClassInstance), retValPtr, false); }
            else retVal = (OdDgRelatedItemsDisplaySpecificationsClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRelatedItemsDisplaySpecificationsClassInstance), retValPtr, true);
            if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
            return retVal;
      } 
 
    public static global::Teigha.Core.OdRxClass desc() 
      {        
        // The descriptor is wrapped with the flag false and is not registered with any
        // transaction.
        global::Teigha.Core.OdRxClass retValue = (global::Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationsClassInstance_desc(), false);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      } 

    public override global::Teigha.Core.OdRxClass isA() {
      global::Teigha.Core.OdRxClass ret = (global::Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationsClassInstance_isA(swigCPtr), false);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
 
    public override global::Teigha.Core.OdRxObject queryX(global::Teigha.Core.OdRxClass protocolClass) 
      {        
        global::Teigha.Core.OdRxObject retValue = (global::Teigha.Core.OdRxObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxObject), TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationsClassInstance_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      } 

    public static OdDgRelatedItemsDisplaySpecificationsClassInstance createObject() 
      { var noMt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction(); var retValPtr = TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationsClassInstance_createObject();
            OdDgRelatedItemsDisplaySpecificationsClassInstance retVal = null;
            // Same ownership split as cast, applied to a newly created native instance.
            if (noMt != null) { noMt.AddObject(retVal = (OdDgRelatedItemsDisplaySpecificationsClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRelatedItemsDisplaySpecificationsClassInstance), retValPtr, true)); retVal = (OdDgRelatedItemsDisplaySpecificationsClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRelatedItemsDisplaySpecificationsClassInstance), retValPtr, false); }
            else retVal = (OdDgRelatedItemsDisplaySpecificationsClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRelatedItemsDisplaySpecificationsClassInstance), retValPtr, true);
            if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
            return retVal;
       } 
 
    /// <summary>
    /// Number of specification items on the native side; the item methods take indices against this
    /// count but do no managed range check.
    /// </summary>
    public virtual uint getSpecificationsItemCount()
      {        
        uint retValue = TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationsClassInstance_getSpecificationsItemCount(swigCPtr);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      } 
 
    /// <summary>
    /// Asks the helper for a wrapper on every call rather than caching one in this class.
    /// </summary>
    public virtual OdDgRelatedItemsDisplaySpecificationClassInstance getSpecificationsItem(uint uIndex)
      { var noMt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
        OdDgRelatedItemsDisplaySpecificationClassInstance retValue = null;
		  // The native item pointer is fetched before any wrapper is built; range handling for
		  // uIndex is left to native code.
		  var retValuePtr = TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationsClassInstance_getSpecificationsItem(swigCPtr, uIndex);
		  // With a transaction open, the owning wrapper (true) is added to the transaction and the
		  // returned retValue is a non-owning wrapper (false) over the same item, so retValue
		  // itself does not own it.
		  if (noMt != null) { 
		    noMt.AddObject(retValue = (OdDgRelatedItemsDisplaySpecificationClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRelatedItemsDisplaySpecificationClassInstance), retValuePtr, true)); 
		    retValue = (OdDgRelatedItemsDisplaySpecificationClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRelatedItemsDisplaySpecificationClassInstance), retValuePtr, false); }
          else retValue = (OdDgRelatedItemsDisplaySpecificationClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRelatedItemsDisplaySpecificationClassInstance), retValuePtr, true);
          // This check follows the wrapping, so when the native call fails, the wrappers have
          // already been made and, with a transaction, registered.
          if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      } 
 
    public virtual void setSpecificationsItem(uint uIndex, OdDgRelatedItemsDisplaySpecificationClassInstance value)
      {
        // The item is passed by its native handle through getCPtr, and a null value becomes a zero
        // pointer; this wrapper keeps no managed reference to value.
        TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationsClassInstance_setSpecificationsItem(swigCPtr, uIndex, OdDgRelatedItemsDisplaySpecificationClassInstance.getCPtr(value));
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      } 
 
    public virtual void addSpecificationsItem(OdDgRelatedItemsDisplaySpecificationClassInstance value)
      {
        // As with the setter, only the item's native handle is passed, and null becomes a zero
        // pointer.
        TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationsClassInstance_addSpecificationsItem(swigCPtr, OdDgRelatedItemsDisplaySpecificationClassInstance.getCPtr(value));
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      } 
 
    public virtual void deleteSpecificationsItem(uint uIndex)
      {
        // Removes by index with the same unchecked uint as the getter and setter.
        TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationsClassInstance_deleteSpecificationsItem(swigCPtr, uIndex);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      } 

      

    public static OdDgECClassReference getDefaultClassReference()
      {        
        // Unlike the item getter, this constructs OdDgECClassReference directly with the flag true
        // and does not consult the transaction.
        OdDgECClassReference retValue = new OdDgECClassReference(TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationsClassInstance_getDefaultClassReference(), true);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      } 

      
    protected new static string getRealClassName(global::System.IntPtr ptr)
      {
        // Resolves the native class name from a raw pointer without needing an instance, hiding
        // the base version.
        string retValue = TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationsClassInstance_getRealClassName(ptr);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      }
 
}

}
