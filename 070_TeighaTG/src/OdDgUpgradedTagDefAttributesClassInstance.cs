/*
 * Wraps a native EC class instance that carries an integer ID, providing creation, casting,
 * runtime class lookup and a static default class reference. cast and createObject read the
 * current memory transaction before the native call. If a transaction is open, they register one
 * owning wrapper with it and return a second, non-owning wrapper over the same pointer. Otherwise
 * the returned wrapper owns the pointer. desc, isA and queryX wrap their results with ownership
 * false, so those native objects are never freed through these wrappers. After every native call,
 * a pending native exception is rethrown.
 */
using System;
using System.Runtime.InteropServices;
using Teigha.Core;
namespace Teigha.TG
{
  public class OdDgUpgradedTagDefAttributesClassInstance : OdDgECClassInstance
  {
    /// <summary>
    /// Raw pointer for this class's own native calls; the base class holds the upcast form.
    /// </summary>
    private HandleRef swigCPtr;
    private object locker = new object();
    [global::System.ComponentModel.EditorBrowsable( global::System.ComponentModel.EditorBrowsableState.Never )]
    public OdDgUpgradedTagDefAttributesClassInstance( System.IntPtr cPtr, bool cMemoryOwn ) : base( TG_DbPINVOKE.OdDgUpgradedTagDefAttributesClassInstance_SWIGUpcast( cPtr ), cMemoryOwn )
    {
      // The base constructor has already stored the upcast pointer and ownership flag by the time
      // this line runs.
      swigCPtr = new HandleRef( this, cPtr );
    }

    [global::System.ComponentModel.EditorBrowsable( global::System.ComponentModel.EditorBrowsableState.Never )]
    public static HandleRef getCPtr( OdDgUpgradedTagDefAttributesClassInstance obj )
    {
      // A null wrapper yields a zero handle, so a native call receives a null pointer.
      return obj != null ? obj.swigCPtr : new HandleRef( null, System.IntPtr.Zero );
    }

    new public static OdDgUpgradedTagDefAttributesClassInstance cast( OdRxObject pObj )
    {
      // The transaction is fetched before the native cast, and that same transaction decides who
      // owns the result.
      MemoryTransaction transaction = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      System.IntPtr res = TG_DbPINVOKE.OdDgUpgradedTagDefAttributesClassInstance_cast( OdRxObject.getCPtr( pObj ) );
      OdDgUpgradedTagDefAttributesClassInstance resObject = null;
      if( transaction != null )
      {
        // Two wrappers over one pointer: only the one registered here owns it. The 'as' conversion
        // yields null if the built wrapper is not of this type.
        transaction.AddObject( Helpers.odrxCreateObjectInternalUniversal( typeof( OdDgUpgradedTagDefAttributesClassInstance ), res, true ) as OdDgUpgradedTagDefAttributesClassInstance );
        resObject = Helpers.odrxCreateObjectInternalUniversal( typeof( OdDgUpgradedTagDefAttributesClassInstance ), res, false ) as OdDgUpgradedTagDefAttributesClassInstance;
      }
      else
        resObject = Helpers.odrxCreateObjectInternalUniversal( typeof( OdDgUpgradedTagDefAttributesClassInstance ), res, true ) as OdDgUpgradedTagDefAttributesClassInstance;
      // The pending check runs only after the wrappers are built and registered, so a failed cast
      // may already have added an object to the transaction.
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return resObject;
    }

    public static OdRxClass desc()
    {
      // Ownership false: the returned class descriptor is not freed through this wrapper.
      OdRxClass result = Helpers.odrxCreateObjectInternalUniversal( typeof( OdRxClass ), TG_DbPINVOKE.OdDgUpgradedTagDefAttributesClassInstance_desc(), false ) as OdRxClass;
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return result;
    }

    public override OdRxClass isA()
    {
      OdRxClass result = Helpers.odrxCreateObjectInternalUniversal( typeof( OdRxClass ), TG_DbPINVOKE.OdDgUpgradedTagDefAttributesClassInstance_isA( swigCPtr ), false ) as OdRxClass;
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return result;
    }

    public override OdRxObject queryX( OdRxClass protocolClass )
    {
      OdRxObject res = Helpers.odrxCreateObjectInternalUniversal( typeof( OdRxObject ), TG_DbPINVOKE.OdDgUpgradedTagDefAttributesClassInstance_queryX( swigCPtr, OdRxClass.getCPtr( protocolClass ) ), false );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return res;
    }

    public static OdDgUpgradedTagDefAttributesClassInstance createObject()
    {
      MemoryTransaction transaction = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      System.IntPtr res = TG_DbPINVOKE.OdDgUpgradedTagDefAttributesClassInstance_createObject();
      OdDgUpgradedTagDefAttributesClassInstance resObject = null;
      if( transaction != null )
      {
        // Same ownership split as in cast: the transaction holds the owning wrapper and the caller
        // gets the non-owning one. Here a direct cast throws InvalidCastException rather than
        // giving null.
        transaction.AddObject( (OdDgUpgradedTagDefAttributesClassInstance)Helpers.odrxCreateObjectInternalUniversal( typeof( OdDgUpgradedTagDefAttributesClassInstance ), res, true ) );
        resObject = (OdDgUpgradedTagDefAttributesClassInstance)Helpers.odrxCreateObjectInternalUniversal( typeof( OdDgUpgradedTagDefAttributesClassInstance ), res, false );
      }
      else
        resObject = (OdDgUpgradedTagDefAttributesClassInstance)Helpers.odrxCreateObjectInternalUniversal( typeof( OdDgUpgradedTagDefAttributesClassInstance ), res, true );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return resObject;
    }

    public virtual int getID()
    {
      int ret = TG_DbPINVOKE.OdDgUpgradedTagDefAttributesClassInstance_getID( swigCPtr );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual void setID( int iValue )
    {
      TG_DbPINVOKE.OdDgUpgradedTagDefAttributesClassInstance_setID( swigCPtr, iValue );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public static OdDgECClassReference getDefaultClassReference()
    {
      // Unlike the other wrappers here, this reference always owns its native memory, whether or
      // not a transaction is open.
      OdDgECClassReference result = new OdDgECClassReference( TG_DbPINVOKE.OdDgUpgradedTagDefAttributesClassInstance_getDefaultClassReference(), true );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return result;
    }

    /// <summary>
    /// Takes a raw pointer and hides the base version of the same name.
    /// </summary>
    new protected static string getRealClassName( System.IntPtr ptr )
    {
      string _ret = TG_DbPINVOKE.OdDgUpgradedTagDefAttributesClassInstance_getRealClassName( ptr );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return _ret;
    }

  }

}
