/*
 * Wraps a native EC class instance that carries a set name string, providing creation, casting,
 * runtime class lookup and a static default class reference. cast and createObject capture the
 * current memory transaction before calling into native code. With a transaction open, an owning
 * wrapper is handed to the transaction and a non-owning wrapper over the same pointer is returned.
 * With none, the caller's wrapper owns it. Class descriptors and queryX results are wrapped
 * without ownership. Each native call is followed by a check that rethrows any exception the
 * native side left pending.
 */
using System;
using System.Runtime.InteropServices;
using Teigha.Core;
namespace Teigha.TG
{
  public class OdDgUpgradedTagSetAttributesClassInstance : OdDgECClassInstance
  {
    /// <summary>
    /// Raw, non-upcast pointer used for this class's own entry points; the base keeps the upcast
    /// pointer.
    /// </summary>
    private HandleRef swigCPtr;
    private object locker = new object();
    [global::System.ComponentModel.EditorBrowsable( global::System.ComponentModel.EditorBrowsableState.Never )]
    public OdDgUpgradedTagSetAttributesClassInstance( System.IntPtr cPtr, bool cMemoryOwn ) : base( TG_DbPINVOKE.OdDgUpgradedTagSetAttributesClassInstance_SWIGUpcast( cPtr ), cMemoryOwn )
    {
      // Set after the base constructor has already taken the upcast pointer and the ownership
      // flag.
      swigCPtr = new HandleRef( this, cPtr );
    }

    [global::System.ComponentModel.EditorBrowsable( global::System.ComponentModel.EditorBrowsableState.Never )]
    public static HandleRef getCPtr( OdDgUpgradedTagSetAttributesClassInstance obj )
    {
      // Null becomes a zero handle, letting native code see a null pointer.
      return obj != null ? obj.swigCPtr : new HandleRef( null, System.IntPtr.Zero );
    }

    new public static OdDgUpgradedTagSetAttributesClassInstance cast( OdRxObject pObj )
    {
      // Read before the native cast, so the transaction current at call time decides ownership of
      // the result.
      MemoryTransaction transaction = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      System.IntPtr res = TG_DbPINVOKE.OdDgUpgradedTagSetAttributesClassInstance_cast( OdRxObject.getCPtr( pObj ) );
      OdDgUpgradedTagSetAttributesClassInstance resObject = null;
      if( transaction != null )
      {
        // Only this registered wrapper owns the pointer. The 'as' conversion gives null if the
        // wrapper built is not of this type.
        transaction.AddObject( Helpers.odrxCreateObjectInternalUniversal( typeof( OdDgUpgradedTagSetAttributesClassInstance ), res, true ) as OdDgUpgradedTagSetAttributesClassInstance );
        resObject = Helpers.odrxCreateObjectInternalUniversal( typeof( OdDgUpgradedTagSetAttributesClassInstance ), res, false ) as OdDgUpgradedTagSetAttributesClassInstance;
      }
      else
        resObject = Helpers.odrxCreateObjectInternalUniversal( typeof( OdDgUpgradedTagSetAttributesClassInstance ), res, true ) as OdDgUpgradedTagSetAttributesClassInstance;
      // Checked after the wrappers exist, so a failing cast can still have registered an object
      // with the transaction.
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return resObject;
    }

    public static OdRxClass desc()
    {
      // Ownership false, so the shared descriptor is not released through this wrapper.
      OdRxClass result = Helpers.odrxCreateObjectInternalUniversal( typeof( OdRxClass ), TG_DbPINVOKE.OdDgUpgradedTagSetAttributesClassInstance_desc(), false ) as OdRxClass;
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return result;
    }

    public override OdRxClass isA()
    {
      OdRxClass result = Helpers.odrxCreateObjectInternalUniversal( typeof( OdRxClass ), TG_DbPINVOKE.OdDgUpgradedTagSetAttributesClassInstance_isA( swigCPtr ), false ) as OdRxClass;
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return result;
    }

    public override OdRxObject queryX( OdRxClass protocolClass )
    {
      // The returned object is wrapped without ownership and typed only as OdRxObject, so callers
      // must cast it.
      OdRxObject res = Helpers.odrxCreateObjectInternalUniversal( typeof( OdRxObject ), TG_DbPINVOKE.OdDgUpgradedTagSetAttributesClassInstance_queryX( swigCPtr, OdRxClass.getCPtr( protocolClass ) ), false );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return res;
    }

    public static OdDgUpgradedTagSetAttributesClassInstance createObject()
    {
      MemoryTransaction transaction = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      System.IntPtr res = TG_DbPINVOKE.OdDgUpgradedTagSetAttributesClassInstance_createObject();
      OdDgUpgradedTagSetAttributesClassInstance resObject = null;
      if( transaction != null )
      {
        // Ownership is split as in cast, but the direct cast here throws InvalidCastException on a
        // type mismatch instead of yielding null.
        transaction.AddObject( (OdDgUpgradedTagSetAttributesClassInstance)Helpers.odrxCreateObjectInternalUniversal( typeof( OdDgUpgradedTagSetAttributesClassInstance ), res, true ) );
        resObject = (OdDgUpgradedTagSetAttributesClassInstance)Helpers.odrxCreateObjectInternalUniversal( typeof( OdDgUpgradedTagSetAttributesClassInstance ), res, false );
      }
      else
        resObject = (OdDgUpgradedTagSetAttributesClassInstance)Helpers.odrxCreateObjectInternalUniversal( typeof( OdDgUpgradedTagSetAttributesClassInstance ), res, true );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return resObject;
    }

    public virtual string getSetName()
    {
      string ret = TG_DbPINVOKE.OdDgUpgradedTagSetAttributesClassInstance_getSetName( swigCPtr );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual void setSetName( string strValue )
    {
      // The string is handed to the native setter as is; any rejection surfaces only through the
      // pending-exception check.
      TG_DbPINVOKE.OdDgUpgradedTagSetAttributesClassInstance_setSetName( swigCPtr, strValue );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public static OdDgECClassReference getDefaultClassReference()
    {
      // This wrapper always owns its native reference; the memory transaction plays no part here.
      OdDgECClassReference result = new OdDgECClassReference( TG_DbPINVOKE.OdDgUpgradedTagSetAttributesClassInstance_getDefaultClassReference(), true );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return result;
    }

    /// <summary>
    /// Static and pointer-based, hiding the inherited method of the same name.
    /// </summary>
    new protected static string getRealClassName( System.IntPtr ptr )
    {
      string _ret = TG_DbPINVOKE.OdDgUpgradedTagSetAttributesClassInstance_getRealClassName( ptr );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return _ret;
    }

  }

}
