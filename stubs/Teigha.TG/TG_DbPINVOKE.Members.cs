// Stand-in for the part of the Teigha/ODA DGN binding (Teigha.TG) that part 070 does not hold; compiled into 070.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TG {
  partial class TG_DbPINVOKE {
    /// <summary>
    /// In the binding these are extern entry points into the native DGN library. Here each
    /// parameter is typed object, so any argument compiles and is ignored. Each body returns zero,
    /// false, null or IntPtr.Zero, and out parameters are set to zero. SWIGUpcast in the binding
    /// turns a derived-class pointer into its base-class pointer; here it gives IntPtr.Zero for
    /// every input.
    /// </summary>
    public static System.IntPtr OdDgWordRegionLinkNode_SWIGUpcast(object a0) { return default; }
    /// <summary>
    /// SWIG's new_ functions return a pointer to a newly constructed native object. This one
    /// returns IntPtr.Zero, so a wrapper built on its result holds an empty handle.
    /// </summary>
    public static System.IntPtr new_OdDgWordRegionLinkNode() { return default; }
    public static Teigha.TG.OdDgWordHeadingInfoItem.OdDgWordHeadingItemType OdDgWordRegionLinkNode_getRegionType(object a0) { return default; }
    /// <summary>
    /// Setters here discard both the target and the value. A later get call returns the type's
    /// default, not the value set.
    /// </summary>
    public static void OdDgWordRegionLinkNode_setRegionType(object a0, object a1) { }
    /// <summary>
    /// Returns null where the binding marshals a native string back.
    /// </summary>
    public static string OdDgWordRegionLinkNode_getRegionTypeName(object a0) { return default; }
    public static void OdDgWordRegionLinkNode_setRegionTypeName(object a0, object a1) { }
    public static string OdDgWordRegionLinkNode_getRegionName(object a0) { return default; }
    public static void OdDgWordRegionLinkNode_setRegionName(object a0, object a1) { }
    /// <summary>
    /// Leaves the ref pointer exactly as passed and returns false.
    /// </summary>
    public static bool OdDgWordRegionLinkNode_clone(object a0, ref System.IntPtr a1) { return default; }
    public static bool OdDgWordRegionLinkNode_isEqual(object a0, object a1) { return default; }
    public static string OdDgWordRegionLinkNode_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDgWordHeadingLinkNode_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr new_OdDgWordHeadingLinkNode() { return default; }
    /// <summary>
    /// The count is always zero, so a loop over items from zero to this count runs no times, and
    /// the paired getInfoItem would give IntPtr.Zero.
    /// </summary>
    public static uint OdDgWordHeadingLinkNode_getInfoItemCount(object a0) { return default; }
    public static System.IntPtr OdDgWordHeadingLinkNode_getInfoItem(object a0, object a1) { return default; }
    public static void OdDgWordHeadingLinkNode_setInfoItem(object a0, object a1, object a2) { }
    public static void OdDgWordHeadingLinkNode_addInfoItem(object a0, object a1) { }
    public static void OdDgWordHeadingLinkNode_deleteInfoItem(object a0, object a1) { }
    public static bool OdDgWordHeadingLinkNode_clone(object a0, ref System.IntPtr a1) { return default; }
    public static bool OdDgWordHeadingLinkNode_isEqual(object a0, object a1) { return default; }
    public static string OdDgWordHeadingLinkNode_getRealClassName(object a0) { return default; }
    public static System.IntPtr new_OdDgUnknownLinkNode() { return default; }
    public static string OdDgUnknownLinkNode_getName(object a0) { return default; }
    public static void OdDgUnknownLinkNode_setName(object a0, object a1) { }
    public static string OdDgUnknownLinkNode_getHandlerName(object a0) { return default; }
    public static void OdDgUnknownLinkNode_setHandlerName(object a0, object a1) { }
    public static string OdDgUnknownLinkNode_getHandler(object a0) { return default; }
    public static void OdDgUnknownLinkNode_setHandler(object a0, object a1) { }
    public static bool OdDgUnknownLinkNode_getValidFlag(object a0) { return default; }
    public static void OdDgUnknownLinkNode_setValidFlag(object a0, object a1) { }
    public static bool OdDgUnknownLinkNode_clone(object a0, ref System.IntPtr a1) { return default; }
    public static bool OdDgUnknownLinkNode_isEqual(object a0, object a1) { return default; }
    public static string OdDgUnknownLinkNode_getRealClassName(object a0) { return default; }
    /// <summary>
    /// The _set/_get pairs in the binding read and write a field of the native struct. Here nothing
    /// is stored: the string getter gives null, the double getter 0.0 and the bool getter false.
    /// </summary>
    public static void OdDgPlotStyleSectionOutputLineStyle_m_strLineStyleName_set(object a0, object a1) { }
    public static string OdDgPlotStyleSectionOutputLineStyle_m_strLineStyleName_get(object a0) { return default; }
    public static void OdDgPlotStyleSectionOutputLineStyle_m_dLineStyleScale_set(object a0, object a1) { }
    public static double OdDgPlotStyleSectionOutputLineStyle_m_dLineStyleScale_get(object a0) { return default; }
    public static void OdDgPlotStyleSectionOutputLineStyle_m_bAdaptiveLineScale_set(object a0, object a1) { }
    public static bool OdDgPlotStyleSectionOutputLineStyle_m_bAdaptiveLineScale_get(object a0) { return default; }
    /// <summary>
    /// Returns IntPtr.Zero instead of a newly allocated native line-style section.
    /// </summary>
    public static System.IntPtr new_OdDgPlotStyleSectionOutputLineStyle() { return default; }
    /// <summary>
    /// In the binding, _cast gives the object's pointer when it belongs to the named class and a
    /// null pointer otherwise. This stub gives IntPtr.Zero for every input, so every cast through
    /// it looks like a failed one.
    /// </summary>
    public static System.IntPtr OdDgPlateCarreeCoordinateSystem_cast(object a0) { return default; }
    public static System.IntPtr OdDgUnknownAssociation_cast(object a0) { return default; }
    /// <summary>
    /// _desc in the binding returns the class description registered with the runtime; here it is
    /// always IntPtr.Zero.
    /// </summary>
    public static System.IntPtr OdDgPlateCarreeCoordinateSystem_desc() { return default; }
    public static System.IntPtr OdDgUnknownAssociation_desc() { return default; }
    /// <summary>
    /// _isA and _queryX return IntPtr.Zero here for any object and any class argument.
    /// </summary>
    public static System.IntPtr OdDgUnknownAssociation_isA(object a0) { return default; }
    public static System.IntPtr OdDgUnknownAssociation_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDgPlateCarreeCoordinateSystem_isA(object a0) { return default; }
    /// <summary>
    /// _createObject in the binding builds a new native instance of the class; here it returns
    /// IntPtr.Zero.
    /// </summary>
    public static System.IntPtr OdDgUnknownAssociation_createObject() { return default; }
    public static void OdDgUnknownAssociation_setData(object a0, object a1) { }
    /// <summary>
    /// Element and attachment ids come back as 0 whatever setElementId or setRefAttachmentId were
    /// given.
    /// </summary>
    public static ulong OdDgUnknownAssociation_getElementId(object a0) { return default; }
    public static void OdDgUnknownAssociation_setElementId(object a0, object a1) { }
    public static ulong OdDgUnknownAssociation_getRefAttachmentId(object a0) { return default; }
    public static void OdDgUnknownAssociation_setRefAttachmentId(object a0, object a1) { }
    public static System.IntPtr OdDgPlateCarreeCoordinateSystem_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDgUnknownAssociation_clone(object a0) { return default; }
    public static System.IntPtr OdDgPlateCarreeCoordinateSystem_createObject() { return default; }
    /// <summary>
    /// getRealClassName gives null here. In the binding it names the object's actual native class.
    /// </summary>
    public static string OdDgUnknownAssociation_getRealClassName(object a0) { return default; }
    /// <summary>
    /// The coordinate-system parameter getters return 0.0, and their setters keep nothing.
    /// </summary>
    public static double OdDgPlateCarreeCoordinateSystem_getOriginLongitude(object a0) { return default; }
    public static System.IntPtr OdDgRelatedItemsDisplaySpecificationsClassInstance_cast(object a0) { return default; }
    public static System.IntPtr OdDgRelatedItemsDisplaySpecificationsClassInstance_desc() { return default; }
    public static System.IntPtr OdDgRelatedItemsDisplaySpecificationsClassInstance_isA(object a0) { return default; }
    public static void OdDgPlateCarreeCoordinateSystem_setOriginLongitude(object a0, object a1) { }
    public static System.IntPtr OdDgRelatedItemsDisplaySpecificationsClassInstance_queryX(object a0, object a1) { return default; }
    public static double OdDgPlateCarreeCoordinateSystem_getOriginLatitude(object a0) { return default; }
    public static void OdDgPlateCarreeCoordinateSystem_setOriginLatitude(object a0, object a1) { }
    public static double OdDgPlateCarreeCoordinateSystem_getReferenceParallel(object a0) { return default; }
    public static void OdDgPlateCarreeCoordinateSystem_setReferenceParallel(object a0, object a1) { }
    public static System.IntPtr OdDgRelatedItemsDisplaySpecificationsClassInstance_createObject() { return default; }
    public static double OdDgPlateCarreeCoordinateSystem_getFalseEasting(object a0) { return default; }
    /// <summary>
    /// Always zero, so no specification items can be enumerated, and getSpecificationsItem returns
    /// IntPtr.Zero.
    /// </summary>
    public static uint OdDgRelatedItemsDisplaySpecificationsClassInstance_getSpecificationsItemCount(object a0) { return default; }
    public static System.IntPtr OdDgRelatedItemsDisplaySpecificationsClassInstance_getSpecificationsItem(object a0, object a1) { return default; }
    public static void OdDgRelatedItemsDisplaySpecificationsClassInstance_setSpecificationsItem(object a0, object a1, object a2) { }
    public static void OdDgRelatedItemsDisplaySpecificationsClassInstance_addSpecificationsItem(object a0, object a1) { }
    public static void OdDgRelatedItemsDisplaySpecificationsClassInstance_deleteSpecificationsItem(object a0, object a1) { }
    public static string OdDgRelatedItemsDisplaySpecificationsClassInstance_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDgUniversalTransverseMercatorBFCoordinateSystem_cast(object a0) { return default; }
    public static System.IntPtr OdDgUniversalTransverseMercatorBFCoordinateSystem_desc() { return default; }
    public static System.IntPtr OdDgUniversalTransverseMercatorBFCoordinateSystem_isA(object a0) { return default; }
    public static System.IntPtr OdDgUniversalTransverseMercatorBFCoordinateSystem_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDgUniversalTransverseMercatorBFCoordinateSystem_createObject() { return default; }
    /// <summary>
    /// The UTM zone reads as 0 here no matter what was set.
    /// </summary>
    public static uint OdDgUniversalTransverseMercatorBFCoordinateSystem_getUTMZone(object a0) { return default; }
    public static void OdDgUniversalTransverseMercatorBFCoordinateSystem_setUTMZone(object a0, object a1) { }
    public static void OdDgUniversalTransverseMercatorBFCoordinateSystem_setHemisphere(object a0, object a1) { }
    public static string OdDgUniversalTransverseMercatorBFCoordinateSystem_getRealClassName(object a0) { return default; }
    /// <summary>
    /// The value-type description getters each return IntPtr.Zero here, where the binding returns
    /// the native description of the named type.
    /// </summary>
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgElementId() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgElement__ElementTypes() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgGraphicsElement__Class() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgGradientFill__OdDgGradientType() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgGradientKey() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgGradientFill() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_DWGHatchLine() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgHatchPattern__PatternType() { return default; }
    public static void OdDgPlateCarreeCoordinateSystem_setFalseEasting(object a0, object a1) { }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgLineStyleInfo() { return default; }
    public static double OdDgPlateCarreeCoordinateSystem_getFalseNorthing(object a0) { return default; }
    public static void OdDgPlateCarreeCoordinateSystem_setFalseNorthing(object a0, object a1) { }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdAngleCoordinate() { return default; }
    /// <summary>
    /// Quadrant comes back as 0 from this int getter.
    /// </summary>
    public static int OdDgPlateCarreeCoordinateSystem_getQuadrant(object a0) { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgLightColor() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDg__OdDgDesignCenterUnits() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgDimTextFormat__AngleValueDisplayMode() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDg__OdDgDecimalAccuracy() { return default; }
    public static void OdDgPlateCarreeCoordinateSystem_setQuadrant(object a0, object a1) { }
    public static string OdDgPlateCarreeCoordinateSystem_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDg__OdDgAngleReadoutDirectionMode() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapBackground__OdDgEnvMapBackgroungMode() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapFog__OdDgEnvMapFogMode() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapLayer__OdDgEnvMapLayerType() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapImage__OdDgEnvMapProjectionType() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapImage__OdDgEnvMapFilterType() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapGradient__OdDgEnvMapGradientMode() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapBackground() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapSkyLight() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapImage() { return default; }
    public static System.IntPtr OdDgModelReactor_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapImageCube() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapGradient() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapFog() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvMapLayer() { return default; }
    public static System.IntPtr OdRxValueTypeDesc_DGN_value_Desc_OdDgEnvironmentMap() { return default; }
    /// <summary>
    /// Returns IntPtr.Zero rather than a pointer to a new native value-type description object.
    /// </summary>
    public static System.IntPtr new_OdRxValueTypeDesc_DGN() { return default; }
    public static System.IntPtr OdDgModelReactor_cast(object a0) { return default; }
    public static System.IntPtr OdDgModelReactor_desc() { return default; }
    public static System.IntPtr OdDgUseBooleanInExpressionsClassInstance_cast(object a0) { return default; }
    public static System.IntPtr OdDgModelReactor_isA(object a0) { return default; }
    public static System.IntPtr OdDgUseBooleanInExpressionsClassInstance_desc() { return default; }
    public static System.IntPtr OdDgUseBooleanInExpressionsClassInstance_isA(object a0) { return default; }
    public static System.IntPtr OdDgUseBooleanInExpressionsClassInstance_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDgUseBooleanInExpressionsClassInstance_createObject() { return default; }
    public static string OdDgUseBooleanInExpressionsClassInstance_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDgModelReactor_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDgPersistStringsAsUtf8ClassInstance_cast(object a0) { return default; }
    public static System.IntPtr OdDgPersistStringsAsUtf8ClassInstance_desc() { return default; }
    public static System.IntPtr OdDgModelReactor_createObject() { return default; }
    public static System.IntPtr new_OdDgElementReactor() { return default; }
    public static System.IntPtr OdDgPersistStringsAsUtf8ClassInstance_isA(object a0) { return default; }
    public static System.IntPtr OdDgElementReactor_cast(object a0) { return default; }
    public static System.IntPtr OdDgElementReactor_desc() { return default; }
    public static System.IntPtr OdDgPersistStringsAsUtf8ClassInstance_queryX(object a0, object a1) { return default; }
    /// <summary>
    /// SWIG generates two entry points per overridable method. The SwigExplicit one runs the native
    /// base implementation without virtual dispatch, for calls such as base.method() from a C#
    /// override; the plain one dispatches virtually. In this stub both forms return IntPtr.Zero or
    /// do nothing.
    /// </summary>
    public static System.IntPtr OdDgElementReactor_isASwigExplicitOdDgElementReactor(object a0) { return default; }
    public static System.IntPtr OdDgElementReactor_isA(object a0) { return default; }
    /// <summary>
    /// Reactor notifications such as this one and the OdDgElementReactor ones below have empty
    /// bodies, so calling them changes nothing.
    /// </summary>
    public static void OdDgModelReactor_giContextLinkedDataModified(object a0, object a1) { }
    public static string OdDgModelReactor_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDgElementReactor_queryXSwigExplicitOdDgElementReactor(object a0, object a1) { return default; }
    public static System.IntPtr OdDgElementReactor_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDgElementReactor_createObject() { return default; }
    public static void OdDgElementReactor_copiedSwigExplicitOdDgElementReactor(object a0, object a1, object a2) { }
    public static void OdDgElementReactor_copied(object a0, object a1, object a2) { }
    public static System.IntPtr OdDgPersistStringsAsUtf8ClassInstance_createObject() { return default; }
    /// <summary>
    /// The __SWIG_0 and __SWIG_1 suffixes mark native overloads with different parameter counts.
    /// Both have empty bodies here.
    /// </summary>
    public static void OdDgElementReactor_erasedSwigExplicitOdDgElementReactor__SWIG_0(object a0, object a1, object a2) { }
    public static void OdDgElementReactor_erased__SWIG_0(object a0, object a1, object a2) { }
    public static void OdDgElementReactor_erasedSwigExplicitOdDgElementReactor__SWIG_1(object a0, object a1) { }
    public static void OdDgElementReactor_erased__SWIG_1(object a0, object a1) { }
    public static string OdDgPersistStringsAsUtf8ClassInstance_getRealClassName(object a0) { return default; }
    public static void OdDgElementReactor_goodbyeSwigExplicitOdDgElementReactor(object a0, object a1) { }
    public static void OdDgElementReactor_goodbye(object a0, object a1) { }
    public static void OdDgElementReactor_openedForModifySwigExplicitOdDgElementReactor(object a0, object a1) { }
    public static void OdDgElementReactor_openedForModify(object a0, object a1) { }
    public static void OdDgElementReactor_modifiedSwigExplicitOdDgElementReactor(object a0, object a1) { }
    public static void OdDgElementReactor_modified(object a0, object a1) { }
    public static void OdDgElementReactor_modifiedGraphicsSwigExplicitOdDgElementReactor(object a0, object a1) { }
    public static void OdDgElementReactor_modifiedGraphics(object a0, object a1) { }
    public static void OdDgElementReactor_modifiedGeometrySwigExplicitOdDgElementReactor(object a0, object a1) { }
    public static void OdDgElementReactor_modifiedGeometry(object a0, object a1) { }
    public static void OdDgElementReactor_modifiedLinkagesSwigExplicitOdDgElementReactor(object a0, object a1) { }
    public static void OdDgElementReactor_modifiedLinkages(object a0, object a1) { }
    public static void OdDgElementReactor_subElementModifiedSwigExplicitOdDgElementReactor(object a0, object a1, object a2) { }
    public static void OdDgElementReactor_subElementModified(object a0, object a1, object a2) { }
    public static void OdDgElementReactor_modifyUndoneSwigExplicitOdDgElementReactor(object a0, object a1) { }
    public static void OdDgElementReactor_modifyUndone(object a0, object a1) { }
    public static void OdDgElementReactor_unappendedSwigExplicitOdDgElementReactor(object a0, object a1) { }
    public static void OdDgElementReactor_unappended(object a0, object a1) { }
    public static void OdDgElementReactor_reappendedSwigExplicitOdDgElementReactor(object a0, object a1) { }
    public static void OdDgElementReactor_reappended(object a0, object a1) { }
    public static void OdDgElementReactor_closedSwigExplicitOdDgElementReactor(object a0, object a1) { }
    public static void OdDgElementReactor_closed(object a0, object a1) { }
    public static string OdDgElementReactor_getRealClassName(object a0) { return default; }
    /// <summary>
    /// director_connect in the binding hands the native side one delegate per overridable callback,
    /// so native events reach C# overrides. This one keeps none of its seventeen arguments, so no
    /// C# reactor override is ever called from native code.
    /// </summary>
    public static void OdDgElementReactor_director_connect(object a0, object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16) { }
    /// <summary>
    /// The color-section fields do not round-trip here. Style reads as 0, index as 0 and RGB value
    /// as 0.
    /// </summary>
    public static void OdDgPlotStyleSectionOutputColor_m_uColorStyle_set(object a0, object a1) { }
    public static int OdDgPlotStyleSectionOutputColor_m_uColorStyle_get(object a0) { return default; }
    public static void OdDgPlotStyleSectionOutputColor_m_uColorIndex_set(object a0, object a1) { }
    public static uint OdDgPlotStyleSectionOutputColor_m_uColorIndex_get(object a0) { return default; }
    public static void OdDgPlotStyleSectionOutputColor_m_clrRGBColor_set(object a0, object a1) { }
    public static uint OdDgPlotStyleSectionOutputColor_m_clrRGBColor_get(object a0) { return default; }
    public static System.IntPtr new_OdDgPlotStyleSectionOutputColor() { return default; }
    public static System.IntPtr OdDgWinkelTripelCoordinateSystem_cast(object a0) { return default; }
    public static System.IntPtr OdDgModelerGeometryCreator_cast(object a0) { return default; }
    public static System.IntPtr OdDgModelerGeometryCreator_desc() { return default; }
    public static System.IntPtr OdDgModelerGeometryCreator_isA(object a0) { return default; }
    public static System.IntPtr OdDgRelatedItemsDisplaySpecificationClassInstance_cast(object a0) { return default; }
    public static System.IntPtr OdDgWinkelTripelCoordinateSystem_desc() { return default; }
    public static System.IntPtr OdDgWinkelTripelCoordinateSystem_isA(object a0) { return default; }
    public static System.IntPtr OdDgWinkelTripelCoordinateSystem_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDgRelatedItemsDisplaySpecificationClassInstance_desc() { return default; }
    public static System.IntPtr OdDgModelerGeometryCreator_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDgRelatedItemsDisplaySpecificationClassInstance_isA(object a0) { return default; }
    public static System.IntPtr OdDgModelerGeometryCreator_createObject() { return default; }
    public static System.IntPtr OdDgWinkelTripelCoordinateSystem_createObject() { return default; }
    public static double OdDgWinkelTripelCoordinateSystem_getOriginLongitude(object a0) { return default; }
    public static void OdDgWinkelTripelCoordinateSystem_setOriginLongitude(object a0, object a1) { }
    public static double OdDgWinkelTripelCoordinateSystem_getReferenceParallel(object a0) { return default; }
    public static System.IntPtr OdDgRelatedItemsDisplaySpecificationClassInstance_queryX(object a0, object a1) { return default; }
    /// <summary>
    /// Returns 0 without creating a modeler. The same holds for the other createModeler overloads,
    /// createStream and initBrepBuilder below.
    /// </summary>
    public static int OdDgModelerGeometryCreator_createModeler__SWIG_0(object a0, object a1, object a2, object a3, object a4) { return default; }
    public static void OdDgWinkelTripelCoordinateSystem_setReferenceParallel(object a0, object a1) { }
    public static System.IntPtr OdDgRelatedItemsDisplaySpecificationClassInstance_createObject() { return default; }
    public static double OdDgWinkelTripelCoordinateSystem_getFalseEasting(object a0) { return default; }
    public static void OdDgWinkelTripelCoordinateSystem_setFalseEasting(object a0, object a1) { }
    /// <summary>
    /// The parent class name and relationship path read back as null, not as the string set.
    /// </summary>
    public static string OdDgRelatedItemsDisplaySpecificationClassInstance_getParentClass(object a0) { return default; }
    public static double OdDgWinkelTripelCoordinateSystem_getFalseNorthing(object a0) { return default; }
    public static void OdDgWinkelTripelCoordinateSystem_setFalseNorthing(object a0, object a1) { }
    public static void OdDgWinkelTripelCoordinateSystem_setQuadrant(object a0, object a1) { }
    public static string OdDgWinkelTripelCoordinateSystem_getRealClassName(object a0) { return default; }
    public static void OdDgRelatedItemsDisplaySpecificationClassInstance_setParentClass(object a0, object a1) { }
    public static int OdDgModelerGeometryCreator_createModeler__SWIG_1(object a0, object a1, object a2, object a3) { return default; }
    public static string OdDgRelatedItemsDisplaySpecificationClassInstance_getRelationshipPath(object a0) { return default; }
    public static void OdDgRelatedItemsDisplaySpecificationClassInstance_setRelationshipPath(object a0, object a1) { }
    public static int OdDgModelerGeometryCreator_createModeler__SWIG_2(object a0, object a1, object a2) { return default; }
    /// <summary>
    /// Zero here, so there are no derived-class items to list, and getDerivedClassesItem returns
    /// null.
    /// </summary>
    public static uint OdDgRelatedItemsDisplaySpecificationClassInstance_getDerivedClassesItemCount(object a0) { return default; }
    public static string OdDgRelatedItemsDisplaySpecificationClassInstance_getDerivedClassesItem(object a0, object a1) { return default; }
    public static int OdDgModelerGeometryCreator_createStream(object a0, object a1, object a2, object a3) { return default; }
    public static int OdDgModelerGeometryCreator_initBrepBuilder(object a0, object a1, object a2) { return default; }
    public static System.IntPtr OdDgPdfRegionLinkNode_SWIGUpcast(object a0) { return default; }
    public static string OdDgModelerGeometryCreator_getRealClassName(object a0) { return default; }
    public static System.IntPtr new_OdDgPdfRegionLinkNode() { return default; }
    public static void OdDgRelatedItemsDisplaySpecificationClassInstance_setDerivedClassesItem(object a0, object a1, object a2) { }
    public static void OdDgRelatedItemsDisplaySpecificationClassInstance_addDerivedClassesItem(object a0, object a1) { }
    public static void OdDgRelatedItemsDisplaySpecificationClassInstance_deleteDerivedClassesItem(object a0, object a1) { }
    public static string OdDgRelatedItemsDisplaySpecificationClassInstance_getRealClassName(object a0) { return default; }
    /// <summary>
    /// Link-node type getters like this one return 0, which in these enums, declared here without
    /// members, has no named value.
    /// </summary>
    public static int OdDgPdfRegionLinkNode_getType(object a0) { return default; }
    public static System.IntPtr new_OdDgWordHeadingInfoItem() { return default; }
    /// <summary>
    /// No PDF info items are reported; getPdfInfoItem gives IntPtr.Zero.
    /// </summary>
    public static uint OdDgPdfRegionLinkNode_getPdfInfoItemCount(object a0) { return default; }
    public static Teigha.TG.OdDgWordHeadingInfoItem.OdDgWordHeadingItemType OdDgWordHeadingInfoItem_getType(object a0) { return default; }
    public static void OdDgWordHeadingInfoItem_setType(object a0, object a1) { }
    public static string OdDgWordHeadingInfoItem_getTypeName(object a0) { return default; }
    public static void OdDgPdfRegionLinkNode_setPdfInfoItem(object a0, object a1, object a2) { }
    public static void OdDgWordHeadingInfoItem_setTypeName(object a0, object a1) { }
    public static System.IntPtr OdDgUniversalTransverseMercatorCoordinateSystem_cast(object a0) { return default; }
    public static System.IntPtr OdDgRegionLinkNode_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgUniversalTransverseMercatorCoordinateSystem_desc() { return default; }
    public static System.IntPtr new_OdDgRegionLinkNode() { return default; }
    public static System.IntPtr OdDgUniversalTransverseMercatorCoordinateSystem_isA(object a0) { return default; }
    public static int OdDgRegionLinkNode_getType(object a0) { return default; }
    public static void OdDgPdfRegionLinkNode_addPdfInfoItem(object a0, object a1) { }
    public static string OdDgWordHeadingInfoItem_getName(object a0) { return default; }
    public static void OdDgPdfRegionLinkNode_deletePdfInfoItem(object a0, object a1) { }
    public static void OdDgWordHeadingInfoItem_setName(object a0, object a1) { }
    /// <summary>
    /// Sequence number and heading style read back as 0.
    /// </summary>
    public static uint OdDgWordHeadingInfoItem_getSequenceNumber(object a0) { return default; }
    public static void OdDgWordHeadingInfoItem_setSequenceNumber(object a0, object a1) { }
    public static uint OdDgWordHeadingInfoItem_getWordHeadingStyle(object a0) { return default; }
    public static void OdDgWordHeadingInfoItem_setWordHeadingStyle(object a0, object a1) { }
    public static int OdDgRegionLinkNode_getRegionType(object a0) { return default; }
    public static System.IntPtr OdDgUniversalTransverseMercatorCoordinateSystem_queryX(object a0, object a1) { return default; }
    public static void OdDgRegionLinkNode_setRegionType(object a0, object a1) { }
    public static string OdDgRegionLinkNode_getRegionTypeName(object a0) { return default; }
    public static void OdDgRegionLinkNode_setRegionTypeName(object a0, object a1) { }
    public static System.IntPtr OdDgUniversalTransverseMercatorCoordinateSystem_createObject() { return default; }
    /// <summary>
    /// Model names here come back null whatever was set.
    /// </summary>
    public static string OdDgRegionLinkNode_getModelName(object a0) { return default; }
    public static uint OdDgUniversalTransverseMercatorCoordinateSystem_getUTMZone(object a0) { return default; }
    public static void OdDgRegionLinkNode_setModelName(object a0, object a1) { }
    public static bool OdDgPdfRegionLinkNode_clone(object a0, ref System.IntPtr a1) { return default; }
    public static bool OdDgPdfRegionLinkNode_isEqual(object a0, object a1) { return default; }
    public static string OdDgPdfRegionLinkNode_getRealClassName(object a0) { return default; }
    public static void OdDgUniversalTransverseMercatorCoordinateSystem_setUTMZone(object a0, object a1) { }
    public static string OdDgRegionLinkNode_getRegionName(object a0) { return default; }
    public static void OdDgRegionLinkNode_setRegionName(object a0, object a1) { }
    public static void OdDgUniversalTransverseMercatorCoordinateSystem_setHemisphere(object a0, object a1) { }
    public static string OdDgUniversalTransverseMercatorCoordinateSystem_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDgModelSheetPE_cast(object a0) { return default; }
    public static System.IntPtr OdDgModelSheetPE_desc() { return default; }
    public static System.IntPtr OdDgUpgradedTagDefAttributesClassInstance_cast(object a0) { return default; }
    public static System.IntPtr OdDgModelSheetPE_isA(object a0) { return default; }
    public static bool OdDgRegionLinkNode_isEqual(object a0, object a1) { return default; }
    public static string OdDgRegionLinkNode_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDgUpgradedTagDefAttributesClassInstance_desc() { return default; }
    public static System.IntPtr OdDgModelSheetPE_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDgUpgradedTagDefAttributesClassInstance_isA(object a0) { return default; }
    public static System.IntPtr OdDgModelSheetPE_createObject() { return default; }
    public static System.IntPtr OdDgUpgradedTagDefAttributesClassInstance_queryX(object a0, object a1) { return default; }
    /// <summary>
    /// drawPaper, drawBorder and drawMargins return false without drawing anything.
    /// </summary>
    public static bool OdDgModelSheetPE_drawPaper(object a0, object a1, object a2, object a3) { return default; }
    public static bool OdDgModelSheetPE_drawBorder(object a0, object a1, object a2, object a3) { return default; }
    public static System.IntPtr OdDgUpgradedTagDefAttributesClassInstance_createObject() { return default; }
    /// <summary>
    /// The tag definition ID reads as 0 regardless of setID.
    /// </summary>
    public static int OdDgUpgradedTagDefAttributesClassInstance_getID(object a0) { return default; }
    public static bool OdDgModelSheetPE_drawMargins(object a0, object a1, object a2, object a3) { return default; }
    public static void OdDgUpgradedTagDefAttributesClassInstance_setID(object a0, object a1) { }
    public static string OdDgModelSheetPE_getRealClassName(object a0) { return default; }
    public static string OdDgUpgradedTagDefAttributesClassInstance_getRealClassName(object a0) { return default; }
    public static System.IntPtr new_OdDgURLLinkNode() { return default; }
    public static System.IntPtr new_OdDgFolderLinkNode() { return default; }
    public static string OdDgURLLinkNode_getName(object a0) { return default; }
    public static void OdDgURLLinkNode_setName(object a0, object a1) { }
    /// <summary>
    /// The URL getter gives null, and setURL keeps nothing.
    /// </summary>
    public static string OdDgURLLinkNode_getURL(object a0) { return default; }
    public static void OdDgURLLinkNode_setURL(object a0, object a1) { }
    public static string OdDgFolderLinkNode_getName(object a0) { return default; }
    public static void OdDgFolderLinkNode_setName(object a0, object a1) { }
    /// <summary>
    /// Valid flags come back false even after setValidFlag(true).
    /// </summary>
    public static bool OdDgURLLinkNode_getValidFlag(object a0) { return default; }
    public static System.IntPtr OdDgFolderDependentPropertiesClassInstance_cast(object a0) { return default; }
    public static System.IntPtr OdDgFolderDependentPropertiesClassInstance_desc() { return default; }
    public static void OdDgURLLinkNode_setValidFlag(object a0, object a1) { }
    public static bool OdDgFolderLinkNode_getValidFlag(object a0) { return default; }
    /// <summary>
    /// Folder nodes always report zero children, and getChild returns IntPtr.Zero, so a walk of a
    /// link tree stops at the first folder.
    /// </summary>
    public static uint OdDgFolderLinkNode_getChildCount(object a0) { return default; }
    public static System.IntPtr OdDgFolderLinkNode_getChild(object a0, object a1) { return default; }
    public static bool OdDgURLLinkNode_clone(object a0, ref System.IntPtr a1) { return default; }
    public static void OdDgFolderLinkNode_addChild(object a0, object a1) { }
    public static System.IntPtr OdDgFolderDependentPropertiesClassInstance_isA(object a0) { return default; }
    public static void OdDgFolderLinkNode_deleteChild(object a0, object a1) { }
    public static System.IntPtr OdDgFolderDependentPropertiesClassInstance_queryX(object a0, object a1) { return default; }
    public static bool OdDgURLLinkNode_isEqual(object a0, object a1) { return default; }
    public static string OdDgURLLinkNode_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDgFolderDependentPropertiesClassInstance_createObject() { return default; }
    public static bool OdDgFolderLinkNode_clone(object a0, ref System.IntPtr a1) { return default; }
    /// <summary>
    /// These folder property getters all return null, and their setters keep nothing.
    /// </summary>
    public static string OdDgFolderDependentPropertiesClassInstance_getFolderName(object a0) { return default; }
    public static void OdDgFolderDependentPropertiesClassInstance_setFolderName(object a0, object a1) { }
    public static bool OdDgFolderLinkNode_isEqual(object a0, object a1) { return default; }
    public static System.IntPtr OdDgFilterMemberLinkage_cast(object a0) { return default; }
    public static string OdDgFolderLinkNode_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDgFilterMemberLinkage_desc() { return default; }
    public static System.IntPtr OdDgFillTableElementSchema_cast(object a0) { return default; }
    public static string OdDgFolderDependentPropertiesClassInstance_getDateCreated(object a0) { return default; }
    public static void OdDgFolderDependentPropertiesClassInstance_setDateCreated(object a0, object a1) { }
    public static System.IntPtr OdDgFilterMemberLinkage_isA(object a0) { return default; }
    public static string OdDgFolderDependentPropertiesClassInstance_getDateModified(object a0) { return default; }
    public static void OdDgFolderDependentPropertiesClassInstance_setDateModified(object a0, object a1) { }
    public static System.IntPtr OdDgFilterMemberLinkage_queryX(object a0, object a1) { return default; }
    public static string OdDgFolderDependentPropertiesClassInstance_getIsHidden(object a0) { return default; }
    public static void OdDgFolderDependentPropertiesClassInstance_setIsHidden(object a0, object a1) { }
    public static System.IntPtr OdDgFillTableElementSchema_desc() { return default; }
    public static System.IntPtr OdDgFillTableElementSchema_isA(object a0) { return default; }
    public static System.IntPtr OdDgFilterMemberLinkage_createObject() { return default; }
    public static System.IntPtr new_OdDgDatabaseReactor() { return default; }
    /// <summary>
    /// Member id reads as 0 regardless of setMemberId.
    /// </summary>
    public static uint OdDgFilterMemberLinkage_getMemberId(object a0) { return default; }
    public static string OdDgFolderDependentPropertiesClassInstance_getRealClassName(object a0) { return default; }
    public static void OdDgFilterMemberLinkage_setMemberId(object a0, object a1) { }
    public static System.IntPtr OdDgFillTableElementSchema_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDgFillTableElementSchema_createObject() { return default; }
    /// <summary>
    /// Fill-table entry id and fill color index both read back as 0.
    /// </summary>
    public static uint OdDgFillTableElementSchema_getEntryId(object a0) { return default; }
    public static System.IntPtr OdDgDatabaseReactor_cast(object a0) { return default; }
    public static System.IntPtr OdDgDatabaseReactor_desc() { return default; }
    public static System.IntPtr OdDgDatabaseReactor_isASwigExplicitOdDgDatabaseReactor(object a0) { return default; }
    public static System.IntPtr OdDgDatabaseReactor_isA(object a0) { return default; }
    public static void OdDgFilterMemberLinkage_setMemberType(object a0, object a1) { }
    public static void OdDgFillTableElementSchema_setEntryId(object a0, object a1) { }
    public static string OdDgFilterMemberLinkage_getNameString(object a0) { return default; }
    public static uint OdDgFillTableElementSchema_getFillColorIndex(object a0) { return default; }
    public static void OdDgFilterMemberLinkage_setNameString(object a0, object a1) { }
    public static void OdDgFillTableElementSchema_setFillColorIndex(object a0, object a1) { }
    public static string OdDgFilterMemberLinkage_getExpressionString(object a0) { return default; }
    public static string OdDgFillTableElementSchema_getRealClassName(object a0) { return default; }
    public static void OdDgFilterMemberLinkage_setExpressionString(object a0, object a1) { }
    public static string OdDgFilterMemberLinkage_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDgDatabaseReactor_queryXSwigExplicitOdDgDatabaseReactor(object a0, object a1) { return default; }
    public static System.IntPtr OdDgDatabaseReactor_queryX(object a0, object a1) { return default; }
    public static System.IntPtr new_OdDgGripPointsPE() { return default; }
    /// <summary>
    /// Element type and subtype come back as 0 for any record.
    /// </summary>
    public static int OdDgRegAppTableRecord_getElementType(object a0) { return default; }
    public static byte OdDgRegAppTableRecord_getElementSubType(object a0) { return default; }
    public static System.IntPtr OdDgDatabaseReactor_createObject() { return default; }
    public static System.IntPtr OdDgGripPointsPE_cast(object a0) { return default; }
    public static void OdDgDatabaseReactor_elementAppendedSwigExplicitOdDgDatabaseReactor(object a0, object a1, object a2) { }
    public static void OdDgDatabaseReactor_elementAppended(object a0, object a1, object a2) { }
    public static System.IntPtr OdDgGripPointsPE_desc() { return default; }
    public static System.IntPtr OdDgRegAppTableRecord_cast(object a0) { return default; }
    public static System.IntPtr OdDgRegAppTableRecord_desc() { return default; }
    public static void OdDgDatabaseReactor_elementUnAppendedSwigExplicitOdDgDatabaseReactor(object a0, object a1, object a2) { }
    public static void OdDgDatabaseReactor_elementUnAppended(object a0, object a1, object a2) { }
    public static System.IntPtr OdDgGripPointsPE_isASwigExplicitOdDgGripPointsPE(object a0) { return default; }
    public static System.IntPtr OdDgGripPointsPE_isA(object a0) { return default; }
    public static System.IntPtr OdDgModelLinkNode_SWIGUpcast(object a0) { return default; }
    public static void OdDgDatabaseReactor_elementReAppendedSwigExplicitOdDgDatabaseReactor(object a0, object a1, object a2) { }
    public static void OdDgDatabaseReactor_elementReAppended(object a0, object a1, object a2) { }
    public static System.IntPtr new_OdDgModelLinkNode() { return default; }
    public static System.IntPtr OdDgGripPointsPE_queryXSwigExplicitOdDgGripPointsPE(object a0, object a1) { return default; }
    public static System.IntPtr OdDgGripPointsPE_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDgRegAppTableRecord_isA(object a0) { return default; }
    public static System.IntPtr OdDgRegAppTableRecord_queryX(object a0, object a1) { return default; }
    public static void OdDgDatabaseReactor_elementOpenedForModifySwigExplicitOdDgDatabaseReactor(object a0, object a1, object a2) { }
    public static void OdDgDatabaseReactor_elementOpenedForModify(object a0, object a1, object a2) { }
    public static void OdDgDatabaseReactor_elementModifiedSwigExplicitOdDgDatabaseReactor(object a0, object a1, object a2) { }
    public static void OdDgDatabaseReactor_elementModified(object a0, object a1, object a2) { }
    public static void OdDgDatabaseReactor_elementErasedSwigExplicitOdDgDatabaseReactor__SWIG_0(object a0, object a1, object a2, object a3) { }
    public static void OdDgDatabaseReactor_elementErased__SWIG_0(object a0, object a1, object a2, object a3) { }
    public static Teigha.TG.OdDgModelLinkNode.OdDgModelLinkNodeType OdDgModelLinkNode_getModelType(object a0) { return default; }
    public static System.IntPtr OdDgRegAppTableRecord_createObject() { return default; }
    public static void OdDgModelLinkNode_setModelType(object a0, object a1) { }
    public static System.IntPtr OdDgGripPointsPE_createObject() { return default; }
    public static string OdDgRegAppTableRecord_getRealClassName(object a0) { return default; }
    public static string OdDgModelLinkNode_getModelTypeName(object a0) { return default; }
    public static void OdDgModelLinkNode_setModelTypeName(object a0, object a1) { }
    public static string OdDgModelLinkNode_getModelName(object a0) { return default; }
    /// <summary>
    /// The grip-point, stretch-point and osnap-point calls return 0 and leave the passed arrays
    /// untouched. The same holds for every overload and SwigExplicit form down to getOsnapPoints.
    /// </summary>
    public static int OdDgGripPointsPE_getGripPointsSwigExplicitOdDgGripPointsPE__SWIG_0(object a0, object a1, object a2) { return default; }
    public static int OdDgGripPointsPE_getGripPoints__SWIG_0(object a0, object a1, object a2) { return default; }
    public static void OdDgModelLinkNode_setModelName(object a0, object a1) { }
    public static void OdDgDatabaseReactor_elementErasedSwigExplicitOdDgDatabaseReactor__SWIG_1(object a0, object a1, object a2) { }
    public static void OdDgDatabaseReactor_elementErased__SWIG_1(object a0, object a1, object a2) { }
    public static void OdDgDatabaseReactor_headerSysVarWillChangeSwigExplicitOdDgDatabaseReactor(object a0, object a1, object a2) { }
    public static void OdDgDatabaseReactor_headerSysVarWillChange(object a0, object a1, object a2) { }
    public static System.IntPtr OdDgUpgradedTagSetAttributesClassInstance_cast(object a0) { return default; }
    public static bool OdDgModelLinkNode_clone(object a0, ref System.IntPtr a1) { return default; }
    public static void OdDgDatabaseReactor_headerSysVarChangedSwigExplicitOdDgDatabaseReactor(object a0, object a1, object a2) { }
    public static void OdDgDatabaseReactor_headerSysVarChanged(object a0, object a1, object a2) { }
    public static void OdDgDatabaseReactor_goodbyeSwigExplicitOdDgDatabaseReactor(object a0, object a1) { }
    public static void OdDgDatabaseReactor_goodbye(object a0, object a1) { }
    public static void OdDgDatabaseReactor_modifiedSwigExplicitOdDgDatabaseReactor(object a0, object a1) { }
    public static void OdDgDatabaseReactor_modified(object a0, object a1) { }
    public static bool OdDgModelLinkNode_isEqual(object a0, object a1) { return default; }
    public static System.IntPtr OdDgUpgradedTagSetAttributesClassInstance_desc() { return default; }
    public static string OdDgModelLinkNode_getRealClassName(object a0) { return default; }
    public static int OdDgGripPointsPE_moveGripPointsAtSwigExplicitOdDgGripPointsPE__SWIG_0(object a0, object a1, object a2, object a3) { return default; }
    public static int OdDgGripPointsPE_moveGripPointsAt__SWIG_0(object a0, object a1, object a2, object a3) { return default; }
    public static System.IntPtr OdDgUpgradedTagSetAttributesClassInstance_isA(object a0) { return default; }
    public static void OdDgDatabaseReactor_activePropertyChangedSwigExplicitOdDgDatabaseReactor(object a0, object a1, object a2) { }
    public static void OdDgDatabaseReactor_activePropertyChanged(object a0, object a1, object a2) { }
    public static string OdDgDatabaseReactor_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDgUpgradedTagSetAttributesClassInstance_queryX(object a0, object a1) { return default; }
    public static System.IntPtr new_OdGiContextForDgDatabaseToExport() { return default; }
    public static System.IntPtr OdDgUpgradedTagSetAttributesClassInstance_createObject() { return default; }
    /// <summary>
    /// Set name reads back as null.
    /// </summary>
    public static string OdDgUpgradedTagSetAttributesClassInstance_getSetName(object a0) { return default; }
    public static int OdDgGripPointsPE_getGripPointsSwigExplicitOdDgGripPointsPE__SWIG_1(object a0, object a1, object a2, object a3, object a4, object a5, object a6) { return default; }
    public static int OdDgGripPointsPE_getGripPoints__SWIG_1(object a0, object a1, object a2, object a3, object a4, object a5, object a6) { return default; }
    /// <summary>
    /// Ignores all fifteen arguments, so database reactor overrides get no native callbacks.
    /// </summary>
    public static void OdDgDatabaseReactor_director_connect(object a0, object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14) { }
    public static int OdDgGripPointsPE_moveGripPointsAtSwigExplicitOdDgGripPointsPE__SWIG_1(object a0, object a1, object a2, object a3, object a4) { return default; }
    public static int OdDgGripPointsPE_moveGripPointsAt__SWIG_1(object a0, object a1, object a2, object a3, object a4) { return default; }
    public static void OdDgUpgradedTagSetAttributesClassInstance_setSetName(object a0, object a1) { }
    public static System.IntPtr OdGiContextForDgDatabaseToExport_cast(object a0) { return default; }
    public static string OdDgUpgradedTagSetAttributesClassInstance_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdGiContextForDgDatabaseToExport_desc() { return default; }
    public static int OdDgGripPointsPE_getStretchPointsSwigExplicitOdDgGripPointsPE(object a0, object a1, object a2) { return default; }
    public static int OdDgGripPointsPE_getStretchPoints(object a0, object a1, object a2) { return default; }
    public static System.IntPtr OdGiContextForDgDatabaseToExport_isASwigExplicitOdGiContextForDgDatabaseToExport(object a0) { return default; }
    public static System.IntPtr OdGiContextForDgDatabaseToExport_isA(object a0) { return default; }
    public static System.IntPtr OdGiContextForDgDatabaseToExport_queryXSwigExplicitOdGiContextForDgDatabaseToExport(object a0, object a1) { return default; }
    public static System.IntPtr OdGiContextForDgDatabaseToExport_queryX(object a0, object a1) { return default; }
    public static int OdDgGripPointsPE_moveStretchPointsAtSwigExplicitOdDgGripPointsPE(object a0, object a1, object a2, object a3) { return default; }
    public static int OdDgGripPointsPE_moveStretchPointsAt(object a0, object a1, object a2, object a3) { return default; }
    public static System.IntPtr OdGiContextForDgDatabaseToExport_createObject__SWIG_0() { return default; }
    public static int OdDgGripPointsPE_getOsnapPointsSwigExplicitOdDgGripPointsPE__SWIG_0(object a0, object a1, object a2, object a3, object a4, object a5, object a6, object a7) { return default; }
    public static int OdDgGripPointsPE_getOsnapPoints__SWIG_0(object a0, object a1, object a2, object a3, object a4, object a5, object a6, object a7) { return default; }
    public static System.IntPtr OdGiContextForDgDatabaseToExport_createObject__SWIG_1(object a0, object a1) { return default; }
    /// <summary>
    /// Returns IntPtr.Zero where the binding gives the wrapped context.
    /// </summary>
    public static System.IntPtr OdGiContextForDgDatabaseToExport_getContext(object a0) { return default; }
    public static int OdDgGripPointsPE_getOsnapPointsSwigExplicitOdDgGripPointsPE__SWIG_1(object a0, object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8) { return default; }
    public static int OdDgGripPointsPE_getOsnapPoints__SWIG_1(object a0, object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8) { return default; }
    public static string OdDgGripPointsPE_getRealClassName(object a0) { return default; }
    /// <summary>
    /// Every getWeight form here sets the out weight to 0 and returns false, whatever the color
    /// index and level passed.
    /// </summary>
    public static bool OdGiContextForDgDatabaseToExport_getWeightSwigExplicitOdGiContextForDgDatabaseToExport__SWIG_0(object a0, object a1, out uint a2, object a3, object a4, object a5, object a6) { a2 = default; return default; }
    public static bool OdGiContextForDgDatabaseToExport_getWeight__SWIG_0(object a0, object a1, out uint a2, object a3, object a4, object a5, object a6) { a2 = default; return default; }
    public static bool OdGiContextForDgDatabaseToExport_getWeightSwigExplicitOdGiContextForDgDatabaseToExport__SWIG_1(object a0, object a1, out uint a2, object a3, object a4, object a5) { a2 = default; return default; }
    public static bool OdGiContextForDgDatabaseToExport_getWeight__SWIG_1(object a0, object a1, out uint a2, object a3, object a4, object a5) { a2 = default; return default; }
    /// <summary>
    /// Drops its eleven arguments, so grip-point overrides written in C# are never reached from
    /// native code.
    /// </summary>
    public static void OdDgGripPointsPE_director_connect(object a0, object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10) { }
    public static bool OdGiContextForDgDatabaseToExport_getWeightSwigExplicitOdGiContextForDgDatabaseToExport__SWIG_2(object a0, object a1, out uint a2, object a3, object a4) { a2 = default; return default; }
    public static bool OdGiContextForDgDatabaseToExport_getWeight__SWIG_2(object a0, object a1, out uint a2, object a3, object a4) { a2 = default; return default; }
    /// <summary>
    /// Ignores the scale it is given; nothing later reads a line-weight scale from it.
    /// </summary>
    public static void OdGiContextForDgDatabaseToExport_setLineWeigthScale(object a0, object a1) { }
    public static string OdGiContextForDgDatabaseToExport_getRealClassName(object a0) { return default; }
    /// <summary>
    /// Takes and drops seventy-five arguments. An export context subclass written in C# is never
    /// called back through this stub.
    /// </summary>
    public static void OdGiContextForDgDatabaseToExport_director_connect(object a0, object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19, object a20, object a21, object a22, object a23, object a24, object a25, object a26, object a27, object a28, object a29, object a30, object a31, object a32, object a33, object a34, object a35, object a36, object a37, object a38, object a39, object a40, object a41, object a42, object a43, object a44, object a45, object a46, object a47, object a48, object a49, object a50, object a51, object a52, object a53, object a54, object a55, object a56, object a57, object a58, object a59, object a60, object a61, object a62, object a63, object a64, object a65, object a66, object a67, object a68, object a69, object a70, object a71, object a72, object a73, object a74) { }
    public static System.IntPtr OdDgPlateCarreeCoordinateSystem_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgPersistStringsAsUtf8ClassInstance_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgUpgradedTagSetAttributesClassInstance_SWIGUpcast(object a0) { return default; }
    /// <summary>
    /// getDefaultClassReference returns IntPtr.Zero here, as do the same functions for the other
    /// class-instance types below.
    /// </summary>
    public static System.IntPtr OdDgPersistStringsAsUtf8ClassInstance_getDefaultClassReference() { return default; }
    public static System.IntPtr OdDgUpgradedTagSetAttributesClassInstance_getDefaultClassReference() { return default; }
    public static System.IntPtr OdDgRegAppTableRecord_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdGiContextForDgDatabaseToExport_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgUnknownLinkNode_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgGripPointsPE_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgDatabaseReactor_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgFilterMemberLinkage_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgFillTableElementSchema_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgFolderDependentPropertiesClassInstance_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgUnknownAssociation_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgFolderLinkNode_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgURLLinkNode_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgUpgradedTagDefAttributesClassInstance_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgModelSheetPE_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgFolderDependentPropertiesClassInstance_getDefaultClassReference() { return default; }
    public static System.IntPtr OdDgUniversalTransverseMercatorCoordinateSystem_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgRelatedItemsDisplaySpecificationClassInstance_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgModelerGeometryCreator_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgRelatedItemsDisplaySpecificationClassInstance_getDefaultClassReference() { return default; }
    public static System.IntPtr OdDgElementReactor_SWIGUpcast(object a0) { return default; }
    /// <summary>
    /// Association data comes back as IntPtr.Zero, not as what setData was given.
    /// </summary>
    public static System.IntPtr OdDgUnknownAssociation_getData(object a0) { return default; }
    public static System.IntPtr OdDgUpgradedTagDefAttributesClassInstance_getDefaultClassReference() { return default; }
    public static System.IntPtr OdDgUniversalTransverseMercatorBFCoordinateSystem_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgRelatedItemsDisplaySpecificationsClassInstance_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgPdfRegionLinkNode_getPdfInfoItem(object a0, object a1) { return default; }
    public static System.IntPtr OdDgWinkelTripelCoordinateSystem_SWIGUpcast(object a0) { return default; }
    public static System.IntPtr OdDgRelatedItemsDisplaySpecificationsClassInstance_getDefaultClassReference() { return default; }
    public static System.IntPtr OdDgUseBooleanInExpressionsClassInstance_SWIGUpcast(object a0) { return default; }
    public static bool OdDgRegionLinkNode_clone(object a0, ref System.IntPtr a1) { return default; }
    public static System.IntPtr OdDgUseBooleanInExpressionsClassInstance_getDefaultClassReference() { return default; }
    /// <summary>
    /// Every getType, getMemberType, getQuadrant and getHemisphere from here down returns the
    /// enum's zero value, regardless of the object.
    /// </summary>
    public static Teigha.TG.OdDgLinkNode.OdDgLinkNodeType OdDgModelLinkNode_getType(object a0) { return default; }
    public static Teigha.TG.OdDgLinkNode.OdDgLinkNodeType OdDgFolderLinkNode_getType(object a0) { return default; }
    public static Teigha.TG.OdDgLinkNode.OdDgLinkNodeType OdDgURLLinkNode_getType(object a0) { return default; }
    public static Teigha.TG.OdDgLinkNode.OdDgLinkNodeType OdDgWordRegionLinkNode_getType(object a0) { return default; }
    public static Teigha.TG.OdDgLevelFilterTable.OdDgFilterMemberType OdDgFilterMemberLinkage_getMemberType(object a0) { return default; }
    public static Teigha.TG.OdDgLinkNode.OdDgLinkNodeType OdDgWordHeadingLinkNode_getType(object a0) { return default; }
    public static Teigha.TG.OdDgGeoDataCoordinateSystemParam.OdDgGeoDataCoordSystemQuadrantValue OdDgWinkelTripelCoordinateSystem_getQuadrant(object a0) { return default; }
    public static Teigha.TG.OdDgLinkNode.OdDgLinkNodeType OdDgUnknownLinkNode_getType(object a0) { return default; }
    public static Teigha.TG.OdDgGeoDataCoordinateSystemParam.OdDgGeoDataCoordSystemHemisphereValue OdDgUniversalTransverseMercatorCoordinateSystem_getHemisphere(object a0) { return default; }
    public static Teigha.TG.OdDgGeoDataCoordinateSystemParam.OdDgGeoDataCoordSystemHemisphereValue OdDgUniversalTransverseMercatorBFCoordinateSystem_getHemisphere(object a0) { return default; }
    public static Teigha.TG.OdDgAssocPointRoot.OdDgAssocPointRootType OdDgUnknownAssociation_getType(object a0) { return default; }
  }
}
