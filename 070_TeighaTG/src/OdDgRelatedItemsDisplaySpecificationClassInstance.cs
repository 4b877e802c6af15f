/*
 * Wraps a native EC class instance that stores a parent class name, a relationship path and an
 * indexed list of derived class names, all kept on the native side. Each accessor passes swigCPtr
 * to a TG_DbPINVOKE entry point and rethrows any pending native exception before returning. The
 * derived class list is read by pairing getDerivedClassesItemCount with getDerivedClassesItem and
 * is changed through the set, add and delete calls. Instances come from createObject, from cast,
 * or from the plural specifications wrapper, whose item getter builds this type over a native
 * pointer.
 */
namespace Teigha.TG
{
  using System;
  using System.Runtime.CompilerServices;

  public class OdDgRelatedItemsDisplaySpecificationClassInstance : OdDgECClassInstance
		
  {
    private global::System.Runtime.InteropServices.HandleRef swigCPtr;
    private object locker = new object();
    
    /// <summary>
    /// The base gets the pointer converted by the upcast call, while swigCPtr keeps the pointer as
    /// passed in for this class's own calls.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public OdDgRelatedItemsDisplaySpecificationClassInstance(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationClassInstance_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
    }

    /// <summary>
    /// Null maps to a zero handle, which is how callers such as setSpecificationsItem send a
    /// missing item to native code.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public static global::System.Runtime.InteropServices.HandleRef getCPtr(OdDgRelatedItemsDisplaySpecificationClassInstance obj) {
      return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
    }

    public static OdDgRelatedItemsDisplaySpecificationClassInstance cast(Teigha.Core.OdRxObject pObj) 
      {var noMt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction(); var retValPtr = TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationClassInstance_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
            OdDgRelatedItemsDisplaySpecificationClassInstance retVal = null;
            // Asks native code to cast pObj. With a transaction open, the owning wrapper is handed
            // to the transaction and the caller gets a non-owning one over the same pointer;
            // otherwise the caller owns the result. Wrapping happens before the pending check, so
            // a failed cast still creates a wrapper first.
            if (noMt != null) { noMt.AddObject(retVal = (OdDgRelatedItemsDisplaySpecificationClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRelatedItemsDisplaySpecificationClassInstance), retValPtr, true)); retVal = (OdDgRelatedItemsDisplaySpecificationClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRelatedItemsDisplaySpecificationClassInstance), retValPtr, false); }
            else retVal = (OdDgRelatedItemsDisplaySpecificationClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRelatedItemsDisplaySpecificationClassInstance), retValPtr, true);
            if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
            return retVal;
      } 
 
    public static global::Teigha.Core.OdRxClass desc() 
      {        
        // desc, isA and queryX wrap their results with the flag false and never register them with
        // a transaction.
        global::Teigha.Core.OdRxClass retValue = (global::Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationClassInstance_desc(), false);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      } 

    public override global::Teigha.Core.OdRxClass isA() {
      global::Teigha.Core.OdRxClass ret = (global::Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationClassInstance_isA(swigCPtr), false);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
 
    public override global::Teigha.Core.OdRxObject queryX(global::Teigha.Core.OdRxClass protocolClass) 
      {        
        // The protocol class goes through OdRxClass.getCPtr, so a null one reaches native code as
        // a zero pointer.
        global::Teigha.Core.OdRxObject retValue = (global::Teigha.Core.OdRxObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxObject), TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationClassInstance_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      } 

    public static OdDgRelatedItemsDisplaySpecificationClassInstance createObject() 
      { var noMt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction(); var retValPtr = TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationClassInstance_createObject();
            OdDgRelatedItemsDisplaySpecificationClassInstance retVal = null;
            // Same ownership split as cast; the caller's object does not own the native instance
            // while a transaction is open.
            if (noMt != null) { noMt.AddObject(retVal = (OdDgRelatedItemsDisplaySpecificationClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRelatedItemsDisplaySpecificationClassInstance), retValPtr, true)); retVal = (OdDgRelatedItemsDisplaySpecificationClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRelatedItemsDisplaySpecificationClassInstance), retValPtr, false); }
            else retVal = (OdDgRelatedItemsDisplaySpecificationClassInstance)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgRelatedItemsDisplaySpecificationClassInstance), retValPtr, true);
            if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
            return retVal;
       } 
 
    /// <summary>
    /// These accessors are virtual so a subclass can replace them; this implementation reads from
    /// the native object each time and caches nothing.
    /// </summary>
    public virtual string getParentClass()
      {        
        string retValue = TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationClassInstance_getParentClass(swigCPtr);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      } 
 
    public virtual void setParentClass(string strValue)
      {
        TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationClassInstance_setParentClass(swigCPtr, strValue);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      } 

      

    /// <summary>
    /// Reads and writes the relationship path as a single string on the native object, separate
    /// from the parent class name.
    /// </summary>
    public virtual string getRelationshipPath()
      {        
        string retValue = TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationClassInstance_getRelationshipPath(swigCPtr);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      } 
 
    public virtual void setRelationshipPath(string strValue)
      {
        TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationClassInstance_setRelationshipPath(swigCPtr, strValue);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      } 

      

    /// <summary>
    /// Read this count before indexing: the item methods below pass the raw uint index straight
    /// through with no managed range check, so bounds handling is left to native code.
    /// </summary>
    public virtual uint getDerivedClassesItemCount()
      {        
        uint retValue = TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationClassInstance_getDerivedClassesItemCount(swigCPtr);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      } 
 
    /// <summary>
    /// Returns the name stored at uIndex in the derived class list.
    /// </summary>
    public virtual string getDerivedClassesItem(uint uIndex)
      {        
        string retValue = TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationClassInstance_getDerivedClassesItem(swigCPtr, uIndex);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      } 
 
    /// <summary>
    /// Replaces the entry at uIndex; adding an entry goes through addDerivedClassesItem, which
    /// takes no index.
    /// </summary>
    public virtual void setDerivedClassesItem(uint uIndex, string strValue)
      {
        TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationClassInstance_setDerivedClassesItem(swigCPtr, uIndex, strValue);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      } 
 
    public virtual void addDerivedClassesItem(string strValue)
      {
        TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationClassInstance_addDerivedClassesItem(swigCPtr, strValue);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      } 
 
    /// <summary>
    /// Removes by index, with the same unchecked uint as the getter and setter.
    /// </summary>
    public virtual void deleteDerivedClassesItem(uint uIndex)
      {
        TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationClassInstance_deleteDerivedClassesItem(swigCPtr, uIndex);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      } 

      

    public static OdDgECClassReference getDefaultClassReference()
      {        
        // Constructs the reference directly with the flag true instead of going through the memory
        // manager, so the current transaction is not consulted.
        OdDgECClassReference retValue = new OdDgECClassReference(TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationClassInstance_getDefaultClassReference(), true);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      } 

      
    /// <summary>
    /// Resolves the native class name from a raw pointer without needing an instance, hiding the
    /// base version.
    /// </summary>
    protected new static string getRealClassName(global::System.IntPtr ptr)
      {
        string retValue = TG_DbPINVOKE.OdDgRelatedItemsDisplaySpecificationClassInstance_getRealClassName(ptr);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      }
 
}

}
