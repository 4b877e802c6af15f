/*
 * Exposes a native text entity to managed code. Each method passes the held native pointer into a
 * TD_DbPINVOKE entry point and converts the result into a managed wrapper, enum or primitive. It
 * then checks SWIGPendingException, so an error recorded during the native call is rethrown as a
 * managed exception before the method returns. Methods that hand back a native object (cast,
 * createObject, textStyle, setField and removeField by name) share one lifetime rule, chosen by
 * whether a MemoryTransaction is current. Property getters and setters act on the native object
 * directly, and no property value is kept in a managed field.
 */
namespace Teigha.TD {
  using System;
  using System.Runtime.InteropServices;
  
  public class OdDbText : OdDbEntity {
    /// <summary>
    /// Pointer to the native object as this derived type. The base class receives the upcast
    /// pointer instead, so the two may differ, and this one is the pointer used for every
    /// OdDbText_* call.
    /// </summary>
    private HandleRef swigCPtr;
    private object locker = new object();


    /// <summary>
    /// Wraps an existing native pointer. cMemoryOwn is handed to the base class and decides whether
    /// this wrapper is responsible for releasing the native object. It is hidden from editor
    /// completion, and the static factories below reach it through the shared helper.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public OdDbText(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbText_SWIGUpcast(cPtr), cMemoryOwn) {      
  swigCPtr = new HandleRef(this, cPtr);
    }

    /// <summary>
    /// Returns the pointer to pass to native calls. A null argument yields a HandleRef over
    /// IntPtr.Zero, so the native side receives a null pointer instead of the call failing in
    /// managed code.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public static HandleRef getCPtr(OdDbText obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    /// <summary>
    /// Asks the native side to cast pObj to this type and wraps whatever pointer comes back. The
    /// wrapping goes through the shared factory helper, whose bool argument sets whether that
    /// wrapper owns the native object.
    /// </summary>
    public static OdDbText cast(Teigha.Core.OdRxObject pObj) {
      // Read before the native call so that the result can be tied to the caller's transaction if
      // one is open.
      Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr cPtr = TD_DbPINVOKE.OdDbText_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
      OdDbText ret = null;
      // With a transaction open, two wrappers share cPtr. The owning one is registered with the
      // transaction, and the returned one does not own the object. Without a transaction, the
      // returned wrapper owns the native object itself.
      if (mtr != null) {
        mtr.AddObject((global::System.IDisposable)(OdDbText)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbText), cPtr, true));
        ret = (OdDbText)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbText), cPtr, false);
      } else {
        ret = (OdDbText)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbText), cPtr, true);
      }
      // Checked only after wrapping. In the transaction branch, the owning wrapper has already
      // been registered with the transaction by the time an error is rethrown here.
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Static class description for the type. It is wrapped with ownership false, so this wrapper
    /// does not release the native object it refers to.
    /// </summary>
    public static Teigha.Core.OdRxClass desc() {
      Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbText_desc(), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Same wrapping as desc but resolved through this instance's pointer, so the answer comes from
    /// the native object behind swigCPtr.
    /// </summary>
    public override Teigha.Core.OdRxClass isA() {
      Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TD_DbPINVOKE.OdDbText_isA(swigCPtr), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// The result is typed only as OdRxObject and is not owned. A caller that needs the protocol
    /// interface must cast it.
    /// </summary>
    public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
      Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), TD_DbPINVOKE.OdDbText_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Creates a new native text entity and applies the same transaction ownership rule as cast.
    /// </summary>
    public static OdDbText createObject() {
      Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr cPtr = TD_DbPINVOKE.OdDbText_createObject();
      OdDbText ret = null;
      if (mtr != null) {
        mtr.AddObject((global::System.IDisposable)(OdDbText)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbText), cPtr, true));
        ret = (OdDbText)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbText), cPtr, false);
      } else {
        ret = (OdDbText)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbText), cPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// The returned point wrapper is created with ownership true, so it owns the native point
    /// handed back by the call.
    /// </summary>
    public Teigha.Core.OdGePoint3d position() {
      Teigha.Core.OdGePoint3d ret = new Teigha.Core.OdGePoint3d(TD_DbPINVOKE.OdDbText_position(swigCPtr), true);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void setPosition(Teigha.Core.OdGePoint3d position) {
      // Unlike the other setters, this passes the raw IntPtr taken from the point's HandleRef
      // instead of the HandleRef itself.
      TD_DbPINVOKE.OdDbText_setPosition(swigCPtr, Teigha.Core.OdGePoint3d.getCPtr(position).Handle);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public Teigha.Core.OdGePoint3d alignmentPoint() {
      Teigha.Core.OdGePoint3d ret = new Teigha.Core.OdGePoint3d(TD_DbPINVOKE.OdDbText_alignmentPoint(swigCPtr), true);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void setAlignmentPoint(Teigha.Core.OdGePoint3d alignment) {
      TD_DbPINVOKE.OdDbText_setAlignmentPoint(swigCPtr, Teigha.Core.OdGePoint3d.getCPtr(alignment));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// Returns the native flag unchanged.
    /// </summary>
    public bool isDefaultAlignment() {
      bool ret = TD_DbPINVOKE.OdDbText_isDefaultAlignment(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public Teigha.Core.OdGeVector3d normal() {
      Teigha.Core.OdGeVector3d ret = new Teigha.Core.OdGeVector3d(TD_DbPINVOKE.OdDbText_normal(swigCPtr), true);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void setNormal(Teigha.Core.OdGeVector3d normal) {
      TD_DbPINVOKE.OdDbText_setNormal(swigCPtr, Teigha.Core.OdGeVector3d.getCPtr(normal));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public override bool isPlanar() {
      bool ret = TD_DbPINVOKE.OdDbText_isPlanar(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// The native call fills plane through its pointer and writes planarity through the out
    /// parameter. The int status is cast to OdResult, and a C# enum cast accepts any int value.
    /// </summary>
    public override Teigha.Core.OdResult getPlane(Teigha.Core.OdGePlane plane, out Planarity planarity) {
      int ret = TD_DbPINVOKE.OdDbText_getPlane(swigCPtr, Teigha.Core.OdGePlane.getCPtr(plane), out planarity);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (Teigha.Core.OdResult)ret;
    }

    public double thickness() {
      double ret = TD_DbPINVOKE.OdDbText_thickness(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void setThickness(double thickness) {
      TD_DbPINVOKE.OdDbText_setThickness(swigCPtr, thickness);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public double oblique() {
      double ret = TD_DbPINVOKE.OdDbText_oblique(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void setOblique(double oblique) {
      TD_DbPINVOKE.OdDbText_setOblique(swigCPtr, oblique);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public double rotation() {
      double ret = TD_DbPINVOKE.OdDbText_rotation(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void setRotation(double rotation) {
      TD_DbPINVOKE.OdDbText_setRotation(swigCPtr, rotation);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public double height() {
      double ret = TD_DbPINVOKE.OdDbText_height(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// Virtual, so a subclass override replaces this native call unless it calls the base method.
    /// </summary>
    public virtual void setHeight(double height) {
      TD_DbPINVOKE.OdDbText_setHeight(swigCPtr, height);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public double widthFactor() {
      double ret = TD_DbPINVOKE.OdDbText_widthFactor(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void setWidthFactor(double widthFactor) {
      TD_DbPINVOKE.OdDbText_setWidthFactor(swigCPtr, widthFactor);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public bool isMirroredInX() {
      bool ret = TD_DbPINVOKE.OdDbText_isMirroredInX(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void mirrorInX(bool mirror) {
      TD_DbPINVOKE.OdDbText_mirrorInX(swigCPtr, mirror);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public bool isMirroredInY() {
      bool ret = TD_DbPINVOKE.OdDbText_isMirroredInY(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void mirrorInY(bool mirror) {
      TD_DbPINVOKE.OdDbText_mirrorInY(swigCPtr, mirror);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public string textString() {
      string ret = TD_DbPINVOKE.OdDbText_textString(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual void setTextString(string textString) {
      TD_DbPINVOKE.OdDbText_setTextString(swigCPtr, textString);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// Returns the style's id as an OdDbObjectId built directly from the pointer instead of through
    /// the factory helper. It follows the same transaction ownership rule as cast.
    /// </summary>
    public OdDbObjectId textStyle() {
      Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr cPtr = TD_DbPINVOKE.OdDbText_textStyle(swigCPtr);
      OdDbObjectId ret = null;
      if (mtr != null) {
        mtr.AddObject((global::System.IDisposable)new OdDbObjectId(cPtr, true));
        ret = new OdDbObjectId(cPtr, false);
      } else {
        ret = new OdDbObjectId(cPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public virtual void setTextStyle(OdDbObjectId textStyleId) {
      TD_DbPINVOKE.OdDbText_setTextStyle(swigCPtr, OdDbObjectId.getCPtr(textStyleId));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// The native int is cast straight to TextHorzMode. A value with no named member still converts
    /// without error.
    /// </summary>
    public Teigha.Core.TextHorzMode horizontalMode() {
      int ret = TD_DbPINVOKE.OdDbText_horizontalMode(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (Teigha.Core.TextHorzMode)ret;
    }

    /// <summary>
    /// The enum crosses to the native side as its int value. verticalMode and setVerticalMode below
    /// follow the same pattern.
    /// </summary>
    public void setHorizontalMode(Teigha.Core.TextHorzMode horizontalMode) {
      TD_DbPINVOKE.OdDbText_setHorizontalMode(swigCPtr, (int)horizontalMode);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public Teigha.Core.TextVertMode verticalMode() {
      int ret = TD_DbPINVOKE.OdDbText_verticalMode(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (Teigha.Core.TextVertMode)ret;
    }

    public void setVerticalMode(Teigha.Core.TextVertMode verticalMode) {
      TD_DbPINVOKE.OdDbText_setVerticalMode(swigCPtr, (int)verticalMode);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// Returns the native int result unchanged.
    /// </summary>
    public int correctSpelling() {
      int ret = TD_DbPINVOKE.OdDbText_correctSpelling(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// pClsid is passed as a raw pointer, so the caller supplies the memory it addresses and keeps
    /// ownership of it. The status comes back as OdResult.
    /// </summary>
    public override Teigha.Core.OdResult subGetClassID(IntPtr pClsid) {
      int ret = TD_DbPINVOKE.OdDbText_subGetClassID(swigCPtr, pClsid);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (Teigha.Core.OdResult)ret;
    }

    /// <summary>
    /// The two overloads map to separate native entry points, one taking a database pointer and one
    /// without.
    /// </summary>
    public virtual void adjustAlignment(OdDbDatabase pDb) {
      TD_DbPINVOKE.OdDbText_adjustAlignment__SWIG_0(swigCPtr, OdDbDatabase.getCPtr(pDb));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public virtual void adjustAlignment() {
      TD_DbPINVOKE.OdDbText_adjustAlignment__SWIG_1(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// Filer methods pass the filer's pointer through. The read variants return an OdResult status,
    /// while the write variants return nothing, so write errors surface only through the
    /// pending-exception check.
    /// </summary>
    public override Teigha.Core.OdResult dwgInFields(OdDbDwgFiler pFiler) {
      int ret = TD_DbPINVOKE.OdDbText_dwgInFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (Teigha.Core.OdResult)ret;
    }

    public override void dwgOutFields(OdDbDwgFiler pFiler) {
      TD_DbPINVOKE.OdDbText_dwgOutFields(swigCPtr, OdDbDwgFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public override Teigha.Core.OdResult dxfInFields(OdDbDxfFiler pFiler) {
      int ret = TD_DbPINVOKE.OdDbText_dxfInFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (Teigha.Core.OdResult)ret;
    }

    public override void dxfOutFields(OdDbDxfFiler pFiler) {
      TD_DbPINVOKE.OdDbText_dxfOutFields(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// The _R12 pair forwards to native entry points that are separate from the plain DXF pair
    /// above.
    /// </summary>
    public override Teigha.Core.OdResult dxfInFields_R12(OdDbDxfFiler pFiler) {
      int ret = TD_DbPINVOKE.OdDbText_dxfInFields_R12(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (Teigha.Core.OdResult)ret;
    }

    public override void dxfOutFields_R12(OdDbDxfFiler pFiler) {
      TD_DbPINVOKE.OdDbText_dxfOutFields_R12(swigCPtr, OdDbDxfFiler.getCPtr(pFiler));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    public override void subClose() {
      TD_DbPINVOKE.OdDbText_subClose(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// Returns the native bool directly, whereas subViewportDraw below returns nothing.
    /// </summary>
    public override bool subWorldDraw(Teigha.Core.OdGiWorldDraw pWd) {
      bool ret = TD_DbPINVOKE.OdDbText_subWorldDraw(swigCPtr, Teigha.Core.OdGiWorldDraw.getCPtr(pWd));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public override void subViewportDraw(Teigha.Core.OdGiViewportDraw pVd) {
      TD_DbPINVOKE.OdDbText_subViewportDraw(swigCPtr, Teigha.Core.OdGiViewportDraw.getCPtr(pVd));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// xfm is passed by pointer, and the native status is returned as OdResult.
    /// </summary>
    public virtual Teigha.Core.OdResult subTransformBy(Teigha.Core.OdGeMatrix3d xfm) {
      int ret = TD_DbPINVOKE.OdDbText_subTransformBy(swigCPtr, Teigha.Core.OdGeMatrix3d.getCPtr(xfm));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (Teigha.Core.OdResult)ret;
    }

    /// <summary>
    /// Results go into the caller's boundingPoints array through its native pointer instead of
    /// being returned. Passing null sends a null pointer to the native side.
    /// </summary>
    public void getBoundingPoints(Teigha.Core.OdGePoint3dArray boundingPoints) {
      TD_DbPINVOKE.OdDbText_getBoundingPoints(swigCPtr, Teigha.Core.OdGePoint3dArray.getCPtr(boundingPoints));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// Returns the object id produced by the native call, wrapped under the transaction ownership
    /// rule.
    /// </summary>
    public override OdDbObjectId setField(string fieldName, OdDbField pField) {
      Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr cPtr = TD_DbPINVOKE.OdDbText_setField(swigCPtr, fieldName, OdDbField.getCPtr(pField));
      OdDbObjectId ret = null;
      if (mtr != null) {
        mtr.AddObject((global::System.IDisposable)new OdDbObjectId(cPtr, true));
        ret = new OdDbObjectId(cPtr, false);
      } else {
        ret = new OdDbObjectId(cPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// The overload taking an id returns only a status. The overload taking a name returns an id
    /// wrapped under the transaction ownership rule.
    /// </summary>
    public override Teigha.Core.OdResult removeField(OdDbObjectId fieldId) {
      int ret = TD_DbPINVOKE.OdDbText_removeField__SWIG_0(swigCPtr, OdDbObjectId.getCPtr(fieldId));
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return (Teigha.Core.OdResult)ret;
    }

    public override OdDbObjectId removeField(string fieldName) {
      Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr cPtr = TD_DbPINVOKE.OdDbText_removeField__SWIG_1(swigCPtr, fieldName);
      OdDbObjectId ret = null;
      if (mtr != null) {
        mtr.AddObject((global::System.IDisposable)new OdDbObjectId(cPtr, true));
        ret = new OdDbObjectId(cPtr, false);
      } else {
        ret = new OdDbObjectId(cPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void convertFieldToText() {
      TD_DbPINVOKE.OdDbText_convertFieldToText(swigCPtr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// doSubents is forwarded unchanged together with the database pointer.
    /// </summary>
    public override void subSetDatabaseDefaults(OdDbDatabase pDb, bool doSubents) {
      TD_DbPINVOKE.OdDbText_subSetDatabaseDefaults(swigCPtr, OdDbDatabase.getCPtr(pDb), doSubents);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// Static and takes a bare pointer, so it can query the native class name for a pointer that
    /// has no wrapper yet.
    /// </summary>
    protected static string getRealClassName(IntPtr ptr) {
      string ret = TD_DbPINVOKE.OdDbText_getRealClassName(ptr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    /// <summary>
    /// The vb_ members forward to the same-named methods and add no behaviour. The virtual ones can
    /// be overridden independently of the methods they call.
    /// </summary>
    public Teigha.Core.OdGePoint3d vb_position() { return position(); }
    public void vb_gripStatus(Teigha.Core.GripStat status) { gripStatus(status); }
    public Visibility vb_visibility() { return visibility(); }
    public double vb_height() { return height(); }
    public double vb_rotation() { return rotation(); }
    public string vb_material() { return material(); }
    public virtual CollisionType vb_collisionType() { return collisionType(); }
    public string vb_linetype() { return linetype(); }
    public Teigha.Core.LineWeight vb_lineWeight() { return lineWeight(); }
    public virtual Teigha.Core.OdGiDrawable.DrawableType vb_drawableType() { return drawableType(); }
  }
}
