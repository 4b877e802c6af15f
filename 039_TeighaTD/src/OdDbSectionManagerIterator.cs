/*
 * Wraps a native iterator over the sections of an OdDbSectionManager, obtained from that manager's
 * newIterator or from createObject. The managed object keeps no position of its own. start, step
 * and done forward straight to the native iterator, and getSection reads the section it currently
 * refers to, either as an id or opened in a given mode. Each method rethrows any native exception
 * its call left pending. Methods returning new objects follow the manager's transaction rule: the
 * owning wrapper goes to the current MemoryTransaction and a non-owning one is returned, and
 * without a transaction the returned wrapper owns the pointer.
 */
namespace Teigha.TD {
  using System;
  using System.Runtime.InteropServices;
  using Teigha.Core;

  public class OdDbSectionManagerIterator : Teigha.Core.OdRxObject {
    /// <summary>
    /// Native pointer typed as the iterator; the base OdRxObject holds the upcast pointer passed in
    /// the constructor.
    /// </summary>
    private HandleRef swigCPtr;
    private object locker = new object();

    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public OdDbSectionManagerIterator(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbSectionManagerIterator_SWIGUpcast(cPtr), cMemoryOwn) {
      // Whether the native iterator is released with this wrapper depends on the cMemoryOwn value
      // given to the base class.
      swigCPtr = new HandleRef(this, cPtr);
    }

    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public static HandleRef getCPtr(OdDbSectionManagerIterator obj) {
      // A null iterator becomes a zero pointer rather than raising an exception here.
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    public static new OdDbSectionManagerIterator cast(Teigha.Core.OdRxObject pObj) {
      Teigha.Core.MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      // A null pObj is passed to the native cast as a zero pointer.
      IntPtr cPtr = TD_DbPINVOKE.OdDbSectionManagerIterator_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
      OdDbSectionManagerIterator ret = null;
      if (trans != null) {
        // The owning wrapper goes to the transaction and the returned wrapper does not own the
        // pointer.
        trans.AddObject((OdDbSectionManagerIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSectionManagerIterator), cPtr, true));
        ret = (OdDbSectionManagerIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSectionManagerIterator), cPtr, false);
      } else {
        ret = (OdDbSectionManagerIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSectionManagerIterator), cPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public static new Teigha.Core.OdRxClass desc() {
      // The class descriptor is wrapped without ownership.
      Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbSectionManagerIterator_desc(), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override Teigha.Core.OdRxClass isA() {
      // Reports the native instance's class, wrapped without ownership.
      Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbSectionManagerIterator_isA(swigCPtr), false); 
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
      // The result is returned as a plain non-owning OdRxObject.
      Teigha.Core.OdRxObject ret = (Teigha.Core.OdRxObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbSectionManagerIterator_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public static new OdDbSectionManagerIterator createObject() {
      Teigha.Core.MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      // Declared with new, so it hides the base class's createObject and returns this type. The
      // instance is made without any manager attached on the managed side.
      IntPtr cPtr = TD_DbPINVOKE.OdDbSectionManagerIterator_createObject();
      OdDbSectionManagerIterator ret = null;
      if (trans != null) {
        trans.AddObject((OdDbSectionManagerIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSectionManagerIterator), cPtr, true));
        ret = (OdDbSectionManagerIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSectionManagerIterator), cPtr, false);
      } else {
        ret = (OdDbSectionManagerIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSectionManagerIterator), cPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void start() {
      // Moves the native iterator back to its first position; no managed state is reset.
      TD_DbPINVOKE.OdDbSectionManagerIterator_start(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public void step() {
      // Advances the native position by one; done should be consulted before reading.
      TD_DbPINVOKE.OdDbSectionManagerIterator_step(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public bool done() {
      // The result reflects only the native iterator's position.
      bool ret = TD_DbPINVOKE.OdDbSectionManagerIterator_done(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public OdDbObjectId getSection() {
      Teigha.Core.MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      // Returns the id of the current section without opening it.
      IntPtr cPtr = TD_DbPINVOKE.OdDbSectionManagerIterator_getSection__SWIG_0(swigCPtr);
      OdDbObjectId ret = null;
      if (trans != null) {
        trans.AddObject(new OdDbObjectId(cPtr, true));
        ret = new OdDbObjectId(cPtr, false);
      } else {
        ret = new OdDbObjectId(cPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public OdDbSection getSection(OpenMode openMode) {
      Teigha.Core.MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      // Opens the current section in openMode, which is passed as its int value.
      IntPtr cPtr = TD_DbPINVOKE.OdDbSectionManagerIterator_getSection__SWIG_1(swigCPtr, (int)openMode);
      OdDbSection ret = null;
      if (trans != null) {
        trans.AddObject((OdDbSection)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSection), cPtr, true));
        ret = (OdDbSection)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSection), cPtr, false);
      } else {
        ret = (OdDbSection)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSection), cPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    protected static new string getRealClassName(IntPtr ptr) {
      // Works from a raw pointer, so it can report the native class name before a wrapper exists.
      string ret = TD_DbPINVOKE.OdDbSectionManagerIterator_getRealClassName(ptr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
  }

}
