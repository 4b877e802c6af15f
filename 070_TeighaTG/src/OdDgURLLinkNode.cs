/*
 * Wraps a native URL link node so managed code can read and change its name, URL and valid flag,
 * compare it with another link node and clone it. Each instance method passes the held native
 * handle to a TG_DbPINVOKE entry point, then rethrows any exception the native side left pending,
 * so native errors surface as managed exceptions straight after the call. Only clone builds a new
 * wrapper, and it gives that wrapper ownership depending on whether a memory transaction is open.
 */
using System;
using System.Runtime.InteropServices;
using Teigha.Core;
namespace Teigha.TG
{
  public class OdDgURLLinkNode : OdDgLinkNode
  {
    /// <summary>
    /// Holds the pointer exactly as passed in, while the base class receives the upcast one.
    /// HandleRef keeps this wrapper from being collected while a native call that uses the handle
    /// is still running.
    /// </summary>
    private HandleRef swigCPtr;
    private object locker = new object();
    [global::System.ComponentModel.EditorBrowsable( global::System.ComponentModel.EditorBrowsableState.Never )]
    public OdDgURLLinkNode( System.IntPtr cPtr, bool cMemoryOwn ) : base( TG_DbPINVOKE.OdDgURLLinkNode_SWIGUpcast( cPtr ), cMemoryOwn )
    {
      // Stored after the base constructor runs, so the base already holds the upcast pointer and
      // the ownership flag.
      swigCPtr = new HandleRef( this, cPtr );
    }

    [global::System.ComponentModel.EditorBrowsable( global::System.ComponentModel.EditorBrowsableState.Never )]
    public static HandleRef getCPtr( OdDgURLLinkNode obj )
    {
      // A null wrapper maps to a zero handle, so native calls get a null pointer instead of the
      // managed side throwing.
      return (obj != null) ? obj.swigCPtr : new HandleRef( null, System.IntPtr.Zero );
    }

    public OdDgURLLinkNode() : this( TG_DbPINVOKE.new_OdDgURLLinkNode(), true )
    {
      // The wrapper was built with ownership true, so it owns the native node it just allocated.
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public override OdDgLinkNode.OdDgLinkNodeType getType()
    {
      // The native side returns a plain integer, which is cast straight to the enum with no range
      // check.
      OdDgLinkNode.OdDgLinkNodeType ret = (OdDgLinkNode.OdDgLinkNodeType)TG_DbPINVOKE.OdDgURLLinkNode_getType( swigCPtr );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override string getName()
    {
      string ret = TG_DbPINVOKE.OdDgURLLinkNode_getName( swigCPtr );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override void setName( string strName )
    {
      TG_DbPINVOKE.OdDgURLLinkNode_setName( swigCPtr, strName );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public virtual string getURL()
    {
      string ret = TG_DbPINVOKE.OdDgURLLinkNode_getURL( swigCPtr );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual void setURL( string strURL )
    {
      TG_DbPINVOKE.OdDgURLLinkNode_setURL( swigCPtr, strURL );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public override bool getValidFlag()
    {
      bool ret = TG_DbPINVOKE.OdDgURLLinkNode_getValidFlag( swigCPtr );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void setValidFlag( bool bSet )
    {
      TG_DbPINVOKE.OdDgURLLinkNode_setValidFlag( swigCPtr, bSet );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public override bool clone( ref OdDgLinkNode pRet )
    {
      // pret starts as the handle of whatever pRet holds, or zero if pRet is null; the native
      // clone may replace it through the ref argument.
      System.IntPtr pret = OdDgLinkNode.getCPtr( pRet ).Handle;
      try
      {
        bool res = TG_DbPINVOKE.OdDgURLLinkNode_clone( swigCPtr, ref pret );
        if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
        return res;
      }
      finally
      {
        // This runs even when the native call or the pending-exception check throws, so pRet is
        // always rewrapped from pret. With an open transaction, an owning wrapper goes to the
        // transaction and pRet gets a non-owning one. Without one, pRet itself owns the clone.
        MemoryTransaction transaction = MemoryManager.GetMemoryManager().GetCurrentTransaction();
        if( transaction != null )
          transaction.AddObject( Helpers.odCreateObjectInternal<OdDgLinkNode>( typeof( OdDgLinkNode ), pret, true ) );
        pRet = Helpers.odCreateObjectInternal<OdDgLinkNode>( typeof( OdDgLinkNode ), pret, transaction == null );
      }
    }

    public override bool isEqual( OdDgLinkNode pObj )
    {
      bool ret = TG_DbPINVOKE.OdDgURLLinkNode_isEqual( swigCPtr, OdDgLinkNode.getCPtr( pObj ) );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Works from a raw pointer rather than an instance, and hides the base version of the same
    /// name.
    /// </summary>
    new protected static string getRealClassName( System.IntPtr ptr )
    {
      string _ret = TG_DbPINVOKE.OdDgURLLinkNode_getRealClassName( ptr );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return _ret;
    }

  }

}
