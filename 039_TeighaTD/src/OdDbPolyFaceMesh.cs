/*
 * Wraps a native polyface mesh entity so managed code can build, read, draw and file it. Each
 * method passes the native pointer held in swigCPtr, plus the handles of its arguments, to a
 * TD_DbPINVOKE entry point, then turns the result into a managed wrapper, an object id or an
 * OdResult. After each native call, any pending exception recorded on the native side is rethrown.
 * Object-returning methods consult the current MemoryTransaction to decide which wrapper owns the
 * native object. Vertices and face records are added with appendVertex and appendFaceRecord, then
 * reached by id through openVertex or by walking vertexIterator.
 */
namespace Teigha.TD {

using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

public class OdDbPolyFaceMesh : OdDbEntity {
  /// <summary>
  /// Native pointer to this object typed as OdDbPolyFaceMesh. The base class receives the upcast
  /// pointer instead. Wrapping it in a HandleRef keeps this wrapper reachable for the garbage
  /// collector while a native call that uses it is running.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// The base constructor gets the pointer converted by OdDbPolyFaceMesh_SWIGUpcast, while this
  /// class keeps the unconverted cPtr for its own native calls. cMemoryOwn is passed to the base
  /// unchanged.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public OdDbPolyFaceMesh(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbPolyFaceMesh_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null obj yields a HandleRef over IntPtr.Zero, so the native side receives a null pointer
  /// instead of managed code throwing NullReferenceException.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDbPolyFaceMesh obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Asks the native side to cast pObj to a polyface mesh. With a transaction open, two wrappers
  /// are built over the same pointer. The one with ownership true goes to the transaction, and the
  /// caller gets one created with ownership false. With no transaction, the caller's wrapper is
  /// created with ownership true.
  /// </summary>
  public static OdDbPolyFaceMesh cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction transaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr swigResult = TD_DbPINVOKE.OdDbPolyFaceMesh_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDbPolyFaceMesh ret = null;
    if (transaction != null) {
      transaction.AddObject((OdDbPolyFaceMesh)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPolyFaceMesh), swigResult, true));  // Take ownership before registering in SWIG
      ret = (OdDbPolyFaceMesh)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPolyFaceMesh), swigResult, false);
    } else {
      ret = (OdDbPolyFaceMesh)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPolyFaceMesh), swigResult, true);
    }
    // The pending-exception check runs only after the wrappers are built. A failed native cast has
    // therefore already added a wrapper to the transaction when this throws.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the class descriptor through a wrapper created with ownership false. It is never
  /// handed to a transaction.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbPolyFaceMesh_desc(), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the runtime class of the native object behind swigCPtr, wrapped with ownership false
  /// like desc.
  /// </summary>
  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbPolyFaceMesh_isA(swigCPtr), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Looks up protocolClass on the native object. The result is typed only as OdRxObject and
  /// wrapped with ownership false, so callers cast it themselves.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbPolyFaceMesh_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates a new native mesh and applies the same transaction ownership split as cast. Without a
  /// transaction, the returned wrapper is created with ownership true.
  /// </summary>
  public static OdDbPolyFaceMesh createObject() {
    Teigha.Core.MemoryTransaction transaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr swigResult = TD_DbPINVOKE.OdDbPolyFaceMesh_createObject();
    OdDbPolyFaceMesh ret = null;
    if (transaction != null) {
      transaction.AddObject((OdDbPolyFaceMesh)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPolyFaceMesh), swigResult, true));  // Take ownership before registering in SWIG
      ret = (OdDbPolyFaceMesh)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPolyFaceMesh), swigResult, false);
    } else {
      ret = (OdDbPolyFaceMesh)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPolyFaceMesh), swigResult, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The count comes back as a short from the native call. The managed side never widens it.
  /// </summary>
  public short numVertices() {
    short ret = TD_DbPINVOKE.OdDbPolyFaceMesh_numVertices(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public short numFaces() {
    short ret = TD_DbPINVOKE.OdDbPolyFaceMesh_numFaces(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Adds pVertex to the mesh and returns the new vertex's id. The OdDbObjectId wrappers are
  /// constructed directly rather than through odrxCreateObjectInternalUniversal. The same ownership
  /// split applies: an owning id goes to the transaction, and the caller receives one created with
  /// ownership false.
  /// </summary>
  public OdDbObjectId appendVertex(OdDbPolyFaceMeshVertex pVertex) {
    Teigha.Core.MemoryTransaction transaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr swigResult = TD_DbPINVOKE.OdDbPolyFaceMesh_appendVertex(swigCPtr, OdDbPolyFaceMeshVertex.getCPtr(pVertex));
    OdDbObjectId ret = null;
    if (transaction != null) {
      transaction.AddObject(new OdDbObjectId(swigResult, true));  // Take ownership before registering in SWIG
      ret = new OdDbObjectId(swigResult, false);
    } else {
      ret = new OdDbObjectId(swigResult, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Appends a face record in the same way as appendVertex. It returns an id wrapper whose
  /// ownership depends on whether a transaction is open.
  /// </summary>
  public OdDbObjectId appendFaceRecord(OdDbFaceRecord pFaceRecord) {
    Teigha.Core.MemoryTransaction transaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr swigResult = TD_DbPINVOKE.OdDbPolyFaceMesh_appendFaceRecord(swigCPtr, OdDbFaceRecord.getCPtr(pFaceRecord));
    OdDbObjectId ret = null;
    if (transaction != null) {
      transaction.AddObject(new OdDbObjectId(swigResult, true));  // Take ownership before registering in SWIG
      ret = new OdDbObjectId(swigResult, false);
    } else {
      ret = new OdDbObjectId(swigResult, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Opens the vertex named by subObjId in the given mode. mode is passed as its int value, and
  /// openErasedOne is forwarded unchanged.
  /// </summary>
  public OdDbPolyFaceMeshVertex openVertex(OdDbObjectId subObjId, OpenMode mode, bool openErasedOne) {
    Teigha.Core.MemoryTransaction transaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr swigResult = TD_DbPINVOKE.OdDbPolyFaceMesh_openVertex__SWIG_0(swigCPtr, OdDbObjectId.getCPtr(subObjId), (int)mode, openErasedOne);
    OdDbPolyFaceMeshVertex ret = null;
    if (transaction != null) {
      transaction.AddObject((OdDbPolyFaceMeshVertex)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPolyFaceMeshVertex), swigResult, true));  // Take ownership before registering in SWIG
      ret = (OdDbPolyFaceMeshVertex)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPolyFaceMeshVertex), swigResult, false);
    } else {
      ret = (OdDbPolyFaceMeshVertex)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPolyFaceMeshVertex), swigResult, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Calls a separate native entry point that takes no openErasedOne argument. The choice for
  /// erased vertices is left to the native side.
  /// </summary>
  public OdDbPolyFaceMeshVertex openVertex(OdDbObjectId subObjId, OpenMode mode) {
    Teigha.Core.MemoryTransaction transaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr swigResult = TD_DbPINVOKE.OdDbPolyFaceMesh_openVertex__SWIG_1(swigCPtr, OdDbObjectId.getCPtr(subObjId), (int)mode);
    OdDbPolyFaceMeshVertex ret = null;
    if (transaction != null) {
      transaction.AddObject((OdDbPolyFaceMeshVertex)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPolyFaceMeshVertex), swigResult, true));  // Take ownership before registering in SWIG
      ret = (OdDbPolyFaceMeshVertex)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPolyFaceMeshVertex), swigResult, false);
    } else {
      ret = (OdDbPolyFaceMeshVertex)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPolyFaceMeshVertex), swigResult, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Opens the sequence-end object in the given mode. The wrapper follows the transaction ownership
  /// rule used by openVertex.
  /// </summary>
  public OdDbSequenceEnd openSequenceEnd(OpenMode mode) {
    Teigha.Core.MemoryTransaction transaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr swigResult = TD_DbPINVOKE.OdDbPolyFaceMesh_openSequenceEnd(swigCPtr, (int)mode);
    OdDbSequenceEnd ret = null;
    if (transaction != null) {
      transaction.AddObject((OdDbSequenceEnd)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSequenceEnd), swigResult, true));  // Take ownership before registering in SWIG
      ret = (OdDbSequenceEnd)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSequenceEnd), swigResult, false);
    } else {
      ret = (OdDbSequenceEnd)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSequenceEnd), swigResult, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Issues the native clear with no managed bookkeeping. Wrappers obtained earlier from this mesh
  /// are not touched here.
  /// </summary>
  public void clear() {
    TD_DbPINVOKE.OdDbPolyFaceMesh_clear(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns a native iterator over the mesh's vertices. With a transaction open, the transaction
  /// holds the owning wrapper and the caller gets a non-owning one.
  /// </summary>
  public OdDbObjectIterator vertexIterator() {
    Teigha.Core.MemoryTransaction transaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr swigResult = TD_DbPINVOKE.OdDbPolyFaceMesh_vertexIterator(swigCPtr);
    OdDbObjectIterator ret = null;
    if (transaction != null) {
      transaction.AddObject((OdDbObjectIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbObjectIterator), swigResult, true));  // Take ownership before registering in SWIG
      ret = (OdDbObjectIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbObjectIterator), swigResult, false);
    } else {
      ret = (OdDbObjectIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbObjectIterator), swigResult, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Draws the mesh through pWd and returns the native boolean result unchanged.
  /// </summary>
  public override bool subWorldDraw(Teigha.Core.OdGiWorldDraw pWd) {
    bool ret = TD_DbPINVOKE.OdDbPolyFaceMesh_subWorldDraw(swigCPtr, Teigha.Core.OdGiWorldDraw.getCPtr(pWd));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Reads fields from a DWG filer. The native int status is cast straight to OdResult without any
  /// check that it is a defined value.
  /// </summary>
  public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbPolyFaceMesh_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Writes the mesh's fields to the DWG filer. No status is returned, so a native failure surfaces
  /// only through the pending-exception check.
  /// </summary>
  public override void dwgOutFields(OdDbDwgFiler pFiler) {
    TD_DbPINVOKE.OdDbPolyFaceMesh_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Reads fields from a DXF filer. The int status is cast to OdResult, as in dwgInFields.
  /// </summary>
  public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbPolyFaceMesh_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbPolyFaceMesh_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// dxfOut and dxfIn are separate native entry points from the Fields variants above. They are
  /// routed here in the same way.
  /// </summary>
  public override void dxfOut(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbPolyFaceMesh_dxfOut(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public override Teigha.Core.OdResult dxfIn(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbPolyFaceMesh_dxfIn(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// pClsid is passed to the native side as a raw pointer with no marshalling. The caller must
  /// supply memory the native call can write into.
  /// </summary>
  public override Teigha.Core.OdResult subGetClassID(IntPtr pClsid) {
    int ret = TD_DbPINVOKE.OdDbPolyFaceMesh_subGetClassID(swigCPtr, pClsid);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Uses the R12 DXF entry points, which are distinct from dxfInFields and dxfOutFields. The
  /// status is cast to OdResult.
  /// </summary>
  public override Teigha.Core.OdResult dxfInFields_R12(OdDbDxfFiler pFiler) {
    int ret = TD_DbPINVOKE.OdDbPolyFaceMesh_dxfInFields_R12(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override void dxfOutFields_R12(OdDbDxfFiler pFiler) {
    TD_DbPINVOKE.OdDbPolyFaceMesh_dxfOutFields_R12(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Runs the native close handling. Any pending native exception is rethrown afterwards.
  /// </summary>
  public override void subClose() {
    TD_DbPINVOKE.OdDbPolyFaceMesh_subClose(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns the native planarity test for the mesh unchanged.
  /// </summary>
  public override bool isPlanar() {
    bool ret = TD_DbPINVOKE.OdDbPolyFaceMesh_isPlanar(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// plane is filled in through its handle. planarity is written directly by the native call
  /// through the out parameter, so it is set before the pending-exception check can throw.
  /// </summary>
  public override Teigha.Core.OdResult getPlane(Teigha.Core.OdGePlane plane, out Planarity planarity) {
    int ret = TD_DbPINVOKE.OdDbPolyFaceMesh_getPlane(swigCPtr, Teigha.Core.OdGePlane.getCPtr(plane), out planarity);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Declared virtual in this class. It passes xfm's handle and returns the native status as
  /// OdResult.
  /// </summary>
  public virtual Teigha.Core.OdResult subTransformBy(Teigha.Core.OdGeMatrix3d xfm) {
    int ret = TD_DbPINVOKE.OdDbPolyFaceMesh_subTransformBy(swigCPtr, Teigha.Core.OdGeMatrix3d.getCPtr(xfm));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Fills extents through its handle and returns the status. The managed code never inspects the
  /// extents.
  /// </summary>
  public virtual Teigha.Core.OdResult subGetGeomExtents(Teigha.Core.OdGeExtents3d extents) {
    int ret = TD_DbPINVOKE.OdDbPolyFaceMesh_subGetGeomExtents(swigCPtr, Teigha.Core.OdGeExtents3d.getCPtr(extents));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// subExplode and explodeGeometry use different native entry points. Both append results to
  /// entitySet through its handle and return a status.
  /// </summary>
  public virtual Teigha.Core.OdResult subExplode(Teigha.Core.OdRxObjectPtrArray entitySet) {
    int ret = TD_DbPINVOKE.OdDbPolyFaceMesh_subExplode(swigCPtr, Teigha.Core.OdRxObjectPtrArray.getCPtr(entitySet));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public override Teigha.Core.OdResult explodeGeometry(Teigha.Core.OdRxObjectPtrArray entitySet) {
    int ret = TD_DbPINVOKE.OdDbPolyFaceMesh_explodeGeometry(swigCPtr, Teigha.Core.OdRxObjectPtrArray.getCPtr(entitySet));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// type is passed as its int value, and gsMark as the raw IntPtr. The point, matrix and arrays go
  /// by handle, so subentPaths and pEntAndInsertStack are filled on the native side.
  /// </summary>
  public virtual Teigha.Core.OdResult subGetSubentPathsAtGsMarker(Teigha.Core.SubentType type, System.IntPtr gsMark, Teigha.Core.OdGePoint3d arg2, Teigha.Core.OdGeMatrix3d arg3, OdDbFullSubentPathArray subentPaths, OdDbObjectIdArray pEntAndInsertStack) {
    int ret = TD_DbPINVOKE.OdDbPolyFaceMesh_subGetSubentPathsAtGsMarker(swigCPtr, (int)type, gsMark, Teigha.Core.OdGePoint3d.getCPtr(arg2), Teigha.Core.OdGeMatrix3d.getCPtr(arg3), OdDbFullSubentPathArray.getCPtr(subentPaths), OdDbObjectIdArray.getCPtr(pEntAndInsertStack));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Fills gsMarkers with the markers for subPath through its handle. The native status is returned
  /// as OdResult.
  /// </summary>
  public virtual Teigha.Core.OdResult subGetGsMarkersAtSubentPath(OdDbFullSubentPath subPath, Teigha.Core.OdGsMarkerArray gsMarkers) {
    int ret = TD_DbPINVOKE.OdDbPolyFaceMesh_subGetGsMarkersAtSubentPath(swigCPtr, OdDbFullSubentPath.getCPtr(subPath), Teigha.Core.OdGsMarkerArray.getCPtr(gsMarkers));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Static and hides the base member of the same name via new. It works from a raw pointer rather
  /// than an instance and returns the native class name string for it.
  /// </summary>
  protected static new string getRealClassName(System.IntPtr ptr) {
    string ret = TD_DbPINVOKE.OdDbPolyFaceMesh_getRealClassName(ptr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Forwards to vertexIterator, so the transaction ownership rule of that method applies to the
  /// result.
  /// </summary>
  public OdDbObjectIterator vb_vertexIterator() {
    return vertexIterator();
  }

  /// <summary>
  /// The vb_ members from here on each forward to a same-named member without the prefix. That
  /// member is defined in a base class rather than here.
  /// </summary>
  public void vb_gripStatus(Teigha.Core.GripStat status) {
    gripStatus(status);
  }

  public Visibility vb_visibility() {
    return visibility();
  }

  public string vb_material() {
    return material();
  }

  public virtual CollisionType vb_collisionType() {
    return collisionType();
  }

  public string vb_linetype() {
    return linetype();
  }

  public Teigha.Core.LineWeight vb_lineWeight() {
    return lineWeight();
  }

  public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() {
    return drawableType();
  }

}

}
