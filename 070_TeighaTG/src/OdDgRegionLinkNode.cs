/*
 * Wraps a native link node for a region of a file, with region type, region type name, model name
 * and region name exposed as get/set pairs that each go straight to a TG_DbPINVOKE call. The
 * parameterless constructor creates the native node itself and takes ownership of it. clone copies
 * the node into a caller-supplied reference and then rewraps that reference according to the
 * memory manager's current transaction.
 */
namespace Teigha.TG
{
  using System;
  using System.Runtime.CompilerServices;

  public class OdDgRegionLinkNode : OdDgFileLinkNode
		
  {
    private global::System.Runtime.InteropServices.HandleRef swigCPtr;
    private object locker = new object();
    
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public OdDgRegionLinkNode(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgRegionLinkNode_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
    }

    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public static global::System.Runtime.InteropServices.HandleRef getCPtr(OdDgRegionLinkNode obj) {
      return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
    }

    /// <summary>
    /// Creates a new native node and owns it (true); the pending check runs only after the chained
    /// constructors have already wrapped the returned pointer.
    /// </summary>
    public OdDgRegionLinkNode() : this(TG_DbPINVOKE.new_OdDgRegionLinkNode(), true) {
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public override OdDgLinkNode.OdDgLinkNodeType getType()
      {        
        int retValue = TG_DbPINVOKE.OdDgRegionLinkNode_getType(swigCPtr);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        // Returns the general link-node kind from the base enum; getRegionType below returns the
        // region-specific kind.
        return (Teigha.TG.OdDgLinkNode.OdDgLinkNodeType)retValue;
      } 
 
    public OdDgRegionLinkNode.OdDgRegionLinkNodeType getRegionType()
      {        
        int retValue = TG_DbPINVOKE.OdDgRegionLinkNode_getRegionType(swigCPtr);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        // An int outside 0 to 2 still casts to OdDgRegionLinkNodeType without error, so callers
        // can receive undefined values.
        return (Teigha.TG.OdDgRegionLinkNode.OdDgRegionLinkNodeType)retValue;
      } 
 
    public void setRegionType(OdDgRegionLinkNode.OdDgRegionLinkNodeType uType)
      {
        // The enum is sent as its int value; for example, kSavedView reaches native code as 2.
        TG_DbPINVOKE.OdDgRegionLinkNode_setRegionType(swigCPtr, (int)uType);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      } 

      

    public enum OdDgRegionLinkNodeType
    {
      kUnknownRegion = 0,
      kReference = 1,
      kSavedView = 2
    }

    public string getRegionTypeName()
      {        
        string retValue = TG_DbPINVOKE.OdDgRegionLinkNode_getRegionTypeName(swigCPtr);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      } 
 
    public void setRegionTypeName(string strRegionTypeName)
      {
        TG_DbPINVOKE.OdDgRegionLinkNode_setRegionTypeName(swigCPtr, strRegionTypeName);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      } 

      

    /// <summary>
    /// Each getter reads from the native node on every call; this wrapper caches none of the
    /// strings.
    /// </summary>
    public string getModelName()
      {        
        string retValue = TG_DbPINVOKE.OdDgRegionLinkNode_getModelName(swigCPtr);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      } 
 
    public void setModelName(string strModelName)
      {
        TG_DbPINVOKE.OdDgRegionLinkNode_setModelName(swigCPtr, strModelName);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      } 

      

    public string getRegionName()
      {        
        string retValue = TG_DbPINVOKE.OdDgRegionLinkNode_getRegionName(swigCPtr);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      } 
 
    public void setRegionName(string strRegionName)
      {
        TG_DbPINVOKE.OdDgRegionLinkNode_setRegionName(swigCPtr, strRegionName);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      } 

      

    public override bool clone(ref OdDgLinkNode pRet)
      {        
        // The caller's current pRet is passed as a pointer, which is IntPtr.Zero when pRet is
        // null, and the native call may replace it.
        var pRet_cptr = global::Teigha.TG.OdDgLinkNode.getCPtr(pRet).Handle;
        try
        {
        bool retValue = TG_DbPINVOKE.OdDgRegionLinkNode_clone(swigCPtr, ref pRet_cptr); 
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
        }
        finally
        { 
          var noMt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction(); 
          // Runs even when the native call threw, so pRet is always rebuilt from whatever pointer
          // is left. With a transaction open, an owning wrapper goes to the transaction and pRet
          // gets a non-owning one; without one, pRet gets the owning wrapper because noMt == null
          // is true.
          if (noMt != null) noMt.AddObject(Teigha.Core.Helpers.odCreateObjectInternal<global::Teigha.TG.OdDgLinkNode>(typeof(OdDgLinkNode), pRet_cptr, true)); pRet = Teigha.Core.Helpers.odCreateObjectInternal<global::Teigha.TG.OdDgLinkNode>(typeof(OdDgLinkNode), pRet_cptr, noMt == null); 
        } } 

      

    public override bool isEqual(OdDgLinkNode pObj)
      {        
        // Compares against pObj's native object; a null pObj reaches native code as a zero pointer
        // through getCPtr.
        bool retValue = TG_DbPINVOKE.OdDgRegionLinkNode_isEqual(swigCPtr, global::Teigha.TG.OdDgLinkNode.getCPtr(pObj));
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      } 

      
    protected new static string getRealClassName(global::System.IntPtr ptr)
      {
        // Resolves the native class name from a raw pointer without needing an instance, hiding
        // the base version.
        string retValue = TG_DbPINVOKE.OdDgRegionLinkNode_getRealClassName(ptr);
        if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return retValue;
      }
 
}

}
