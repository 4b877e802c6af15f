namespace Teigha.TG {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Managed version of the unmanaged class/struct OdRxValueTypeDesc_DGN.
/// <para>Corresponding C++ library: TG_Db</para>
/// </summary>
public partial class OdRxValueTypeDesc_DGN : IDisposable {
  /// <summary>
  /// HandleRef keeps this wrapper reachable for the length of any P/Invoke call it is passed to, so
  /// the wrapper cannot be finalized while native code still holds the pointer.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Records whether this wrapper is responsible for the native object. The public default
  /// constructor always sets it to true; a wrapper built from an existing pointer takes whatever
  /// flag its caller passes.
  /// </summary>
  protected bool swigCMemOwn;
  private object locker = new object();

  /// <summary>
  /// Hidden from IntelliSense because it takes a raw native pointer plus an ownership flag, and the
  /// caller has to get both right.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdRxValueTypeDesc_DGN(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // No check is made here, so a zero cPtr yields a wrapper over a null native pointer.
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdRxValueTypeDesc_DGN obj) {
    // A null wrapper maps to a zero pointer instead of throwing, so native functions that take an
    // optional object can be passed null.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization. Passing false
  /// marks the finalizer path, where other managed objects may already have been collected.
  /// </summary>
  ~OdRxValueTypeDesc_DGN() {
    Dispose(false);
  }

  /// <summary>
  /// Dispose of native resources.
  /// </summary>
  public void Dispose() {
    // Release comes first and suppression second, so if Dispose(true) throws, the finalizer stays
    // registered as a fallback.
    Dispose(true);
    // Without this the finalizer would run later and call Dispose a second time on an already
    // released wrapper.
    global::System.GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgElementId
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgElementId() {
    // Each value_Desc_ method returns the native type descriptor for one design-file data kind as
    // a managed OdRxValueType. The native call runs first, and the helper is asked for
    // typeof(OdRxValueType) so that the cast on this line matches.
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgElementId(), false);
    // SWIG cannot throw across the native boundary, so a native error is parked as a pending
    // exception. It has to be checked right after the call and before the result is returned;
    // otherwise it would surface at some later, unrelated check.
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgElement::ElementTypes
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgElement__ElementTypes() {
    // Same call, check and return order as value_Desc_OdDgElementId; only the native entry point
    // differs. Keep the pending-exception check directly after the native call in every method
    // that follows.
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgElement__ElementTypes(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgGraphicsElement::_Class
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgGraphicsElement__Class() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgGraphicsElement__Class(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgGradientFill::OdDgGradientType
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgGradientFill__OdDgGradientType() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgGradientFill__OdDgGradientType(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgGradientKey
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgGradientKey() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgGradientKey(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgGradientFill
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgGradientFill() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgGradientFill(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to DWGHatchLine
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_DWGHatchLine() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_DWGHatchLine(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgHatchPattern::PatternType
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgHatchPattern__PatternType() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgHatchPattern__PatternType(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgLineStyleInfo
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgLineStyleInfo() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgLineStyleInfo(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdAngleCoordinate
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdAngleCoordinate() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdAngleCoordinate(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgLightColor
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgLightColor() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgLightColor(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDg::OdDgDesignCenterUnits
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDg__OdDgDesignCenterUnits() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDg__OdDgDesignCenterUnits(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgDimTextFormat::AngleValueDisplayMode
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgDimTextFormat__AngleValueDisplayMode() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgDimTextFormat__AngleValueDisplayMode(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDg::OdDgDecimalAccuracy
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDg__OdDgDecimalAccuracy() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDg__OdDgDecimalAccuracy(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDg::OdDgAngleReadoutDirectionMode
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDg__OdDgAngleReadoutDirectionMode() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDg__OdDgAngleReadoutDirectionMode(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgEnvMapBackground::OdDgEnvMapBackgroungMode
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgEnvMapBackground__OdDgEnvMapBackgroungMode() {
    // The member name repeats the native type name exactly as it stands, so renaming it here
    // breaks the pairing with the matching TG_DbPINVOKE entry.
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapBackground__OdDgEnvMapBackgroungMode(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgEnvMapFog::OdDgEnvMapFogMode
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgEnvMapFog__OdDgEnvMapFogMode() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapFog__OdDgEnvMapFogMode(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgEnvMapLayer::OdDgEnvMapLayerType
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgEnvMapLayer__OdDgEnvMapLayerType() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapLayer__OdDgEnvMapLayerType(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgEnvMapImage::OdDgEnvMapProjectionType
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgEnvMapImage__OdDgEnvMapProjectionType() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapImage__OdDgEnvMapProjectionType(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgEnvMapImage::OdDgEnvMapFilterType
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgEnvMapImage__OdDgEnvMapFilterType() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapImage__OdDgEnvMapFilterType(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgEnvMapGradient::OdDgEnvMapGradientMode
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgEnvMapGradient__OdDgEnvMapGradientMode() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapGradient__OdDgEnvMapGradientMode(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgEnvMapBackground
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgEnvMapBackground() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapBackground(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgEnvMapSkyLight
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgEnvMapSkyLight() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapSkyLight(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgEnvMapImage
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgEnvMapImage() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapImage(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgEnvMapImageCube
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgEnvMapImageCube() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapImageCube(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgEnvMapGradient
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgEnvMapGradient() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapGradient(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgEnvMapFog
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgEnvMapFog() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapFog(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgEnvMapLayer
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgEnvMapLayer() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapLayer(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static method to return the OdRxValueType object corresponding to OdDgEnvironmentMap
  /// </summary>
  public static Teigha.Core.OdRxValueType value_Desc_OdDgEnvironmentMap() {
    Teigha.Core.OdRxValueType ret = (Teigha.Core.OdRxValueType)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxValueType), TG_DbPINVOKE.OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvironmentMap(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Default constructor.
  /// </summary>
  public OdRxValueTypeDesc_DGN() : this(TG_DbPINVOKE.new_OdRxValueTypeDesc_DGN(), true) {
    // By the time this line runs, the chained this(...) call has already created the native object
    // and taken ownership of it. A pending native error is rethrown here so that a failed
    // construction does not return silently.
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

}
}
