/*
 * Wraps a native section manager object as a managed OdDbObject. Every method forwards to a
 * TD_DbPINVOKE entry point through the native pointer held in swigCPtr, then rethrows any
 * exception the native side left pending. Methods that hand back new objects share one ownership
 * rule: cast, createObject, the getSection and getLiveSection overloads, and newIterator. When a
 * MemoryTransaction is current, an owning wrapper goes into the transaction and the caller gets a
 * non-owning one; otherwise the caller's wrapper owns the pointer. Sections can be looked up by
 * name, fetched as the live section, counted, or walked with the iterator from newIterator.
 */
namespace Teigha.TD {
  using System;
  using System.Runtime.InteropServices;
  using Teigha.Core;

  public class OdDbSectionManager : OdDbObject {
    /// <summary>
    /// Native pointer typed as this class; the base class is given the upcast pointer instead, so
    /// the two values can differ.
    /// </summary>
    private HandleRef swigCPtr;
    private object locker = new object();

    /// <summary>
    /// cMemoryOwn goes to the base class, which decides whether the native object is released along
    /// with this wrapper.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public OdDbSectionManager(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbSectionManager_SWIGUpcast(cPtr), cMemoryOwn) {
      // HandleRef keeps this wrapper reachable for the duration of each native call that uses the
      // pointer.
      swigCPtr = new HandleRef(this, cPtr);
    }

    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public static HandleRef getCPtr(OdDbSectionManager obj) {
      // A null wrapper maps to a zero pointer, so native calls receive a null object instead of a
      // NullReferenceException being raised here.
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    public static new OdDbSectionManager cast(Teigha.Core.OdRxObject pObj) {
      // The current transaction is read before the native call so that the result can be
      // registered with it.
      Teigha.Core.MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      // A null pObj reaches the native cast as a zero pointer through OdRxObject.getCPtr.
      IntPtr cPtr = TD_DbPINVOKE.OdDbSectionManager_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
      OdDbSectionManager ret = null;
      if (trans != null) {
        // Two wrappers share the same pointer. The one added to the transaction owns it (true) and
        // the returned one does not (false), so release follows the transaction rather than the
        // returned wrapper.
        trans.AddObject((OdDbSectionManager)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSectionManager), cPtr, true));
        ret = (OdDbSectionManager)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSectionManager), cPtr, false);
      } else {
        // With no transaction, the returned wrapper is the only owner of the native object.
        ret = (OdDbSectionManager)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSectionManager), cPtr, true);
      }
      // Native errors are stored as pending rather than thrown across the boundary, and are
      // rethrown here only after the wrappers above have already been built.
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public static new Teigha.Core.OdRxClass desc() {
      // The class descriptor is wrapped with false, so this wrapper never releases it.
      Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbSectionManager_desc(), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override Teigha.Core.OdRxClass isA() {
      // Asks the native instance for its own class, unlike the static desc; it is wrapped without
      // ownership as well.
      Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbSectionManager_isA(swigCPtr), false); 
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
      // The result is wrapped as a plain OdRxObject without ownership, so a more specific type has
      // to be recovered through that type's cast.
      Teigha.Core.OdRxObject ret = (Teigha.Core.OdRxObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbSectionManager_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public static OdDbSectionManager createObject() {
      Teigha.Core.MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      // Creates a fresh native instance; its ownership then follows the same transaction rule as
      // cast.
      IntPtr cPtr = TD_DbPINVOKE.OdDbSectionManager_createObject();
      OdDbSectionManager ret = null;
      if (trans != null) {
        trans.AddObject((OdDbSectionManager)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSectionManager), cPtr, true));
        ret = (OdDbSectionManager)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSectionManager), cPtr, false);
      } else {
        ret = (OdDbSectionManager)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSectionManager), cPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public OdDbObjectId getSection(string pszName) {
      Teigha.Core.MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      // Finds the section by name and returns only its id, without opening it.
      IntPtr cPtr = TD_DbPINVOKE.OdDbSectionManager_getSection__SWIG_0(swigCPtr, pszName);
      OdDbObjectId ret = null;
      if (trans != null) {
        // The id is wrapped directly with new OdDbObjectId, but with the same owning and
        // non-owning split as the other results.
        trans.AddObject(new OdDbObjectId(cPtr, true));
        ret = new OdDbObjectId(cPtr, false);
      } else {
        ret = new OdDbObjectId(cPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public OdDbSection getSection(string pszName, OpenMode mode) {
      Teigha.Core.MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      // Same lookup by name, but the native side opens the section in the given mode, which is
      // passed as its int value.
      IntPtr cPtr = TD_DbPINVOKE.OdDbSectionManager_getSection__SWIG_1(swigCPtr, pszName, (int)mode);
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

    public OdDbObjectId getLiveSection() {
      Teigha.Core.MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      // Returns the id of the live section without opening it, under the same transaction rule.
      IntPtr cPtr = TD_DbPINVOKE.OdDbSectionManager_getLiveSection__SWIG_0(swigCPtr);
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

    public OdDbSection getLiveSection(OpenMode mode) {
      Teigha.Core.MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      // Opens the live section in the given mode and wraps it as an OdDbSection.
      IntPtr cPtr = TD_DbPINVOKE.OdDbSectionManager_getLiveSection__SWIG_1(swigCPtr, (int)mode);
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

    public int numSections() {
      // The count comes straight from the native object; nothing is cached on the managed side.
      int ret = TD_DbPINVOKE.OdDbSectionManager_numSections(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public OdDbSectionManagerIterator newIterator() {
      Teigha.Core.MemoryTransaction trans = MemoryManager.GetMemoryManager().GetCurrentTransaction();
      // Each call creates a separate native iterator, wrapped and owned under the transaction
      // rule.
      IntPtr cPtr = TD_DbPINVOKE.OdDbSectionManager_newIterator(swigCPtr);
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

    public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
      // Reads fields from the DWG filer; the native int result is cast to OdResult.
      int ret = TD_DbPINVOKE.OdDbSectionManager_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (Teigha.Core.OdResult)ret;
    }

    public override void dwgOutFields(OdDbDwgFiler pFiler) {
      // Writes fields to the DWG filer; failures surface only through the pending-exception check.
      TD_DbPINVOKE.OdDbSectionManager_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
      // Reads fields from the DXF filer and converts the native result code to OdResult.
      int ret = TD_DbPINVOKE.OdDbSectionManager_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (Teigha.Core.OdResult)ret;
    }

    public override void dxfOutFields(OdDbDxfFiler pFiler) {
      // Writes fields to the DXF filer by passing the filer's native pointer through.
      TD_DbPINVOKE.OdDbSectionManager_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public virtual Teigha.Core.OdResult subGetClassID(IntPtr pClsid) {
      // pClsid is passed to native code unchanged, so the caller must supply memory for the class
      // id to be written into.
      int ret = TD_DbPINVOKE.OdDbSectionManager_subGetClassID(swigCPtr, pClsid);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (Teigha.Core.OdResult)ret;
    }

    protected static new string getRealClassName(IntPtr ptr) {
      // Takes a raw pointer rather than a wrapper, so it can name the native class of an object
      // that has no wrapper yet.
      string ret = TD_DbPINVOKE.OdDbSectionManager_getRealClassName(ptr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
      // Forwards unchanged to drawableType under a separately named virtual method.
      return drawableType();
    }
  }

}
