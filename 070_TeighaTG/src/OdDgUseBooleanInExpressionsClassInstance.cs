/*
 * Wraps a native EC class instance that has no properties of its own, offering only creation,
 * casting, runtime class lookup and a static default class reference. cast and createObject take
 * the current memory transaction first. If one is open, the transaction receives an owning wrapper
 * and the caller gets a non-owning one over the same pointer. Otherwise the caller's wrapper owns
 * the pointer. desc, isA and queryX never take ownership of what they return. After each native
 * call, any exception the native side left pending is rethrown.
 */
using System;
using System.Runtime.InteropServices;
using Teigha.Core;
namespace Teigha.TG
{
  public class OdDgUseBooleanInExpressionsClassInstance : OdDgECClassInstance
  {
    /// <summary>
    /// Pointer kept in its original, non-upcast form for this class's native calls.
    /// </summary>
    private HandleRef swigCPtr;
    private object locker = new object();
    [global::System.ComponentModel.EditorBrowsable( global::System.ComponentModel.EditorBrowsableState.Never )]
    public OdDgUseBooleanInExpressionsClassInstance( System.IntPtr cPtr, bool cMemoryOwn ) : base( TG_DbPINVOKE.OdDgUseBooleanInExpressionsClassInstance_SWIGUpcast( cPtr ), cMemoryOwn )
    {
      // By this point the base constructor already holds the upcast pointer and the ownership
      // flag.
      swigCPtr = new HandleRef( this, cPtr );
    }

    [global::System.ComponentModel.EditorBrowsable( global::System.ComponentModel.EditorBrowsableState.Never )]
    public static HandleRef getCPtr( OdDgUseBooleanInExpressionsClassInstance obj )
    {
      // A null argument produces a zero handle rather than a managed exception.
      return obj != null ? obj.swigCPtr : new HandleRef( null, System.IntPtr.Zero );
    }

    new public static OdDgUseBooleanInExpressionsClassInstance cast( OdRxObject pObj )
    {
      // Captured before the native cast; this transaction decides which wrapper owns the result.
      MemoryTransaction transaction = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      System.IntPtr res = TG_DbPINVOKE.OdDgUseBooleanInExpressionsClassInstance_cast( OdRxObject.getCPtr( pObj ) );
      OdDgUseBooleanInExpressionsClassInstance resObject = null;
      if( transaction != null )
      {
        // The transaction's wrapper is the owning one. The 'as' conversion turns a wrapper of
        // another type into null.
        transaction.AddObject( Helpers.odrxCreateObjectInternalUniversal( typeof( OdDgUseBooleanInExpressionsClassInstance ), res, true ) as OdDgUseBooleanInExpressionsClassInstance );
        resObject = Helpers.odrxCreateObjectInternalUniversal( typeof( OdDgUseBooleanInExpressionsClassInstance ), res, false ) as OdDgUseBooleanInExpressionsClassInstance;
      }
      else
        resObject = Helpers.odrxCreateObjectInternalUniversal( typeof( OdDgUseBooleanInExpressionsClassInstance ), res, true ) as OdDgUseBooleanInExpressionsClassInstance;
      // Runs after wrapping and registration, so a failed cast may leave an object added to the
      // transaction.
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return resObject;
    }

    public static OdRxClass desc()
    {
      // No ownership is taken of the class descriptor.
      OdRxClass result = Helpers.odrxCreateObjectInternalUniversal( typeof( OdRxClass ), TG_DbPINVOKE.OdDgUseBooleanInExpressionsClassInstance_desc(), false ) as OdRxClass;
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return result;
    }

    public override OdRxClass isA()
    {
      OdRxClass result = Helpers.odrxCreateObjectInternalUniversal( typeof( OdRxClass ), TG_DbPINVOKE.OdDgUseBooleanInExpressionsClassInstance_isA( swigCPtr ), false ) as OdRxClass;
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return result;
    }

    public override OdRxObject queryX( OdRxClass protocolClass )
    {
      OdRxObject res = Helpers.odrxCreateObjectInternalUniversal( typeof( OdRxObject ), TG_DbPINVOKE.OdDgUseBooleanInExpressionsClassInstance_queryX( swigCPtr, OdRxClass.getCPtr( protocolClass ) ), false );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return res;
    }

    public static OdDgUseBooleanInExpressionsClassInstance createObject()
    {
      MemoryTransaction transaction = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      System.IntPtr res = TG_DbPINVOKE.OdDgUseBooleanInExpressionsClassInstance_createObject();
      OdDgUseBooleanInExpressionsClassInstance resObject = null;
      if( transaction != null )
      {
        // Same ownership split as in cast; a type mismatch here throws InvalidCastException
        // instead of giving null.
        transaction.AddObject( (OdDgUseBooleanInExpressionsClassInstance)Helpers.odrxCreateObjectInternalUniversal( typeof( OdDgUseBooleanInExpressionsClassInstance ), res, true ) );
        resObject = (OdDgUseBooleanInExpressionsClassInstance)Helpers.odrxCreateObjectInternalUniversal( typeof( OdDgUseBooleanInExpressionsClassInstance ), res, false );
      }
      else
        resObject = (OdDgUseBooleanInExpressionsClassInstance)Helpers.odrxCreateObjectInternalUniversal( typeof( OdDgUseBooleanInExpressionsClassInstance ), res, true );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return resObject;
    }

    public static OdDgECClassReference getDefaultClassReference()
    {
      // Always an owning wrapper, independent of any memory transaction.
      OdDgECClassReference result = new OdDgECClassReference( TG_DbPINVOKE.OdDgUseBooleanInExpressionsClassInstance_getDefaultClassReference(), true );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return result;
    }

    /// <summary>
    /// Pointer-based static method hiding the inherited one of the same name.
    /// </summary>
    new protected static string getRealClassName( System.IntPtr ptr )
    {
      string _ret = TG_DbPINVOKE.OdDgUseBooleanInExpressionsClassInstance_getRealClassName( ptr );
      if( TG_DbPINVOKE.SWIGPendingException.Pending ) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return _ret;
    }

  }

}
