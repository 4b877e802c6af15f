/*
 * Wraps a native graphics context for exporting a DGN database and lets managed subclasses
 * override its virtual callbacks. The factories and cast return wrappers whose native ownership
 * depends on whether a memory transaction is current. With a transaction, an owning wrapper goes
 * to the transaction and the caller gets a non-owning one. The default constructor runs
 * SwigDirectorConnect, which uses reflection to find the methods a subclass overrides. It
 * registers a delegate for each one with the native object, which then calls back through the
 * private SwigDirectorMethod adapters.
 */
namespace Teigha.TG {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Managed side of a native object. Public overrides call into TG_DbPINVOKE, and the private
/// adapters let native code call back into managed overrides. A subclass changes native behaviour
/// by overriding one of the virtual methods whose name and parameter types match an entry in the
/// swigMethodTypes arrays.
/// </summary>
public class OdGiContextForDgDatabaseToExport : OdGiContextForDgDatabaseToPlotStyleSupport {
  /// <summary>
  /// Native pointer of this object as its own type, kept apart from the upcast pointer handed to
  /// the base constructor. Each instance call below passes it to TG_DbPINVOKE. HandleRef also keeps
  /// this wrapper reachable for the duration of a call that uses it.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Delegates 0 to 73 are stored in fields rather than locals because the native side keeps
  /// function pointers made from them. A delegate marshaled to unmanaged code has to stay
  /// referenced from managed code for as long as it can be called. A field is left null when the
  /// matching method is not overridden in a subclass.
  /// </summary>
  private QueryXCallback swigDelegate0;
  private IsACallback swigDelegate1;
  private DatabaseCallback swigDelegate2;
  private OpenDrawableCallback swigDelegate3;
  private DefaultLineWeightCallback swigDelegate4;
  private CommonLinetypeScaleCallback swigDelegate5;
  private DefaultTextStyleCallback swigDelegate6;
  private DrawShapeCallback swigDelegate7;
  private DrawShapeConveyorCallback swigDelegate8;
  private DrawTextCallback swigDelegate9;
  private DrawTextPlainCallback swigDelegate10;
  private DrawTextMetricsCallback swigDelegate11;
  private DrawTextConveyorCallback swigDelegate12;
  private TextExtentsBoxWithEndCallback swigDelegate13;
  private TextExtentsBoxCallback swigDelegate14;
  private ShapeExtentsBoxCallback swigDelegate15;
  private CircleZoomPercentCallback swigDelegate16;
  private IsPlotGenerationCallback swigDelegate17;
  private PaletteBackgroundCallback swigDelegate18;
  private FillTtfCallback swigDelegate19;
  private NumberOfIsolinesCallback swigDelegate20;
  private FillModeCallback swigDelegate21;
  private QuickTextModeCallback swigDelegate22;
  private TextQualityCallback swigDelegate23;
  private UseTtfTriangleCacheCallback swigDelegate24;
  private ImageQualityCallback swigDelegate25;
  private ImageSelectionBehaviorCallback swigDelegate26;
  private FadingIntensityPercentageCallback swigDelegate27;
  private GlyphSizeCallback swigDelegate28;
  private LineWeightConfigurationCallback swigDelegate29;
  private SelectionStyleCallback swigDelegate30;
  private CustomViewportGeometryCsCallback swigDelegate31;
  private DrawableFilterFunctionIdCallback swigDelegate32;
  private DrawableFilterFunctionCallback swigDelegate33;
  private TtfPolyDrawCallback swigDelegate34;
  private RegenAbortCallback swigDelegate35;
  private PlotStyleTypeCallback swigDelegate36;
  private PlotStyleCallback swigDelegate37;
  private PlotStyleByStubCallback swigDelegate38;
  private StubByIdCallback swigDelegate39;
  private DatabaseByStubCallback swigDelegate40;
  private OwnerIdByStubCallback swigDelegate41;
  private StubByMatNameCallback swigDelegate42;
  private StubByMaterialIdCallback swigDelegate43;
  private DisplaySilhouettesCallback swigDelegate44;
  private SectionGeometryManagerCallback swigDelegate45;
  private AntiAliasingModeCallback swigDelegate46;
  private XrefPropertiesOverrideCallback swigDelegate47;
  private MultiplyByBlockLinetypeScalesCallback swigDelegate48;
  private SetPlotGenerationCallback swigDelegate49;
  private SetPaletteBackgroundCallback swigDelegate50;
  private IsZeroTextNormalsCallback swigDelegate51;
  private SupportVerticalTtfTextCallback swigDelegate52;
  private UseGsModelCallback swigDelegate53;
  private EnableGsModelCallback swigDelegate54;
  private HatchAsPolygonCallback swigDelegate55;
  private SetHatchAsPolygonCallback swigDelegate56;
  private SetCommonLinetypeScaleCallback swigDelegate57;
  private LoadPlotStyleCallback swigDelegate58;
  private GetPlotStyleCallback swigDelegate59;
  private TrueColorCallback swigDelegate60;
  private TrueColorNoDbCallback swigDelegate61;
  private TrueColorMinimalCallback swigDelegate62;
  private WeightCallback swigDelegate63;
  private WeightNoLevelOverrideCallback swigDelegate64;
  private WeightMinimalCallback swigDelegate65;
  private StyleEntryIdCallback swigDelegate66;
  private StyleEntryIdMinimalCallback swigDelegate67;
  private LinetypeScaleMultiplierCallback swigDelegate68;
  private SetLinetypeScaleMultiplierCallback swigDelegate69;
  private UseLineWeightMapFlagCallback swigDelegate70;
  private SetDisplayStyleCallback swigDelegate71;
  private DisplayStyleTransparencyCallback swigDelegate72;
  private DisplayStyleMaterialIdCallback swigDelegate73;
  private object locker = new object();

  /// <summary>
  /// Wrapping constructor for an existing native pointer. The base receives the pointer converted
  /// by OdGiContextForDgDatabaseToExport_SWIGUpcast, while swigCPtr keeps the unconverted one.
  /// cMemoryOwn is passed through to the base unchanged. This constructor does not call
  /// SwigDirectorConnect, so wrappers built by cast, createObject or getContext install no
  /// callbacks here.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdGiContextForDgDatabaseToExport(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Returns the native handle of obj for passing to TG_DbPINVOKE. A null obj yields a HandleRef
  /// with no wrapper and IntPtr.Zero, so a null managed argument reaches native code as a null
  /// pointer instead of throwing.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdGiContextForDgDatabaseToExport obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Creates a new native object. The ownership flag is true only when no memory transaction is
  /// current. Example: with no transaction, GetCurrentTransaction() returns null, the comparison
  /// gives true, and this wrapper owns the native object. With a transaction, it gives false, and
  /// the next line hands ownership to the transaction instead.
  /// </summary>
  public OdGiContextForDgDatabaseToExport() : this(TG_DbPINVOKE.new_OdGiContextForDgDatabaseToExport(), Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction() == null) {
    // The transaction is looked up a second time. When one exists, it receives a second wrapper
    // over the same handle, created with ownership true, so the transaction rather than this
    // instance is responsible for the native object. The pending-exception check comes after the
    // native allocation so that a failure raised natively surfaces here as a managed exception.
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();if (tr != null) tr.AddObject(new OdGiContextForDgDatabaseToExport(swigCPtr.Handle, true));if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    // Runs last because it needs swigCPtr to be set and the native object to exist. Reflection on
    // GetType() sees the most derived class here, so overrides declared by a subclass are found
    // even though the subclass constructor body has not run yet.
    SwigDirectorConnect();
  }

  /// <summary>
  /// Converts an OdRxObject to this type through the native cast; a null pObj is passed as
  /// IntPtr.Zero by getCPtr. The result is wrapped by odrxCreateObjectInternalUniversal, and the
  /// `as` makes the result null if the created wrapper is not of this type.
  /// </summary>
  public new static OdGiContextForDgDatabaseToExport cast(Teigha.Core.OdRxObject pObj) {
    // The transaction is read before the native call and decides the ownership split in the
    // branches below.
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr cPtr = TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_cast(Teigha.Core.OdRxObject.getCPtr(pObj));OdGiContextForDgDatabaseToExport ret = null;if (tr != null) {
      // Inside a transaction, two wrappers share one pointer. The one added to the transaction
      // owns it, and the one returned to the caller does not. Outside a transaction, the single
      // returned wrapper owns it.
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiContextForDgDatabaseToExport),cPtr, true) as OdGiContextForDgDatabaseToExport);
      ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiContextForDgDatabaseToExport), cPtr, false) as OdGiContextForDgDatabaseToExport;
    } else ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiContextForDgDatabaseToExport),cPtr, true) as OdGiContextForDgDatabaseToExport;
    // The pending exception is checked after the wrappers are built, so a native failure is
    // rethrown here, after those wrappers are created, rather than passing unnoticed.
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the class descriptor for this type. It is wrapped with ownership false in both cases,
  /// because no transaction is consulted.
  /// </summary>
  public new static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_desc(), false) as Teigha.Core.OdRxClass;if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Picks between two native entry points. When a subclass declares isA(), the call goes to the
  /// SwigExplicit variant, otherwise to the plain one. The result is wrapped without ownership.
  /// </summary>
  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), (SwigDerivedClassHasMethod("isA", swigMethodTypes1) ? TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_isASwigExplicitOdGiContextForDgDatabaseToExport(swigCPtr) : TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_isA(swigCPtr)), false) as Teigha.Core.OdRxClass;if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same dispatch rule as isA, keyed on swigMethodTypes0, which holds the single OdRxClass
  /// parameter. protocolClass may be null and then reaches native code as IntPtr.Zero. The returned
  /// object is wrapped without ownership.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), (SwigDerivedClassHasMethod("queryX", swigMethodTypes0) ? TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_queryXSwigExplicitOdGiContextForDgDatabaseToExport(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)) : TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass))), false) as Teigha.Core.OdRxObject;if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Factory with no arguments. It follows the same ownership split as cast, but unlike the default
  /// constructor it does not run SwigDirectorConnect on the wrapper it returns.
  /// </summary>
  public static OdGiContextForDgDatabaseToExport createObject() {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr cPtr = TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_createObject__SWIG_0();OdGiContextForDgDatabaseToExport ret = null;if (tr != null) {
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiContextForDgDatabaseToExport),cPtr, true) as OdGiContextForDgDatabaseToExport);
      ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiContextForDgDatabaseToExport), cPtr, false) as OdGiContextForDgDatabaseToExport;
    } else ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiContextForDgDatabaseToExport),cPtr, true) as OdGiContextForDgDatabaseToExport;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Factory that binds the new context to a database and a displayed view. Null arguments are sent
  /// as IntPtr.Zero through getCPtr. Ownership follows the transaction rule used by cast.
  /// </summary>
  public static OdGiContextForDgDatabaseToExport createObject(OdDgDatabase dgnDatabase, OdDgView displayedView) {
    Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr cPtr = TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_createObject__SWIG_1(OdDgDatabase.getCPtr(dgnDatabase), OdDgView.getCPtr(displayedView));OdGiContextForDgDatabaseToExport ret = null;if (tr != null) {
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiContextForDgDatabaseToExport),cPtr, true) as OdGiContextForDgDatabaseToExport);
      ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiContextForDgDatabaseToExport), cPtr, false) as OdGiContextForDgDatabaseToExport;
    } else ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiContextForDgDatabaseToExport),cPtr, true) as OdGiContextForDgDatabaseToExport;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Looks up the context attached to drawable traits and wraps it without ownership. No
  /// transaction is consulted, so the caller never owns the returned wrapper.
  /// </summary>
  public static OdGiContextForDgDatabaseToExport getContext(Teigha.Core.OdGiDrawableTraits pDrwTraits) {
    OdGiContextForDgDatabaseToExport ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiContextForDgDatabaseToExport), TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_getContext(Teigha.Core.OdGiDrawableTraits.getCPtr(pDrwTraits)), false) as OdGiContextForDgDatabaseToExport;;if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Six-argument getWeight. It uses the explicit native variant when a subclass overrides this
  /// exact signature, as matched by swigMethodTypes63 with a by-ref uint. resultWeight is filled by
  /// the native call before the pending-exception check, so a thrown exception discards it.
  /// </summary>
  public override bool getWeight(uint weight, out uint resultWeight, OdDgLevelTableRecord level, OdGiAuxDataForDgDatabase pAuxData, bool bCheckViewFlag, bool bAllowForLevelOverrides) {
    bool ret = (SwigDerivedClassHasMethod("getWeight", swigMethodTypes63) ? TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_getWeightSwigExplicitOdGiContextForDgDatabaseToExport__SWIG_0(swigCPtr, weight, out resultWeight, OdDgLevelTableRecord.getCPtr(level), OdGiAuxDataForDgDatabase.getCPtr(pAuxData), bCheckViewFlag, bAllowForLevelOverrides) : TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_getWeight__SWIG_0(swigCPtr, weight, out resultWeight, OdDgLevelTableRecord.getCPtr(level), OdGiAuxDataForDgDatabase.getCPtr(pAuxData), bCheckViewFlag, bAllowForLevelOverrides));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Five-argument form without bAllowForLevelOverrides. It is matched against swigMethodTypes64,
  /// so overriding it does not switch the six-argument form to its explicit variant.
  /// </summary>
  public override bool getWeight(uint weight, out uint resultWeight, OdDgLevelTableRecord level, OdGiAuxDataForDgDatabase pAuxData, bool bCheckViewFlag) {
    bool ret = (SwigDerivedClassHasMethod("getWeight", swigMethodTypes64) ? TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_getWeightSwigExplicitOdGiContextForDgDatabaseToExport__SWIG_1(swigCPtr, weight, out resultWeight, OdDgLevelTableRecord.getCPtr(level), OdGiAuxDataForDgDatabase.getCPtr(pAuxData), bCheckViewFlag) : TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_getWeight__SWIG_1(swigCPtr, weight, out resultWeight, OdDgLevelTableRecord.getCPtr(level), OdGiAuxDataForDgDatabase.getCPtr(pAuxData), bCheckViewFlag));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Four-argument form, matched against swigMethodTypes65. level and pAuxData may be null and then
  /// reach native code as IntPtr.Zero.
  /// </summary>
  public override bool getWeight(uint weight, out uint resultWeight, OdDgLevelTableRecord level, OdGiAuxDataForDgDatabase pAuxData) {
    bool ret = (SwigDerivedClassHasMethod("getWeight", swigMethodTypes65) ? TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_getWeightSwigExplicitOdGiContextForDgDatabaseToExport__SWIG_2(swigCPtr, weight, out resultWeight, OdDgLevelTableRecord.getCPtr(level), OdGiAuxDataForDgDatabase.getCPtr(pAuxData)) : TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_getWeight__SWIG_2(swigCPtr, weight, out resultWeight, OdDgLevelTableRecord.getCPtr(level), OdGiAuxDataForDgDatabase.getCPtr(pAuxData)));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes the scale straight to native code without checking its value; the method name is kept
  /// as spelled in the native export.
  /// </summary>
  public void setLineWeigthScale(double dScale) {
    TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_setLineWeigthScale(swigCPtr, dScale);if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Asks native code for the class name behind a raw pointer. It is static and takes an IntPtr
  /// rather than a wrapper, so it can be called before a wrapper exists.
  /// </summary>
  protected new static string getRealClassName(IntPtr ptr) {
    string ret = TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_getRealClassName(ptr);
		if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Virtual helper that returns imageQuality() called through an OdGiContext-typed reference.
  /// </summary>
  public virtual Teigha.Core.OdGiContext.ImageQuality vb_imageQuality() {
    return ((Teigha.Core.OdGiContext)this).imageQuality();
  }

  /// <summary>
  /// Builds one delegate per overridable method that a subclass actually declares, then registers
  /// all 74 delegate fields in one native call, null ones included. The native side receives the
  /// fields in the order 0 to 73, matching the swigMethodTypes indexes.
  /// </summary>
  private void SwigDirectorConnect() {
    // Example: a subclass declaring queryX(OdRxClass) makes the check true, so swigDelegate0
    // points to SwigDirectorMethodqueryX. A plain instance of this class leaves it null.
    if (SwigDerivedClassHasMethod("queryX", swigMethodTypes0))
      swigDelegate0 = new QueryXCallback(SwigDirectorMethodqueryX);
    if (SwigDerivedClassHasMethod("isA", swigMethodTypes1))
      swigDelegate1 = new IsACallback(SwigDirectorMethodisA);
    if (SwigDerivedClassHasMethod("database", swigMethodTypes2))
      swigDelegate2 = new DatabaseCallback(SwigDirectorMethoddatabase);
    if (SwigDerivedClassHasMethod("openDrawable", swigMethodTypes3))
      swigDelegate3 = new OpenDrawableCallback(SwigDirectorMethodopenDrawable);
    if (SwigDerivedClassHasMethod("defaultLineWeight", swigMethodTypes4))
      swigDelegate4 = new DefaultLineWeightCallback(SwigDirectorMethoddefaultLineWeight);
    if (SwigDerivedClassHasMethod("commonLinetypeScale", swigMethodTypes5))
      swigDelegate5 = new CommonLinetypeScaleCallback(SwigDirectorMethodcommonLinetypeScale);
    if (SwigDerivedClassHasMethod("getDefaultTextStyle", swigMethodTypes6))
      swigDelegate6 = new DefaultTextStyleCallback(SwigDirectorMethodgetDefaultTextStyle);
    // drawShape has two overloads, told apart by their parameter-type arrays. Index 7 takes an
    // OdGiCommonDraw, and index 8 takes a conveyor geometry with direction, up vector and
    // extrusion. Each gets its own delegate slot.
    if (SwigDerivedClassHasMethod("drawShape", swigMethodTypes7))
      swigDelegate7 = new DrawShapeCallback(SwigDirectorMethoddrawShape__SWIG_0);
    if (SwigDerivedClassHasMethod("drawShape", swigMethodTypes8))
      swigDelegate8 = new DrawShapeConveyorCallback(SwigDirectorMethoddrawShape__SWIG_1);
    // drawText has four overloads at indexes 9 to 12. Overriding one registers only that
    // overload's callback.
    if (SwigDerivedClassHasMethod("drawText", swigMethodTypes9))
      swigDelegate9 = new DrawTextCallback(SwigDirectorMethoddrawText__SWIG_0);
    if (SwigDerivedClassHasMethod("drawText", swigMethodTypes10))
      swigDelegate10 = new DrawTextPlainCallback(SwigDirectorMethoddrawText__SWIG_1);
    if (SwigDerivedClassHasMethod("drawText", swigMethodTypes11))
      swigDelegate11 = new DrawTextMetricsCallback(SwigDirectorMethoddrawText__SWIG_2);
    if (SwigDerivedClassHasMethod("drawText", swigMethodTypes12))
      swigDelegate12 = new DrawTextConveyorCallback(SwigDirectorMethoddrawText__SWIG_3);
    if (SwigDerivedClassHasMethod("textExtentsBox", swigMethodTypes13))
      swigDelegate13 = new TextExtentsBoxWithEndCallback(SwigDirectorMethodtextExtentsBox__SWIG_0);
    if (SwigDerivedClassHasMethod("textExtentsBox", swigMethodTypes14))
      swigDelegate14 = new TextExtentsBoxCallback(SwigDirectorMethodtextExtentsBox__SWIG_1);
    if (SwigDerivedClassHasMethod("shapeExtentsBox", swigMethodTypes15))
      swigDelegate15 = new ShapeExtentsBoxCallback(SwigDirectorMethodshapeExtentsBox);
    if (SwigDerivedClassHasMethod("circleZoomPercent", swigMethodTypes16))
      swigDelegate16 = new CircleZoomPercentCallback(SwigDirectorMethodcircleZoomPercent);
    if (SwigDerivedClassHasMethod("isPlotGeneration", swigMethodTypes17))
      swigDelegate17 = new IsPlotGenerationCallback(SwigDirectorMethodisPlotGeneration);
    if (SwigDerivedClassHasMethod("paletteBackground", swigMethodTypes18))
      swigDelegate18 = new PaletteBackgroundCallback(SwigDirectorMethodpaletteBackground);
    if (SwigDerivedClassHasMethod("fillTtf", swigMethodTypes19))
      swigDelegate19 = new FillTtfCallback(SwigDirectorMethodfillTtf);
    if (SwigDerivedClassHasMethod("numberOfIsolines", swigMethodTypes20))
      swigDelegate20 = new NumberOfIsolinesCallback(SwigDirectorMethodnumberOfIsolines);
    if (SwigDerivedClassHasMethod("fillMode", swigMethodTypes21))
      swigDelegate21 = new FillModeCallback(SwigDirectorMethodfillMode);
    if (SwigDerivedClassHasMethod("quickTextMode", swigMethodTypes22))
      swigDelegate22 = new QuickTextModeCallback(SwigDirectorMethodquickTextMode);
    if (SwigDerivedClassHasMethod("textQuality", swigMethodTypes23))
      swigDelegate23 = new TextQualityCallback(SwigDirectorMethodtextQuality);
    if (SwigDerivedClassHasMethod("useTtfTriangleCache", swigMethodTypes24))
      swigDelegate24 = new UseTtfTriangleCacheCallback(SwigDirectorMethoduseTtfTriangleCache);
    if (SwigDerivedClassHasMethod("imageQuality", swigMethodTypes25))
      swigDelegate25 = new ImageQualityCallback(SwigDirectorMethodimageQuality);
    if (SwigDerivedClassHasMethod("imageSelectionBehavior", swigMethodTypes26))
      swigDelegate26 = new ImageSelectionBehaviorCallback(SwigDirectorMethodimageSelectionBehavior);
    if (SwigDerivedClassHasMethod("fadingIntensityPercentage", swigMethodTypes27))
      swigDelegate27 = new FadingIntensityPercentageCallback(SwigDirectorMethodfadingIntensityPercentage);
    if (SwigDerivedClassHasMethod("glyphSize", swigMethodTypes28))
      swigDelegate28 = new GlyphSizeCallback(SwigDirectorMethodglyphSize);
    if (SwigDerivedClassHasMethod("lineWeightConfiguration", swigMethodTypes29))
      swigDelegate29 = new LineWeightConfigurationCallback(SwigDirectorMethodlineWeightConfiguration);
    if (SwigDerivedClassHasMethod("selectionStyle", swigMethodTypes30))
      swigDelegate30 = new SelectionStyleCallback(SwigDirectorMethodselectionStyle);
    if (SwigDerivedClassHasMethod("customViewportGeometryCS", swigMethodTypes31))
      swigDelegate31 = new CustomViewportGeometryCsCallback(SwigDirectorMethodcustomViewportGeometryCS);
    if (SwigDerivedClassHasMethod("drawableFilterFunctionId", swigMethodTypes32))
      swigDelegate32 = new DrawableFilterFunctionIdCallback(SwigDirectorMethoddrawableFilterFunctionId);
    if (SwigDerivedClassHasMethod("drawableFilterFunction", swigMethodTypes33))
      swigDelegate33 = new DrawableFilterFunctionCallback(SwigDirectorMethoddrawableFilterFunction);
    if (SwigDerivedClassHasMethod("ttfPolyDraw", swigMethodTypes34))
      swigDelegate34 = new TtfPolyDrawCallback(SwigDirectorMethodttfPolyDraw);
    if (SwigDerivedClassHasMethod("regenAbort", swigMethodTypes35))
      swigDelegate35 = new RegenAbortCallback(SwigDirectorMethodregenAbort);
    if (SwigDerivedClassHasMethod("plotStyleType", swigMethodTypes36))
      swigDelegate36 = new PlotStyleTypeCallback(SwigDirectorMethodplotStyleType);
    // The two plotStyle overloads differ in their first parameter: an int pen number at index 37,
    // an OdDbStub at index 38.
    if (SwigDerivedClassHasMethod("plotStyle", swigMethodTypes37))
      swigDelegate37 = new PlotStyleCallback(SwigDirectorMethodplotStyle__SWIG_0);
    if (SwigDerivedClassHasMethod("plotStyle", swigMethodTypes38))
      swigDelegate38 = new PlotStyleByStubCallback(SwigDirectorMethodplotStyle__SWIG_1);
    if (SwigDerivedClassHasMethod("getStubByID", swigMethodTypes39))
      swigDelegate39 = new StubByIdCallback(SwigDirectorMethodgetStubByID);
    if (SwigDerivedClassHasMethod("getDatabaseByStub", swigMethodTypes40))
      swigDelegate40 = new DatabaseByStubCallback(SwigDirectorMethodgetDatabaseByStub);
    if (SwigDerivedClassHasMethod("getOwnerIDByStub", swigMethodTypes41))
      swigDelegate41 = new OwnerIdByStubCallback(SwigDirectorMethodgetOwnerIDByStub);
    if (SwigDerivedClassHasMethod("getStubByMatName", swigMethodTypes42))
      swigDelegate42 = new StubByMatNameCallback(SwigDirectorMethodgetStubByMatName);
    if (SwigDerivedClassHasMethod("getStubByMaterialId", swigMethodTypes43))
      swigDelegate43 = new StubByMaterialIdCallback(SwigDirectorMethodgetStubByMaterialId);
    if (SwigDerivedClassHasMethod("displaySilhouettes", swigMethodTypes44))
      swigDelegate44 = new DisplaySilhouettesCallback(SwigDirectorMethoddisplaySilhouettes);
    if (SwigDerivedClassHasMethod("getSectionGeometryManager", swigMethodTypes45))
      swigDelegate45 = new SectionGeometryManagerCallback(SwigDirectorMethodgetSectionGeometryManager);
    if (SwigDerivedClassHasMethod("antiAliasingMode", swigMethodTypes46))
      swigDelegate46 = new AntiAliasingModeCallback(SwigDirectorMethodantiAliasingMode);
    if (SwigDerivedClassHasMethod("xrefPropertiesOverride", swigMethodTypes47))
      swigDelegate47 = new XrefPropertiesOverrideCallback(SwigDirectorMethodxrefPropertiesOverride);
    if (SwigDerivedClassHasMethod("multiplyByBlockLinetypeScales", swigMethodTypes48))
      swigDelegate48 = new MultiplyByBlockLinetypeScalesCallback(SwigDirectorMethodmultiplyByBlockLinetypeScales);
    if (SwigDerivedClassHasMethod("setPlotGeneration", swigMethodTypes49))
      swigDelegate49 = new SetPlotGenerationCallback(SwigDirectorMethodsetPlotGeneration);
    if (SwigDerivedClassHasMethod("setPaletteBackground", swigMethodTypes50))
      swigDelegate50 = new SetPaletteBackgroundCallback(SwigDirectorMethodsetPaletteBackground);
    if (SwigDerivedClassHasMethod("isZeroTextNormals", swigMethodTypes51))
      swigDelegate51 = new IsZeroTextNormalsCallback(SwigDirectorMethodisZeroTextNormals);
    if (SwigDerivedClassHasMethod("supportVerticalTTFText", swigMethodTypes52))
      swigDelegate52 = new SupportVerticalTtfTextCallback(SwigDirectorMethodsupportVerticalTTFText);
    if (SwigDerivedClassHasMethod("useGsModel", swigMethodTypes53))
      swigDelegate53 = new UseGsModelCallback(SwigDirectorMethoduseGsModel);
    if (SwigDerivedClassHasMethod("enableGsModel", swigMethodTypes54))
      swigDelegate54 = new EnableGsModelCallback(SwigDirectorMethodenableGsModel);
    if (SwigDerivedClassHasMethod("hatchAsPolygon", swigMethodTypes55))
      swigDelegate55 = new HatchAsPolygonCallback(SwigDirectorMethodhatchAsPolygon);
    if (SwigDerivedClassHasMethod("setHatchAsPolygon", swigMethodTypes56))
      swigDelegate56 = new SetHatchAsPolygonCallback(SwigDirectorMethodsetHatchAsPolygon);
    if (SwigDerivedClassHasMethod("setCommonLinetypeScale", swigMethodTypes57))
      swigDelegate57 = new SetCommonLinetypeScaleCallback(SwigDirectorMethodsetCommonLinetypeScale);
    if (SwigDerivedClassHasMethod("loadPlotStyle", swigMethodTypes58))
      swigDelegate58 = new LoadPlotStyleCallback(SwigDirectorMethodloadPlotStyle);
    if (SwigDerivedClassHasMethod("getPlotStyle", swigMethodTypes59))
      swigDelegate59 = new GetPlotStyleCallback(SwigDirectorMethodgetPlotStyle);
    // getTrueColor overloads at indexes 60 to 62 differ by trailing parameters. Each has its own
    // adapter, which rebuilds the level and auxiliary-data wrappers according to the current
    // transaction.
    if (SwigDerivedClassHasMethod("getTrueColor", swigMethodTypes60))
      swigDelegate60 = new TrueColorCallback(SwigDirectorMethodgetTrueColor__SWIG_0);
    if (SwigDerivedClassHasMethod("getTrueColor", swigMethodTypes61))
      swigDelegate61 = new TrueColorNoDbCallback(SwigDirectorMethodgetTrueColor__SWIG_1);
    if (SwigDerivedClassHasMethod("getTrueColor", swigMethodTypes62))
      swigDelegate62 = new TrueColorMinimalCallback(SwigDirectorMethodgetTrueColor__SWIG_2);
    // getWeight overloads at 63 to 65 match the public overrides above. Registering a callback
    // here and choosing the explicit variant in those overrides rely on the same reflection check.
    if (SwigDerivedClassHasMethod("getWeight", swigMethodTypes63))
      swigDelegate63 = new WeightCallback(SwigDirectorMethodgetWeight__SWIG_0);
    if (SwigDerivedClassHasMethod("getWeight", swigMethodTypes64))
      swigDelegate64 = new WeightNoLevelOverrideCallback(SwigDirectorMethodgetWeight__SWIG_1);
    if (SwigDerivedClassHasMethod("getWeight", swigMethodTypes65))
      swigDelegate65 = new WeightMinimalCallback(SwigDirectorMethodgetWeight__SWIG_2);
    if (SwigDerivedClassHasMethod("getStyleEntryId", swigMethodTypes66))
      swigDelegate66 = new StyleEntryIdCallback(SwigDirectorMethodgetStyleEntryId__SWIG_0);
    if (SwigDerivedClassHasMethod("getStyleEntryId", swigMethodTypes67))
      swigDelegate67 = new StyleEntryIdMinimalCallback(SwigDirectorMethodgetStyleEntryId__SWIG_1);
    if (SwigDerivedClassHasMethod("getLinetypeScaleMultiplier", swigMethodTypes68))
      swigDelegate68 = new LinetypeScaleMultiplierCallback(SwigDirectorMethodgetLinetypeScaleMultiplier);
    if (SwigDerivedClassHasMethod("setLinetypeScaleMultiplier", swigMethodTypes69))
      swigDelegate69 = new SetLinetypeScaleMultiplierCallback(SwigDirectorMethodsetLinetypeScaleMultiplier);
    if (SwigDerivedClassHasMethod("getUseLineWeightMapFlag", swigMethodTypes70))
      swigDelegate70 = new UseLineWeightMapFlagCallback(SwigDirectorMethodgetUseLineWeightMapFlag);
    if (SwigDerivedClassHasMethod("setDisplayStyle", swigMethodTypes71))
      swigDelegate71 = new SetDisplayStyleCallback(SwigDirectorMethodsetDisplayStyle);
    if (SwigDerivedClassHasMethod("getDisplayStyleTransparency", swigMethodTypes72))
      swigDelegate72 = new DisplayStyleTransparencyCallback(SwigDirectorMethodgetDisplayStyleTransparency);
    if (SwigDerivedClassHasMethod("getDisplayStyleMaterialId", swigMethodTypes73))
      swigDelegate73 = new DisplayStyleMaterialIdCallback(SwigDirectorMethodgetDisplayStyleMaterialId);
    // Registration happens once per constructor call. Slots left null are passed as null
    // delegates.
    TG_DbPINVOKE.OdGiContextForDgDatabaseToExport_director_connect(swigCPtr, swigDelegate0, swigDelegate1, swigDelegate2, swigDelegate3, swigDelegate4, swigDelegate5, swigDelegate6, swigDelegate7, swigDelegate8, swigDelegate9, swigDelegate10, swigDelegate11, swigDelegate12, swigDelegate13, swigDelegate14, swigDelegate15, swigDelegate16, swigDelegate17, swigDelegate18, swigDelegate19, swigDelegate20, swigDelegate21, swigDelegate22, swigDelegate23, swigDelegate24, swigDelegate25, swigDelegate26, swigDelegate27, swigDelegate28, swigDelegate29, swigDelegate30, swigDelegate31, swigDelegate32, swigDelegate33, swigDelegate34, swigDelegate35, swigDelegate36, swigDelegate37, swigDelegate38, swigDelegate39, swigDelegate40, swigDelegate41, swigDelegate42, swigDelegate43, swigDelegate44, swigDelegate45, swigDelegate46, swigDelegate47, swigDelegate48, swigDelegate49, swigDelegate50, swigDelegate51, swigDelegate52, swigDelegate53, swigDelegate54, swigDelegate55, swigDelegate56, swigDelegate57, swigDelegate58, swigDelegate59, swigDelegate60, swigDelegate61, swigDelegate62, swigDelegate63, swigDelegate64, swigDelegate65, swigDelegate66, swigDelegate67, swigDelegate68, swigDelegate69, swigDelegate70, swigDelegate71, swigDelegate72, swigDelegate73);
  }

  /// <summary>
  /// Returns true only when the method found by name and exact parameter types is declared in a
  /// class derived from this one. IsSubclassOf returns false for the type itself, so the methods
  /// declared here or in a base class do not count as overrides.
  /// </summary>
  private bool SwigDerivedClassHasMethod(string methodName, System.Type[] methodTypes) {
    // Public and non-public instance methods are searched, and the types array must match exactly.
    // For a by-ref out parameter this requires MakeByRefType, as used in the arrays for indexes 63
    // to 67.
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(OdGiContextForDgDatabaseToExport));
    return hasDerivedMethod;
  }

  /// <summary>
  /// Native-to-managed adapter. It wraps the incoming class pointer without ownership, calls the
  /// virtual queryX, and returns the raw handle of the result to native code.
  /// </summary>
  private IntPtr SwigDirectorMethodqueryX(IntPtr protocolClass) {
    return Teigha.Core.OdRxObject.getCPtr(queryX(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), protocolClass, false) as Teigha.Core.OdRxClass)).Handle;
  }

  /// <summary>
  /// Returns the handle of the managed isA() result so that native code receives the class chosen
  /// by the subclass.
  /// </summary>
  private IntPtr SwigDirectorMethodisA() {
    return Teigha.Core.OdRxClass.getCPtr(isA()).Handle;
  }

  /// <summary>
  /// Converts the OdRxObject returned by database() back to its native handle.
  /// </summary>
  private IntPtr SwigDirectorMethoddatabase() {
    return Teigha.Core.OdRxObject.getCPtr(((Teigha.Core.OdGiContext)this).database()).Handle;
  }

  /// <summary>
  /// A zero drawableId becomes a null stub. A non-zero one is wrapped without ownership, because
  /// the native caller still holds the stub.
  /// </summary>
  private IntPtr SwigDirectorMethodopenDrawable(IntPtr drawableId) {
    return Teigha.Core.OdGiDrawable.getCPtr(((Teigha.Core.OdGiContext)this).openDrawable((drawableId == IntPtr.Zero) ? null : new Teigha.Core.OdDbStub(drawableId, false))).Handle;
  }

  /// <summary>
  /// The enum result is cast to int to match DefaultLineWeightCallback, which returns int across
  /// the native boundary.
  /// </summary>
  private int SwigDirectorMethoddefaultLineWeight() {
    return (int) ((Teigha.Core.OdGiContext)this).defaultLineWeight();
  }

  private double SwigDirectorMethodcommonLinetypeScale() {
    return ((Teigha.Core.OdGiContext)this).commonLinetypeScale();
  }

  /// <summary>
  /// The text style is wrapped with the flag true, while most pointer arguments in the other
  /// adapters get false. The override fills this style.
  /// </summary>
  private void SwigDirectorMethodgetDefaultTextStyle(IntPtr textStyle) {
    ((Teigha.Core.OdGiContext)this).getDefaultTextStyle(new Teigha.Core.OdGiTextStyle(textStyle, true));
  }

  /// <summary>
  /// The draw interface is wrapped without ownership, and the position with the flag true. A zero
  /// pTextStyle becomes null, and the override has to handle that case.
  /// </summary>
  private void SwigDirectorMethoddrawShape__SWIG_0(IntPtr pDraw, IntPtr position, int shapeNumber, IntPtr pTextStyle) {
    ((Teigha.Core.OdGiContext)this).drawShape(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdGiCommonDraw), pDraw, false) as Teigha.Core.OdGiCommonDraw, new Teigha.Core.OdGePoint3d(position, true), shapeNumber, (pTextStyle == IntPtr.Zero) ? null : new Teigha.Core.OdGiTextStyle(pTextStyle, false));
  }

  /// <summary>
  /// Conveyor overload. The extrusion and text style may each be null when their pointer is zero,
  /// but direction and upVector are always wrapped.
  /// </summary>
  private void SwigDirectorMethoddrawShape__SWIG_1(IntPtr pDest, IntPtr position, IntPtr direction, IntPtr upVector, int shapeNumber, IntPtr pTextStyle, IntPtr pExtrusion) {
    ((Teigha.Core.OdGiContext)this).drawShape(new Teigha.Core.OdGiConveyorGeometry_Internal(pDest, false), new Teigha.Core.OdGePoint3d(position, true), new Teigha.Core.OdGeVector3d(direction, false), new Teigha.Core.OdGeVector3d(upVector, false), shapeNumber, (pTextStyle == IntPtr.Zero) ? null : new Teigha.Core.OdGiTextStyle(pTextStyle, false), (pExtrusion == IntPtr.Zero) ? null : new Teigha.Core.OdGeVector3d(pExtrusion, false));
  }

  /// <summary>
  /// msg arrives as a UTF-16 string because of the LPWStr marshaling on the delegate parameter.
  /// flags is passed through unchanged.
  /// </summary>
  private void SwigDirectorMethoddrawText__SWIG_0(IntPtr pDraw, IntPtr position, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string msg, IntPtr pTextStyle, uint flags) {
    ((Teigha.Core.OdGiContext)this).drawText(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdGiCommonDraw), pDraw, false) as Teigha.Core.OdGiCommonDraw, new Teigha.Core.OdGePoint3d(position, true), msg, (pTextStyle == IntPtr.Zero) ? null : new Teigha.Core.OdGiTextStyle(pTextStyle, false), flags);
  }

  private void SwigDirectorMethoddrawText__SWIG_1(IntPtr pDraw, IntPtr position, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string msg, IntPtr pTextStyle) {
    ((Teigha.Core.OdGiContext)this).drawText(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdGiCommonDraw), pDraw, false) as Teigha.Core.OdGiCommonDraw, new Teigha.Core.OdGePoint3d(position, true), msg, (pTextStyle == IntPtr.Zero) ? null : new Teigha.Core.OdGiTextStyle(pTextStyle, false));
  }

  /// <summary>
  /// Metrics overload: height, width and oblique are plain doubles passed through, and this
  /// overload takes no text style.
  /// </summary>
  private void SwigDirectorMethoddrawText__SWIG_2(IntPtr pDraw, IntPtr position, double height, double width, double oblique, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string msg) {
    ((Teigha.Core.OdGiContext)this).drawText(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdGiCommonDraw), pDraw, false) as Teigha.Core.OdGiCommonDraw, new Teigha.Core.OdGePoint3d(position, true), height, width, oblique, msg);
  }

  /// <summary>
  /// raw is passed through as received. Zero pointers for pTextStyle and pExtrusion become null
  /// before the override is called.
  /// </summary>
  private void SwigDirectorMethoddrawText__SWIG_3(IntPtr pDest, IntPtr position, IntPtr direction, IntPtr upVector, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string msg, bool raw, IntPtr pTextStyle, IntPtr pExtrusion) {
    ((Teigha.Core.OdGiContext)this).drawText(new Teigha.Core.OdGiConveyorGeometry_Internal(pDest, false), new Teigha.Core.OdGePoint3d(position, true), new Teigha.Core.OdGeVector3d(direction, false), new Teigha.Core.OdGeVector3d(upVector, false), msg, raw, (pTextStyle == IntPtr.Zero) ? null : new Teigha.Core.OdGiTextStyle(pTextStyle, false), (pExtrusion == IntPtr.Zero) ? null : new Teigha.Core.OdGeVector3d(pExtrusion, false));
  }

  /// <summary>
  /// min and max are wrapped with the flag false over the caller's points, so the override writes
  /// its results through them. pEndPos is optional and becomes null when zero.
  /// </summary>
  private void SwigDirectorMethodtextExtentsBox__SWIG_0(IntPtr textStyle, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string msg, uint flags, IntPtr min, IntPtr max, IntPtr pEndPos) {
    ((Teigha.Core.OdGiContext)this).textExtentsBox(new Teigha.Core.OdGiTextStyle(textStyle, true), msg, flags, new Teigha.Core.OdGePoint3d(min, false), new Teigha.Core.OdGePoint3d(max, false), (pEndPos == IntPtr.Zero) ? null : new Teigha.Core.OdGePoint3d(pEndPos, false));
  }

  private void SwigDirectorMethodtextExtentsBox__SWIG_1(IntPtr textStyle, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string msg, uint flags, IntPtr min, IntPtr max) {
    ((Teigha.Core.OdGiContext)this).textExtentsBox(new Teigha.Core.OdGiTextStyle(textStyle, true), msg, flags, new Teigha.Core.OdGePoint3d(min, false), new Teigha.Core.OdGePoint3d(max, false));
  }

  /// <summary>
  /// Same output pattern as textExtentsBox, for a shape number instead of a string.
  /// </summary>
  private void SwigDirectorMethodshapeExtentsBox(IntPtr textStyle, int shapeNumber, IntPtr min, IntPtr max) {
    ((Teigha.Core.OdGiContext)this).shapeExtentsBox(new Teigha.Core.OdGiTextStyle(textStyle, true), shapeNumber, new Teigha.Core.OdGePoint3d(min, false), new Teigha.Core.OdGePoint3d(max, false));
  }

  /// <summary>
  /// A zero viewport id becomes a null stub. The unsigned percentage from the override is returned
  /// unchanged.
  /// </summary>
  private uint SwigDirectorMethodcircleZoomPercent(IntPtr viewportId) {
    return ((Teigha.Core.OdGiContext)this).circleZoomPercent((viewportId == IntPtr.Zero) ? null : new Teigha.Core.OdDbStub(viewportId, false));
  }

  private bool SwigDirectorMethodisPlotGeneration() {
    return ((Teigha.Core.OdGiContext)this).isPlotGeneration();
  }

  /// <summary>
  /// Unlike the neighbouring adapters, this one calls paletteBackground without the OdGiContext
  /// cast.
  /// </summary>
  private uint SwigDirectorMethodpaletteBackground() {
    return paletteBackground();
  }

  private bool SwigDirectorMethodfillTtf() {
    return ((Teigha.Core.OdGiContext)this).fillTtf();
  }

  private uint SwigDirectorMethodnumberOfIsolines() {
    return ((Teigha.Core.OdGiContext)this).numberOfIsolines();
  }

  private bool SwigDirectorMethodfillMode() {
    return ((Teigha.Core.OdGiContext)this).fillMode();
  }

  private bool SwigDirectorMethodquickTextMode() {
    return ((Teigha.Core.OdGiContext)this).quickTextMode();
  }

  private uint SwigDirectorMethodtextQuality() {
    return ((Teigha.Core.OdGiContext)this).textQuality();
  }

  private bool SwigDirectorMethoduseTtfTriangleCache() {
    return ((Teigha.Core.OdGiContext)this).useTtfTriangleCache();
  }

  /// <summary>
  /// The enum is cast to int to fit ImageQualityCallback.
  /// </summary>
  private int SwigDirectorMethodimageQuality() {
    return (int) ((Teigha.Core.OdGiContext)this).imageQuality();
  }

  private uint SwigDirectorMethodimageSelectionBehavior() {
    return ((Teigha.Core.OdGiContext)this).imageSelectionBehavior();
  }

  /// <summary>
  /// The int from native code is cast to FadingType before the override sees it. Values outside the
  /// enum's named members are passed through as they are.
  /// </summary>
  private uint SwigDirectorMethodfadingIntensityPercentage(int fadingType) {
    return ((Teigha.Core.OdGiContext)this).fadingIntensityPercentage((Teigha.Core.OdGiContext.FadingType) fadingType);
  }

  private uint SwigDirectorMethodglyphSize(int glyphType) {
    return ((Teigha.Core.OdGiContext)this).glyphSize((Teigha.Core.OdGiContext.GlyphType) glyphType);
  }

  private uint SwigDirectorMethodlineWeightConfiguration(int styleEntry) {
    return ((Teigha.Core.OdGiContext)this).lineWeightConfiguration((Teigha.Core.OdGiContext.LineWeightStyle) styleEntry);
  }

  /// <summary>
  /// nStyle is passed through, and selStyle is wrapped without ownership so the override can fill
  /// the caller's structure.
  /// </summary>
  private uint SwigDirectorMethodselectionStyle(uint nStyle, IntPtr selStyle) {
    return ((Teigha.Core.OdGiContext)this).selectionStyle(nStyle, new Teigha.Core.OdGiSelectionStyle(selStyle, false));
  }

  /// <summary>
  /// Enum conversion in both directions: int to CoordinatesSystem for the argument, and back to int
  /// for the result.
  /// </summary>
  private int SwigDirectorMethodcustomViewportGeometryCS(int csType) {
    return (int) ((Teigha.Core.OdGiContext)this).customViewportGeometryCS((Teigha.Core.OdGiContext.CoordinatesSystem) csType);
  }

  /// <summary>
  /// The returned IntPtr is handed to native code unchanged, and the argument follows the
  /// zero-to-null rule for stubs.
  /// </summary>
  private IntPtr SwigDirectorMethoddrawableFilterFunctionId(IntPtr viewportId) {
    return ((Teigha.Core.OdGiContext)this).drawableFilterFunctionId((viewportId == IntPtr.Zero) ? null : new Teigha.Core.OdDbStub(viewportId, false));
  }

  /// <summary>
  /// functionId stays a raw IntPtr, matching typeof(IntPtr) in swigMethodTypes33. The drawable is
  /// wrapped without ownership.
  /// </summary>
  private uint SwigDirectorMethoddrawableFilterFunction(IntPtr functionId, IntPtr pDrawable, uint nFlags) {
    return ((Teigha.Core.OdGiContext)this).drawableFilterFunction(functionId, Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdGiDrawable), pDrawable, false) as Teigha.Core.OdGiDrawable, nFlags);
  }

  private bool SwigDirectorMethodttfPolyDraw() {
    return ((Teigha.Core.OdGiContext)this).ttfPolyDraw();
  }

  private bool SwigDirectorMethodregenAbort() {
    return ((Teigha.Core.OdGiContext)this).regenAbort();
  }

  private int SwigDirectorMethodplotStyleType() {
    return (int) ((Teigha.Core.OdGiContext)this).plotStyleType();
  }

  /// <summary>
  /// Pen-number overload. The plot-style data is wrapped without ownership for the override to
  /// fill.
  /// </summary>
  private void SwigDirectorMethodplotStyle__SWIG_0(int penNumber, IntPtr plotStyleData) {
    ((Teigha.Core.OdGiContext)this).plotStyle(penNumber, new Teigha.Core.OdPsPlotStyleData(plotStyleData, false));
  }

  /// <summary>
  /// Stub overload; a zero psNameId becomes null.
  /// </summary>
  private void SwigDirectorMethodplotStyle__SWIG_1(IntPtr psNameId, IntPtr plotStyleData) {
    ((Teigha.Core.OdGiContext)this).plotStyle((psNameId == IntPtr.Zero) ? null : new Teigha.Core.OdDbStub(psNameId, false), new Teigha.Core.OdPsPlotStyleData(plotStyleData, false));
  }

  /// <summary>
  /// The 64-bit persistent id is passed through. The resulting stub is returned as its raw handle.
  /// </summary>
  private IntPtr SwigDirectorMethodgetStubByID(ulong persistentId) {
    return Teigha.Core.OdDbStub.getCPtr(((Teigha.Core.OdGiContext)this).getStubByID(persistentId)).Handle;
  }

  private IntPtr SwigDirectorMethodgetDatabaseByStub(IntPtr objectId) {
    return Teigha.Core.OdRxObject.getCPtr(((Teigha.Core.OdGiContext)this).getDatabaseByStub((objectId == IntPtr.Zero) ? null : new Teigha.Core.OdDbStub(objectId, false))).Handle;
  }

  private IntPtr SwigDirectorMethodgetOwnerIDByStub(IntPtr objectId) {
    return Teigha.Core.OdDbStub.getCPtr(((Teigha.Core.OdGiContext)this).getOwnerIDByStub((objectId == IntPtr.Zero) ? null : new Teigha.Core.OdDbStub(objectId, false))).Handle;
  }

  /// <summary>
  /// The base database is wrapped without ownership as an OdRxObject, and the name arrives as a
  /// UTF-16 string.
  /// </summary>
  private IntPtr SwigDirectorMethodgetStubByMatName(IntPtr pBaseDb, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string arg1) {
    return Teigha.Core.OdDbStub.getCPtr(((Teigha.Core.OdGiContext)this).getStubByMatName(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), pBaseDb, false) as Teigha.Core.OdRxObject, arg1)).Handle;
  }

  private IntPtr SwigDirectorMethodgetStubByMaterialId(IntPtr pBaseDb, ulong materialId) {
    return Teigha.Core.OdDbStub.getCPtr(((Teigha.Core.OdGiContext)this).getStubByMaterialId(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), pBaseDb, false) as Teigha.Core.OdRxObject, materialId)).Handle;
  }

  private uint SwigDirectorMethoddisplaySilhouettes() {
    return ((Teigha.Core.OdGiContext)this).displaySilhouettes();
  }

  /// <summary>
  /// Returns the native handle of whatever section geometry manager the override supplies.
  /// </summary>
  private IntPtr SwigDirectorMethodgetSectionGeometryManager() {
    return Teigha.Core.OdGiSectionGeometryManager.getCPtr(((Teigha.Core.OdGiContext)this).getSectionGeometryManager()).Handle;
  }

  private uint SwigDirectorMethodantiAliasingMode() {
    return ((Teigha.Core.OdGiContext)this).antiAliasingMode();
  }

  private bool SwigDirectorMethodxrefPropertiesOverride() {
    return ((Teigha.Core.OdGiContext)this).xrefPropertiesOverride();
  }

  private bool SwigDirectorMethodmultiplyByBlockLinetypeScales() {
    return ((Teigha.Core.OdGiContext)this).multiplyByBlockLinetypeScales();
  }

  /// <summary>
  /// Setter adapters like this one call the managed method directly, so a subclass override
  /// receives the value native code sets.
  /// </summary>
  private void SwigDirectorMethodsetPlotGeneration(bool plotGeneration) {
    setPlotGeneration(plotGeneration);
  }

  private void SwigDirectorMethodsetPaletteBackground(uint paletteBackground) {
    setPaletteBackground(paletteBackground);
  }

  private bool SwigDirectorMethodisZeroTextNormals() {
    return isZeroTextNormals();
  }

  private bool SwigDirectorMethodsupportVerticalTTFText() {
    return supportVerticalTTFText();
  }

  private bool SwigDirectorMethoduseGsModel() {
    return useGsModel();
  }

  private void SwigDirectorMethodenableGsModel(bool enable) {
    enableGsModel(enable);
  }

  /// <summary>
  /// The hatch mode is returned as int to fit HatchAsPolygonCallback.
  /// </summary>
  private int SwigDirectorMethodhatchAsPolygon() {
    return (int) hatchAsPolygon();
  }

  /// <summary>
  /// The incoming int is converted to SolidHatchAsPolygonMode before the setter runs.
  /// </summary>
  private void SwigDirectorMethodsetHatchAsPolygon(int mode) {
    setHatchAsPolygon((Teigha.Core.OdGiDefaultContext.SolidHatchAsPolygonMode) mode);
  }

  private void SwigDirectorMethodsetCommonLinetypeScale(double dScale) {
    setCommonLinetypeScale(dScale);
  }

  private bool SwigDirectorMethodloadPlotStyle([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string strPlotStyleFile) {
    return loadPlotStyle(strPlotStyleFile);
  }

  /// <summary>
  /// Returns the handle of the current plot style; OdDgPsPlotStyle.getCPtr decides what a null
  /// result becomes.
  /// </summary>
  private IntPtr SwigDirectorMethodgetPlotStyle() {
    return OdDgPsPlotStyle.getCPtr(getPlotStyle()).Handle;
  }

  /// <summary>
  /// Before the override runs, level and pAuxData are wrapped according to the current transaction.
  /// With a transaction, an owning wrapper goes to it and the override gets a non-owning one.
  /// Without one, the override gets the owning wrapper.
  /// </summary>
  private bool SwigDirectorMethodgetTrueColor__SWIG_0(uint colorIndex, IntPtr trueColor, IntPtr level, IntPtr pAuxData, bool bAllowForLevelOverrides, IntPtr pDb) {
    // mem_level starts true and is cleared only when a transaction takes ownership. The value
    // decides the ownership flag of the wrapper built in the return statement.
    bool mem_level = true, mem_pAuxData = true;Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr level_ptr = level;if (tr != null) {
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgLevelTableRecord), level_ptr, true) as OdDgLevelTableRecord);
      mem_level = false;
    }tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr pAuxData_ptr = pAuxData;if (tr != null) {
      // The transaction is fetched again before pAuxData is handled, and the same split applies
      // with mem_pAuxData.
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiAuxDataForDgDatabase),pAuxData_ptr, true) as OdGiAuxDataForDgDatabase);
      mem_pAuxData = false;
    }
    // trueColor is wrapped without ownership so the override writes the resolved color into the
    // caller's object. pDb is wrapped without ownership whatever the transaction state.
    return getTrueColor(colorIndex, new OdDgCmEntityColor(trueColor, false), Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgLevelTableRecord),level_ptr, mem_level) as OdDgLevelTableRecord, Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiAuxDataForDgDatabase),pAuxData_ptr, mem_pAuxData) as OdGiAuxDataForDgDatabase, bAllowForLevelOverrides, Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabase), pDb, false) as OdDgDatabase);
  }

  /// <summary>
  /// Same flow as the overload above, without the database argument.
  /// </summary>
  private bool SwigDirectorMethodgetTrueColor__SWIG_1(uint colorIndex, IntPtr trueColor, IntPtr level, IntPtr pAuxData, bool bAllowForLevelOverrides) {
    bool mem_level = true, mem_pAuxData = true;Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr level_ptr = level;if (tr != null) {
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgLevelTableRecord), level_ptr, true) as OdDgLevelTableRecord);
      mem_level = false;
    }tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr pAuxData_ptr = pAuxData;if (tr != null) {
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiAuxDataForDgDatabase),pAuxData_ptr, true) as OdGiAuxDataForDgDatabase);
      mem_pAuxData = false;
    }
    return getTrueColor(colorIndex, new OdDgCmEntityColor(trueColor, false), Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgLevelTableRecord),level_ptr, mem_level) as OdDgLevelTableRecord, Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiAuxDataForDgDatabase),pAuxData_ptr, mem_pAuxData) as OdGiAuxDataForDgDatabase, bAllowForLevelOverrides);
  }

  /// <summary>
  /// Minimal getTrueColor adapter; level and auxiliary data follow the same transaction rule.
  /// </summary>
  private bool SwigDirectorMethodgetTrueColor__SWIG_2(uint colorIndex, IntPtr trueColor, IntPtr level, IntPtr pAuxData) {
    bool mem_level = true, mem_pAuxData = true;Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr level_ptr = level;if (tr != null) {
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgLevelTableRecord), level_ptr, true) as OdDgLevelTableRecord);
      mem_level = false;
    }tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr pAuxData_ptr = pAuxData;if (tr != null) {
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiAuxDataForDgDatabase),pAuxData_ptr, true) as OdGiAuxDataForDgDatabase);
      mem_pAuxData = false;
    }
    return getTrueColor(colorIndex, new OdDgCmEntityColor(trueColor, false), Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgLevelTableRecord),level_ptr, mem_level) as OdDgLevelTableRecord, Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiAuxDataForDgDatabase),pAuxData_ptr, mem_pAuxData) as OdGiAuxDataForDgDatabase);
  }

  /// <summary>
  /// Example: inside a transaction, the level and the auxiliary data each get one owning wrapper in
  /// the transaction. The override then receives two wrappers created with mem_level and
  /// mem_pAuxData false.
  /// </summary>
  private bool SwigDirectorMethodgetWeight__SWIG_0(uint weight, out uint resultWeight, IntPtr level, IntPtr pAuxData, bool bCheckViewFlag, bool bAllowForLevelOverrides) {
    bool mem_level = true, mem_pAuxData = true;Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr level_ptr = level;if (tr != null) {
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgLevelTableRecord), level_ptr, true) as OdDgLevelTableRecord);
      mem_level = false;
    }tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr pAuxData_ptr = pAuxData;if (tr != null) {
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiAuxDataForDgDatabase),pAuxData_ptr, true) as OdGiAuxDataForDgDatabase);
      mem_pAuxData = false;
    }
    // The override's out value is written back through the native caller's reference.
    return getWeight(weight, out resultWeight, Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgLevelTableRecord),level_ptr, mem_level) as OdDgLevelTableRecord, Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiAuxDataForDgDatabase),pAuxData_ptr, mem_pAuxData) as OdGiAuxDataForDgDatabase, bCheckViewFlag, bAllowForLevelOverrides);
  }

  /// <summary>
  /// Five-argument getWeight adapter. It follows the same ownership steps and forwards
  /// bCheckViewFlag.
  /// </summary>
  private bool SwigDirectorMethodgetWeight__SWIG_1(uint weight, out uint resultWeight, IntPtr level, IntPtr pAuxData, bool bCheckViewFlag) {
    bool mem_level = true, mem_pAuxData = true;Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr level_ptr = level;if (tr != null) {
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgLevelTableRecord), level_ptr, true) as OdDgLevelTableRecord);
      mem_level = false;
    }tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr pAuxData_ptr = pAuxData;if (tr != null) {
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiAuxDataForDgDatabase),pAuxData_ptr, true) as OdGiAuxDataForDgDatabase);
      mem_pAuxData = false;
    }
    return getWeight(weight, out resultWeight, Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgLevelTableRecord),level_ptr, mem_level) as OdDgLevelTableRecord, Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiAuxDataForDgDatabase),pAuxData_ptr, mem_pAuxData) as OdGiAuxDataForDgDatabase, bCheckViewFlag);
  }

  /// <summary>
  /// Four-argument getWeight adapter. The out value is assigned by the managed overload it calls.
  /// </summary>
  private bool SwigDirectorMethodgetWeight__SWIG_2(uint weight, out uint resultWeight, IntPtr level, IntPtr pAuxData) {
    bool mem_level = true, mem_pAuxData = true;Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr level_ptr = level;if (tr != null) {
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgLevelTableRecord), level_ptr, true) as OdDgLevelTableRecord);
      mem_level = false;
    }tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr pAuxData_ptr = pAuxData;if (tr != null) {
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiAuxDataForDgDatabase),pAuxData_ptr, true) as OdGiAuxDataForDgDatabase);
      mem_pAuxData = false;
    }
    return getWeight(weight, out resultWeight, Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgLevelTableRecord),level_ptr, mem_level) as OdDgLevelTableRecord, Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiAuxDataForDgDatabase),pAuxData_ptr, mem_pAuxData) as OdGiAuxDataForDgDatabase);
  }

  /// <summary>
  /// Style-entry adapter with bAllowForLevelOverrides. Level and auxiliary-data ownership follow
  /// the same transaction split as getWeight.
  /// </summary>
  private bool SwigDirectorMethodgetStyleEntryId__SWIG_0(uint styleEntryId, out uint resultStyleEntryId, IntPtr level, IntPtr pAuxData, bool bAllowForLevelOverrides) {
    bool mem_level = true, mem_pAuxData = true;Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr level_ptr = level;if (tr != null) {
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgLevelTableRecord), level_ptr, true) as OdDgLevelTableRecord);
      mem_level = false;
    }tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr pAuxData_ptr = pAuxData;if (tr != null) {
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiAuxDataForDgDatabase),pAuxData_ptr, true) as OdGiAuxDataForDgDatabase);
      mem_pAuxData = false;
    }
    // The override's out value is written back through the native caller's reference.
    return getStyleEntryId(styleEntryId, out resultStyleEntryId, Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgLevelTableRecord),level_ptr, mem_level) as OdDgLevelTableRecord, Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiAuxDataForDgDatabase),pAuxData_ptr, mem_pAuxData) as OdGiAuxDataForDgDatabase, bAllowForLevelOverrides);
  }

  /// <summary>
  /// Shorter getStyleEntryId form; resultStyleEntryId is set by the managed call.
  /// </summary>
  private bool SwigDirectorMethodgetStyleEntryId__SWIG_1(uint styleEntryId, out uint resultStyleEntryId, IntPtr level, IntPtr pAuxData) {
    bool mem_level = true, mem_pAuxData = true;Teigha.Core.MemoryTransaction tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr level_ptr = level;if (tr != null) {
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgLevelTableRecord), level_ptr, true) as OdDgLevelTableRecord);
      mem_level = false;
    }tr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();IntPtr pAuxData_ptr = pAuxData;if (tr != null) {
      tr.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiAuxDataForDgDatabase),pAuxData_ptr, true) as OdGiAuxDataForDgDatabase);
      mem_pAuxData = false;
    }
    return getStyleEntryId(styleEntryId, out resultStyleEntryId, Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgLevelTableRecord),level_ptr, mem_level) as OdDgLevelTableRecord, Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdGiAuxDataForDgDatabase),pAuxData_ptr, mem_pAuxData) as OdGiAuxDataForDgDatabase);
  }

  /// <summary>
  /// The multiplier getter and setter adapters forward directly to the managed methods.
  /// </summary>
  private double SwigDirectorMethodgetLinetypeScaleMultiplier() {
    return getLinetypeScaleMultiplier();
  }

  private void SwigDirectorMethodsetLinetypeScaleMultiplier(double dMultiplier) {
    setLinetypeScaleMultiplier(dMultiplier);
  }

  private bool SwigDirectorMethodgetUseLineWeightMapFlag() {
    return getUseLineWeightMapFlag();
  }

  /// <summary>
  /// The display-style element id is wrapped without ownership, over the caller's id.
  /// </summary>
  private void SwigDirectorMethodsetDisplayStyle(IntPtr idDisplayStyle) {
    setDisplayStyle(new OdDgElementId(idDisplayStyle, false));
  }

  /// <summary>
  /// trans is wrapped without ownership, so the override fills the caller's transparency object.
  /// </summary>
  private bool SwigDirectorMethodgetDisplayStyleTransparency(IntPtr trans) {
    return getDisplayStyleTransparency(new Teigha.Core.OdCmTransparency(trans, false));
  }

  private bool SwigDirectorMethodgetDisplayStyleMaterialId(IntPtr idMaterial) {
    return getDisplayStyleMaterialId(new OdDgElementId(idMaterial, false));
  }

  /// <summary>
  /// Parameter-type lists used to locate overrides by exact signature. Index n here pairs with
  /// swigDelegate n and with the n-th registration check in SwigDirectorConnect.
  /// </summary>
  private static System.Type[] swigMethodTypes0 = new System.Type[] { typeof(Teigha.Core.OdRxClass) };
  /// <summary>
  /// An empty array matches only a parameterless overload of the named method.
  /// </summary>
  private static System.Type[] swigMethodTypes1 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes2 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes3 = new System.Type[] { typeof(Teigha.Core.OdDbStub) };
  private static System.Type[] swigMethodTypes4 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes5 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes6 = new System.Type[] { typeof(Teigha.Core.OdGiTextStyle) };
  private static System.Type[] swigMethodTypes7 = new System.Type[] { typeof(Teigha.Core.OdGiCommonDraw), typeof(Teigha.Core.OdGePoint3d), typeof(int), typeof(Teigha.Core.OdGiTextStyle) };
  /// <summary>
  /// Differs from index 7 in its first type, OdGiConveyorGeometry, which keeps the two drawShape
  /// overloads apart.
  /// </summary>
  private static System.Type[] swigMethodTypes8 = new System.Type[] { typeof(Teigha.Core.OdGiConveyorGeometry), typeof(Teigha.Core.OdGePoint3d), typeof(Teigha.Core.OdGeVector3d), typeof(Teigha.Core.OdGeVector3d), typeof(int), typeof(Teigha.Core.OdGiTextStyle), typeof(Teigha.Core.OdGeVector3d) };
  private static System.Type[] swigMethodTypes9 = new System.Type[] { typeof(Teigha.Core.OdGiCommonDraw), typeof(Teigha.Core.OdGePoint3d), typeof(string), typeof(Teigha.Core.OdGiTextStyle), typeof(uint) };
  private static System.Type[] swigMethodTypes10 = new System.Type[] { typeof(Teigha.Core.OdGiCommonDraw), typeof(Teigha.Core.OdGePoint3d), typeof(string), typeof(Teigha.Core.OdGiTextStyle) };
  private static System.Type[] swigMethodTypes11 = new System.Type[] { typeof(Teigha.Core.OdGiCommonDraw), typeof(Teigha.Core.OdGePoint3d), typeof(double), typeof(double), typeof(double), typeof(string) };
  private static System.Type[] swigMethodTypes12 = new System.Type[] { typeof(Teigha.Core.OdGiConveyorGeometry), typeof(Teigha.Core.OdGePoint3d), typeof(Teigha.Core.OdGeVector3d), typeof(Teigha.Core.OdGeVector3d), typeof(string), typeof(bool), typeof(Teigha.Core.OdGiTextStyle), typeof(Teigha.Core.OdGeVector3d) };
  private static System.Type[] swigMethodTypes13 = new System.Type[] { typeof(Teigha.Core.OdGiTextStyle), typeof(string), typeof(uint), typeof(Teigha.Core.OdGePoint3d), typeof(Teigha.Core.OdGePoint3d), typeof(Teigha.Core.OdGePoint3d) };
  private static System.Type[] swigMethodTypes14 = new System.Type[] { typeof(Teigha.Core.OdGiTextStyle), typeof(string), typeof(uint), typeof(Teigha.Core.OdGePoint3d), typeof(Teigha.Core.OdGePoint3d) };
  private static System.Type[] swigMethodTypes15 = new System.Type[] { typeof(Teigha.Core.OdGiTextStyle), typeof(int), typeof(Teigha.Core.OdGePoint3d), typeof(Teigha.Core.OdGePoint3d) };
  private static System.Type[] swigMethodTypes16 = new System.Type[] { typeof(Teigha.Core.OdDbStub) };
  private static System.Type[] swigMethodTypes17 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes18 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes19 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes20 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes21 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes22 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes23 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes24 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes25 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes26 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes27 = new System.Type[] { typeof(Teigha.Core.OdGiContext.FadingType) };
  private static System.Type[] swigMethodTypes28 = new System.Type[] { typeof(Teigha.Core.OdGiContext.GlyphType) };
  private static System.Type[] swigMethodTypes29 = new System.Type[] { typeof(Teigha.Core.OdGiContext.LineWeightStyle) };
  private static System.Type[] swigMethodTypes30 = new System.Type[] { typeof(uint), typeof(Teigha.Core.OdGiSelectionStyle) };
  private static System.Type[] swigMethodTypes31 = new System.Type[] { typeof(Teigha.Core.OdGiContext.CoordinatesSystem) };
  private static System.Type[] swigMethodTypes32 = new System.Type[] { typeof(Teigha.Core.OdDbStub) };
  /// <summary>
  /// typeof(IntPtr) matches the raw function id that the adapter forwards without wrapping.
  /// </summary>
  private static System.Type[] swigMethodTypes33 = new System.Type[] { typeof(IntPtr), typeof(Teigha.Core.OdGiDrawable), typeof(uint) };
  private static System.Type[] swigMethodTypes34 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes35 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes36 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes37 = new System.Type[] { typeof(int), typeof(Teigha.Core.OdPsPlotStyleData) };
  private static System.Type[] swigMethodTypes38 = new System.Type[] { typeof(Teigha.Core.OdDbStub), typeof(Teigha.Core.OdPsPlotStyleData) };
  private static System.Type[] swigMethodTypes39 = new System.Type[] { typeof(ulong) };
  private static System.Type[] swigMethodTypes40 = new System.Type[] { typeof(Teigha.Core.OdDbStub) };
  private static System.Type[] swigMethodTypes41 = new System.Type[] { typeof(Teigha.Core.OdDbStub) };
  private static System.Type[] swigMethodTypes42 = new System.Type[] { typeof(Teigha.Core.OdRxObject), typeof(string) };
  private static System.Type[] swigMethodTypes43 = new System.Type[] { typeof(Teigha.Core.OdRxObject), typeof(ulong) };
  private static System.Type[] swigMethodTypes44 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes45 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes46 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes47 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes48 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes49 = new System.Type[] { typeof(bool) };
  private static System.Type[] swigMethodTypes50 = new System.Type[] { typeof(uint) };
  private static System.Type[] swigMethodTypes51 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes52 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes53 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes54 = new System.Type[] { typeof(bool) };
  private static System.Type[] swigMethodTypes55 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes56 = new System.Type[] { typeof(Teigha.Core.OdGiDefaultContext.SolidHatchAsPolygonMode) };
  private static System.Type[] swigMethodTypes57 = new System.Type[] { typeof(double) };
  private static System.Type[] swigMethodTypes58 = new System.Type[] { typeof(string) };
  private static System.Type[] swigMethodTypes59 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes60 = new System.Type[] { typeof(uint), typeof(OdDgCmEntityColor), typeof(OdDgLevelTableRecord), typeof(OdGiAuxDataForDgDatabase), typeof(bool), typeof(OdDgDatabase) };
  private static System.Type[] swigMethodTypes61 = new System.Type[] { typeof(uint), typeof(OdDgCmEntityColor), typeof(OdDgLevelTableRecord), typeof(OdGiAuxDataForDgDatabase), typeof(bool) };
  private static System.Type[] swigMethodTypes62 = new System.Type[] { typeof(uint), typeof(OdDgCmEntityColor), typeof(OdDgLevelTableRecord), typeof(OdGiAuxDataForDgDatabase) };
  /// <summary>
  /// MakeByRefType gives the type of the `out uint` parameter. With plain typeof(uint), GetMethod
  /// would not match the overrides of getWeight.
  /// </summary>
  private static System.Type[] swigMethodTypes63 = new System.Type[] { typeof(uint), typeof(uint).MakeByRefType(), typeof(OdDgLevelTableRecord), typeof(OdGiAuxDataForDgDatabase), typeof(bool), typeof(bool) };
  private static System.Type[] swigMethodTypes64 = new System.Type[] { typeof(uint), typeof(uint).MakeByRefType(), typeof(OdDgLevelTableRecord), typeof(OdGiAuxDataForDgDatabase), typeof(bool) };
  private static System.Type[] swigMethodTypes65 = new System.Type[] { typeof(uint), typeof(uint).MakeByRefType(), typeof(OdDgLevelTableRecord), typeof(OdGiAuxDataForDgDatabase) };
  private static System.Type[] swigMethodTypes66 = new System.Type[] { typeof(uint), typeof(uint).MakeByRefType(), typeof(OdDgLevelTableRecord), typeof(OdGiAuxDataForDgDatabase), typeof(bool) };
  private static System.Type[] swigMethodTypes67 = new System.Type[] { typeof(uint), typeof(uint).MakeByRefType(), typeof(OdDgLevelTableRecord), typeof(OdGiAuxDataForDgDatabase) };
  private static System.Type[] swigMethodTypes68 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes69 = new System.Type[] { typeof(double) };
  private static System.Type[] swigMethodTypes70 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes71 = new System.Type[] { typeof(OdDgElementId) };
  private static System.Type[] swigMethodTypes72 = new System.Type[] { typeof(Teigha.Core.OdCmTransparency) };
  private static System.Type[] swigMethodTypes73 = new System.Type[] { typeof(OdDgElementId) };

  /// <summary>
  /// Callback signatures in native-facing form: objects travel as IntPtr, enums as int, and strings
  /// as LPWStr. They match the adapters' parameter lists one for one.
  /// </summary>
  public delegate IntPtr QueryXCallback(IntPtr protocolClass);
  public delegate IntPtr IsACallback();
  /// <summary>
  /// The three-argument drawText overload from native code, without flags.
  /// </summary>
  public delegate void DrawTextPlainCallback(IntPtr pDraw, IntPtr position, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string msg, IntPtr pTextStyle);
  public delegate void DrawTextMetricsCallback(IntPtr pDraw, IntPtr position, double height, double width, double oblique, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string msg);
  public delegate void DrawTextConveyorCallback(IntPtr pDest, IntPtr position, IntPtr direction, IntPtr upVector, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string msg, bool raw, IntPtr pTextStyle, IntPtr pExtrusion);
  public delegate void TextExtentsBoxWithEndCallback(IntPtr textStyle, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string msg, uint flags, IntPtr min, IntPtr max, IntPtr pEndPos);
  public delegate void TextExtentsBoxCallback(IntPtr textStyle, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string msg, uint flags, IntPtr min, IntPtr max);
  public delegate void ShapeExtentsBoxCallback(IntPtr textStyle, int shapeNumber, IntPtr min, IntPtr max);
  public delegate uint CircleZoomPercentCallback(IntPtr viewportId);
  public delegate bool IsPlotGenerationCallback();
  public delegate uint PaletteBackgroundCallback();
  public delegate bool FillTtfCallback();
  public delegate IntPtr DatabaseCallback();
  public delegate uint NumberOfIsolinesCallback();
  public delegate bool FillModeCallback();
  public delegate bool QuickTextModeCallback();
  public delegate uint TextQualityCallback();
  public delegate bool UseTtfTriangleCacheCallback();
  /// <summary>
  /// Returns int because the image-quality enum crosses the boundary as its integer value.
  /// </summary>
  public delegate int ImageQualityCallback();
  public delegate uint ImageSelectionBehaviorCallback();
  public delegate uint FadingIntensityPercentageCallback(int fadingType);
  public delegate uint GlyphSizeCallback(int glyphType);
  public delegate uint LineWeightConfigurationCallback(int styleEntry);
  public delegate IntPtr OpenDrawableCallback(IntPtr drawableId);
  public delegate uint SelectionStyleCallback(uint nStyle, IntPtr selStyle);
  public delegate int CustomViewportGeometryCsCallback(int csType);
  public delegate IntPtr DrawableFilterFunctionIdCallback(IntPtr viewportId);
  public delegate uint DrawableFilterFunctionCallback(IntPtr functionId, IntPtr pDrawable, uint nFlags);
  public delegate bool TtfPolyDrawCallback();
  public delegate bool RegenAbortCallback();
  public delegate int PlotStyleTypeCallback();
  public delegate void PlotStyleCallback(int penNumber, IntPtr plotStyleData);
  public delegate void PlotStyleByStubCallback(IntPtr psNameId, IntPtr plotStyleData);
  public delegate IntPtr StubByIdCallback(ulong persistentId);
  public delegate int DefaultLineWeightCallback();
  public delegate IntPtr DatabaseByStubCallback(IntPtr objectId);
  public delegate IntPtr OwnerIdByStubCallback(IntPtr objectId);
  /// <summary>
  /// arg1 is the material name, marshaled as a wide string.
  /// </summary>
  public delegate IntPtr StubByMatNameCallback(IntPtr pBaseDb, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string arg1);
  public delegate IntPtr StubByMaterialIdCallback(IntPtr pBaseDb, ulong materialId);
  public delegate uint DisplaySilhouettesCallback();
  public delegate IntPtr SectionGeometryManagerCallback();
  public delegate uint AntiAliasingModeCallback();
  public delegate bool XrefPropertiesOverrideCallback();
  public delegate bool MultiplyByBlockLinetypeScalesCallback();
  public delegate void SetPlotGenerationCallback(bool plotGeneration);
  public delegate double CommonLinetypeScaleCallback();
  public delegate void SetPaletteBackgroundCallback(uint paletteBackground);
  public delegate bool IsZeroTextNormalsCallback();
  public delegate bool SupportVerticalTtfTextCallback();
  public delegate bool UseGsModelCallback();
  public delegate void EnableGsModelCallback(bool enable);
  public delegate int HatchAsPolygonCallback();
  public delegate void SetHatchAsPolygonCallback(int mode);
  public delegate void SetCommonLinetypeScaleCallback(double dScale);
  /// <summary>
  /// The file name reaches the managed loadPlotStyle as a UTF-16 string.
  /// </summary>
  public delegate bool LoadPlotStyleCallback([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string strPlotStyleFile);
  public delegate IntPtr GetPlotStyleCallback();
  public delegate void DefaultTextStyleCallback(IntPtr textStyle);
  /// <summary>
  /// pDb is the extra parameter that sets this callback apart from TrueColorNoDbCallback.
  /// </summary>
  public delegate bool TrueColorCallback(uint colorIndex, IntPtr trueColor, IntPtr level, IntPtr pAuxData, bool bAllowForLevelOverrides, IntPtr pDb);
  public delegate bool TrueColorNoDbCallback(uint colorIndex, IntPtr trueColor, IntPtr level, IntPtr pAuxData, bool bAllowForLevelOverrides);
  public delegate bool TrueColorMinimalCallback(uint colorIndex, IntPtr trueColor, IntPtr level, IntPtr pAuxData);
  /// <summary>
  /// resultWeight and resultStyleEntryId are out parameters, so what the override sets reaches the
  /// native caller.
  /// </summary>
  public delegate bool WeightCallback(uint weight, out uint resultWeight, IntPtr level, IntPtr pAuxData, bool bCheckViewFlag, bool bAllowForLevelOverrides);
  /// <summary>
  /// Same contract without bAllowForLevelOverrides.
  /// </summary>
  public delegate bool WeightNoLevelOverrideCallback(uint weight, out uint resultWeight, IntPtr level, IntPtr pAuxData, bool bCheckViewFlag);
  public delegate bool WeightMinimalCallback(uint weight, out uint resultWeight, IntPtr level, IntPtr pAuxData);
  public delegate bool StyleEntryIdCallback(uint styleEntryId, out uint resultStyleEntryId, IntPtr level, IntPtr pAuxData, bool bAllowForLevelOverrides);
  public delegate bool StyleEntryIdMinimalCallback(uint styleEntryId, out uint resultStyleEntryId, IntPtr level, IntPtr pAuxData);
  public delegate double LinetypeScaleMultiplierCallback();
  public delegate void SetLinetypeScaleMultiplierCallback(double dMultiplier);
  /// <summary>
  /// Matches drawShape at index 7.
  /// </summary>
  public delegate void DrawShapeCallback(IntPtr pDraw, IntPtr position, int shapeNumber, IntPtr pTextStyle);
  public delegate bool UseLineWeightMapFlagCallback();
  public delegate void SetDisplayStyleCallback(IntPtr idDisplayStyle);
  public delegate bool DisplayStyleTransparencyCallback(IntPtr trans);
  public delegate bool DisplayStyleMaterialIdCallback(IntPtr idMaterial);
  /// <summary>
  /// Matches drawShape at index 8; a zero pExtrusion or pTextStyle becomes null in its adapter.
  /// </summary>
  public delegate void DrawShapeConveyorCallback(IntPtr pDest, IntPtr position, IntPtr direction, IntPtr upVector, int shapeNumber, IntPtr pTextStyle, IntPtr pExtrusion);
  public delegate void DrawTextCallback(IntPtr pDraw, IntPtr position, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string msg, IntPtr pTextStyle, uint flags);

}

}
